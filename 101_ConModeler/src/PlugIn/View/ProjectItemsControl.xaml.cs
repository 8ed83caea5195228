/*
 * Code-behind for a project item list whose row buttons edit or remove HTML text through the row's
 * property items, and which can open Explorer at the current project file. The editing buttons are
 * hidden and the control is disabled unless the custom UI mode permits the database editor.
 */
using ConModeler.CreateProject;
using ConModeler.Data;
using SyneLin.WsBase.PropertyGrid;
using ConModeler.IDEA.Interface;
using ConModeler.View;
using SyneLin.Common;
using SyneLin.WsBase;
using SyneLin.WsBase.Controls;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SyneLin.Connections.PropertyGrid;
using PrideZa.Diagnostics;

namespace ConModeler.PlugIn.View
{
	/// <summary>
	/// Interaction logic for ProjectItemsControl.xaml
	/// </summary>
	public partial class ProjectItemsControl : UserControl
	{
		private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("conmodeler.plugin.view.projectitemscontrol");

		public ProjectItemsControl()
		{
			InitializeComponent();
			if (!SharedAppData.IsCustomUIMode(eInteractionLevel.EnableDbEditor))
            {
				// The three buttons are hidden and the whole control is disabled, so nothing in it
				// accepts input.
				this.@new.Visibility = Visibility.Collapsed;
				this.copy.Visibility = Visibility.Collapsed;
				this.delete.Visibility = Visibility.Collapsed;
				this.IsEnabled = false;
            }
		}

		private void EditButtonClick(object sender, RoutedEventArgs e)
		{
			// The clicked button's DataContext must be a ConnDataVM, and the command runs only if
			// CanExecute allows it.
			HtmlEditorPropertyItem htmlEditorItem = GetHtmlEditorItem((sender as FrameworkElement).DataContext as ConnDataVM);
			if (htmlEditorItem != null && htmlEditorItem.EditTextCommand.CanExecute(null))
			{
				htmlEditorItem.EditTextCommand.Execute(null);
			}
		}

		private void RemoveButtonClick(object sender, RoutedEventArgs e)
		{
			HtmlEditorPropertyItem htmlEditorItem = GetHtmlEditorItem((sender as FrameworkElement).DataContext as ConnDataVM);
			if (htmlEditorItem != null && htmlEditorItem.RemoveTextCommand.CanExecute(null))
			{
				htmlEditorItem.RemoveTextCommand.Execute(null);
			}
		}

		private static HtmlEditorPropertyItem GetHtmlEditorItem(ConnDataVM vm)
		{
			IEnumerable<PropertyItemVM> propertyCollection = vm.PropertyCollection;
			// Only the first HTML editor item is used; if there is none, the handlers do nothing.
			return propertyCollection.OfType<HtmlEditorPropertyItem>().FirstOrDefault();
		}
		private void OnOpenFolderClick(object sender, RoutedEventArgs e)
		{
			try
			{
				var path = (this.DataContext as MainController).CurrentProjectFilePath;
				// Explorer's /select switch opens the folder with the file highlighted, for
				// example /select, "C:\Work\Frame1.xml".
				var argument = @"/select, ""{0}""";
				argument = String.Format(argument, path);

				ideaLogger.LogDebug($"Starting process at path '{path}' with argument '{argument}'");
				Process.Start("explorer.exe", argument);
			}
			catch (System.Exception ex)
			{
				// Any failure, including a DataContext that is not a MainController, is logged and
				// not shown to the user.
				ideaLogger.LogError("Opening File explorer with specific file failed", ex);
			}
		}
	}
}
