// Stand-in for Unbiased Time: the machine's clock.
using System;

public class UnbiasedTime
{
	public static readonly UnbiasedTime Instance = new UnbiasedTime();
	public DateTime Now() => DateTime.Now;
}
