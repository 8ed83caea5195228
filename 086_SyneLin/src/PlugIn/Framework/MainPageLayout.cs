using System.Collections.Generic;
using System.Linq;
using SyneLin.Common;
using Telerik.Windows.Controls;

namespace SyneLin.PlugIn.Framework
{
	/// <summary>
	/// The docking layout of a main page: which of its panes are hidden. It is kept in the settings storage
	/// under the setup's <see cref="MainPageSetup.LayoutID"/>, and under the task's name as well for a task's
	/// own layout.
	/// </summary>
	public class MainPageLayout
	{
		private string taskIdent = string.Empty;

		/// <summary>
		/// The arrangement the page shows now.
		/// </summary>
		public TypeLayout LayoutType { get; private set; }

		/// <summary>
		/// Hides the panes that were hidden when the layout (of the task, when given) was last saved; a
		/// layout never saved leaves the panes as they are.
		/// </summary>
		public void LoadLayoutDocking(RadDocking docking, MainPageSetup setup, string taskIdent)
		{
			this.taskIdent = taskIdent ?? string.Empty;
			List<string> hidden = SettingsStorage.ReadData<List<string>>(Key(setup));
			if (hidden == null)
			{
				return;
			}

			foreach (RadPane pane in docking.Panes.Where(p => !string.IsNullOrEmpty(p.Name)))
			{
				pane.IsHidden = hidden.Contains(pane.Name);
			}
		}

		/// <summary>
		/// Keeps which panes are hidden now.
		/// </summary>
		public void SaveLayoutDocking(RadDocking docking, MainPageSetup setup)
		{
			SettingsStorage.WriteData(docking.Panes.Where(p => p.IsHidden && !string.IsNullOrEmpty(p.Name)).Select(p => p.Name).ToList(), Key(setup));
		}

		/// <summary>
		/// Shows the arrangement for a task: its own layout when <paramref name="customLayout"/> is set,
		/// else the page's.
		/// </summary>
		public void SwitchLayout(RadDocking docking, TypeLayout layout, MainPageSetup setup, string taskIdent, bool customLayout)
		{
			this.LayoutType = layout;
			LoadLayoutDocking(docking, setup, customLayout ? taskIdent : string.Empty);
		}

		private string Key(MainPageSetup setup)
		{
			string key = "Layout" + (setup?.LayoutID ?? string.Empty);
			return this.taskIdent.Length == 0 ? key : key + "." + this.taskIdent;
		}
	}
}
