namespace GALVENO.UI.Common.Controls.ElementPresenters
{
	/// <summary>
	/// A settings page (<see cref="GALVENO.UI.Services.SettingsPagePresenter"/>) under the name the
	/// tendon designer's settings pages' markup gives it.
	/// </summary>
	public class SettingsPagePresenter : GALVENO.UI.Services.SettingsPagePresenter
	{
	}
}
