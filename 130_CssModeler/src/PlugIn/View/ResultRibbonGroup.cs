/*
 * Ribbon group whose content comes entirely from its markup, which InitializeComponent loads in
 * the constructor.
 */
using CssModeler.PlugIn;
using SyneLin.Common;
using SyneLin.Controls;
using SyneLin.Controls.PropertyGrid;
using SyneLin.WsLibCssService;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Unity;

namespace CssModeler.PlugIn.View
{
	public partial class ResultRibbonGroup : RadRibbonGroup
	{
		public ResultRibbonGroup()
		{
			InitializeComponent();
		}
	}
}
