using System.Windows.Controls;
using System.Windows.Data;

namespace SyneLin.PlugIn.Framework
{
	/// <summary>
	/// What a program's module hands its regions: a content control that shows the main controller's
	/// view of the region (its property of the region's name, which follows the active plug-in).
	/// </summary>
	public static class PlugInModuleInit
	{
		public static ContentControl BindingContentControl(object controller, string regionProperty)
		{
			var content = new ContentControl();
			content.SetBinding(ContentControl.ContentProperty, new Binding(regionProperty) { Source = controller });
			return content;
		}
	}
}
