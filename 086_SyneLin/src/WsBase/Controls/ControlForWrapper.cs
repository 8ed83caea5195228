using System.Windows.Controls;

namespace SyneLin.WsBase.Controls
{
	/// <summary>
	/// The part of a setup control that holds the options edited for a data wrapper; the setup
	/// controls hand it to their host as their setup part.
	/// </summary>
	public class ControlForWrapper : ContentControl
	{
	}
}
