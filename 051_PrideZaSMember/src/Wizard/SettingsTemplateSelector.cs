/*
 * Picks a data template from the bound item's material type: Steel gives SteelMode and Concrete
 * gives ConcreteMode.
 */
using System.Windows;
using System.Windows.Controls;

namespace PrideZa.SMember.Wizard
{
	public class SettingsTemplateSelector : DataTemplateSelector
	{
		public SettingsTemplateSelector()
		{
		}

		public DataTemplate SteelMode { get; set; }
		public DataTemplate ConcreteMode { get; set; }

		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			if (item is SyneLin.WsLibCssService.MaterialType)
			{
				SyneLin.WsLibCssService.MaterialType mtype = ((SyneLin.WsLibCssService.MaterialType)item);
				if (mtype == SyneLin.WsLibCssService.MaterialType.Steel)
					return SteelMode;
				else if (mtype == SyneLin.WsLibCssService.MaterialType.Concrete)
					return ConcreteMode;
			}

			// Items that are not a MaterialType, and any other material value, fall back to the
			// base selector.
			return base.SelectTemplate(item, container);
		}
	}
}
