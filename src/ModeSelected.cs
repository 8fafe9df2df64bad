/// <summary>
/// The values MenuController stores in ModeSelectController.ModeSelected: 0 for endless, 1 for level.
/// </summary>
public static class ModeSelected
{
	public const int Endless = 0;
	public const int Level = 1;
}
