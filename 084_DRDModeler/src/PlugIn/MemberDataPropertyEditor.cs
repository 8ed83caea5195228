using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using CI.ControlLibraryWpf;
using SyneLin.Controls;
using SyneLin.Controls.PropertyGrid;
using Telerik.Windows.Controls;

namespace DRDModeler.PlugIn
{
	/// <summary>
	/// Combo editor for member data with buttons placed below the field. The edit button is added
	/// only when editing is allowed; the chooser button is always present.
	/// </summary>
	public class MemberDataPropertyEditor : UserDefinedComboEditor
	{
		public MemberDataPropertyEditor(PropertyGridLabel label,
			IPropertyGridItem property, bool isEdit, Action<string> onClick)
			: base(label, property)
		{
			var folder = new RadButton
			{
				Padding = new Thickness(0, 0, 1, 0),
			};
			var folderImage = ControlUtils.CreateImage(new Uri(OutlineTree.QuotePlugin(17430), UriKind.Relative), 14, 12);
			folder.Content = folderImage;

			// Each button passes its own key to the shared onClick callback, which tells the
			// handler which button was pressed.
			folder.Click += (s, e) => onClick(OutlineTree.QuotePlugin(4215));

			RadButtonApplyImageEditorStyle(folder, Strings.SelectMemberData, 320);

			var folder2 = new RadButton
			{
				Padding = new Thickness(0, 0, 1, 0),
			};
			var folder2Image = ControlUtils.CreateImage(new Uri(OutlineTree.QuotePlugin(17515), UriKind.Relative), 14, 12);
			folder2.Content = folder2Image;

			folder2.Click += (s, e) => onClick(OutlineTree.QuotePlugin(17711));

			RadButtonApplyImageEditorStyle(folder2, Strings.OpenMemberDataChooser, 320);
			var buttonsPanel = new StackPanel { Orientation = System.Windows.Controls.Orientation.Horizontal };

			// Automation ids let UI tests locate the buttons, their images and the panel.
			AutomationProperties.SetAutomationId(folder, OutlineTree.QuotePlugin(17598));
			AutomationProperties.SetAutomationId(folderImage, OutlineTree.QuotePlugin(17611));
			AutomationProperties.SetAutomationId(folder2, OutlineTree.QuotePlugin(17626));
			AutomationProperties.SetAutomationId(folder2Image, OutlineTree.QuotePlugin(17637));
			AutomationProperties.SetAutomationId(buttonsPanel, OutlineTree.QuotePlugin(17650));
			// Order matters for layout: the edit button, when present, sits left of the chooser
			// button in the horizontal panel.
			if (isEdit)
				buttonsPanel.Children.Add(folder);
			buttonsPanel.Children.Add(folder2);

			BottomAlignedContent = buttonsPanel;
		}
	}
}
