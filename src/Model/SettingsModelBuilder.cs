/*
 * Returns a fresh SettingsModel, which loads stored settings on construction.
 */
namespace Diploma.Model
{
	internal class SettingsModelBuilder
	{
		public static ISettingsModel GetNewSettings ( )
		{
			return new SettingsModel ( );
		}
	}
}
