// Stand-in for ArabicSupport: the game names the namespace only.
namespace ArabicSupport
{
	internal static class ArabicFixer { }
}
