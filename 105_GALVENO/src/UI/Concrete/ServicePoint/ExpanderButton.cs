namespace GALVENO.UI.Concrete.ServicePoint
{
	/// <summary>
	/// The expander button under the name the concrete service's navigator view gives it
	/// (<c>clr-namespace:GALVENO.UI.Concrete.ServicePoint</c>): the navigators' <see cref="GALVENO.UI.ExpanderButton"/>.
	/// </summary>
	public class ExpanderButton : GALVENO.UI.ExpanderButton
	{
	}
}
