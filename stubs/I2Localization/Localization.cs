// Stand-in for I2 Localization (I2.Loc): no translation data ships with the game, so a term is its
// own text and the language is English.
namespace I2.Loc
{
	public static class ScriptLocalization
	{
		public static string Get(string Term) => Term;
	}

	public static class LocalizationManager
	{
		public static string CurrentLanguage = "English";
	}
}
