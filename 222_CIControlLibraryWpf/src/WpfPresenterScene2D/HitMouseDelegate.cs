using System.Collections.Generic;
using System.Windows;

namespace CI.ControlLibraryWpf.WpfPresenterScene2D
{
	/// <summary>
	/// Handles a click in a 2D scene: the presenter clicked, the data of the items under the cursor and
	/// the point clicked in the scene's coordinates.
	/// </summary>
	public delegate void HitMouseDelegate(IFrameworkDepend caller, IList<object> scenedata, Point pt);
}
