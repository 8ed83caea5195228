namespace GALVENO.UI
{
	/// <summary>
	/// The navigators' expander button under the name their views give it (<c>clr-namespace:GALVENO.UI</c>):
	/// 046's <see cref="SyneLin.Controls.ExpanderButton"/>, the tri-state button the navigator's
	/// controller checks.
	/// </summary>
	public class ExpanderButton : SyneLin.Controls.ExpanderButton
	{
	}
}
