/*
 * Code-behind for a Telerik ribbon group whose content and bindings are declared in
 * ResultsGroup.xaml; it adds no logic of its own.
 */
using CI.ControlLibrary;
using GALVENO.ServicesPresentation.Services;
using SyneLin.CSS.Common;
using SyneLin.WsBase;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using IdeaStaCiCore.Modules.CommandManager;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionChecks;
using PrideZa.WebBrowser;
using Microsoft.Win32;
using Prism.Commands;
using System.Runtime.Serialization.Json;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using CI.GraphicModel.Base;
using Telerik.Windows.Controls;
using SyneLin.OpenModel.Structure;
using PrideZa.Plugin.Mapping;
using SyneLin.IdeaProject;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Interaction logic for ResultsGroup.xaml
	/// </summary>
	public partial class ResultsGroup : RadRibbonGroup
	{
		public ResultsGroup()
		{
			// This loads the XAML-defined content; named elements from the markup cannot be used
			// before it has run.
			InitializeComponent();
		}
	}

}
