using EditorCollection = SyneLin.LTools.IDataSerializer;

namespace GALVENO.SteelServiceOne
{
	using System.Collections.Generic;
	using System.Diagnostics;

	internal partial class ConfigEditor : SyneLin.LTools.IConfig
	{
		private int licenceType;
		private List<int> disabled;
		private List<int> cModules;
		private bool useCModules;
		private bool showDlg;
		private string key;
		private string haspKeyAddress;

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal ConfigEditor()
		{
			EmulatorEditor.SearchProcess(this, new List<int>());
			DatabaseHelper.SearchProcess(this, new List<int>());
			PartitionEditor.SearchProcess(this, 0);
			Package.SearchProcess(this, null);
			Activator.SearchProcess(this, false);
			PackageTable.SearchProcess(this, false);
		}

		public int LType
		{
			get { return licenceType; }
			set { licenceType = value; }
		}

		public List<int> Disabled
		{
			get { return disabled; }
			set { disabled = value; }
		}

		public List<int> CModules
		{
			get { return cModules; }
			set { cModules = value; }
		}

		public bool UseCModules
		{
			get { return useCModules; }
			set { useCModules = value; }
		}

		public bool ShowDlg
		{
			get { return showDlg; }
			set { showDlg = value; }
		}

		public string Key
		{
			get { return key; }
			set { key = value; }
		}

		public string HaspKeyAddress
		{
			get { return haspKeyAddress; }
			set { haspKeyAddress = value; }
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal void Read(EditorCollection settings)
		{
			TextFileTable table = new TextFileTable();
			EmulatorEditor.SearchProcess(this, Selection.SearchProcess());
			DatabaseHelper.SearchProcess(this, Selection.SearchProcess());

			string section = table.GenerateDialog(d.gn.GenerateDialog, 1, '\0');
			Package.SearchProcess(this, BuilderEditor.SearchProcess(settings, section, table.GenerateDialog(d.gn.SearchProcess, 10, '\0')));
			Activator.SearchProcess(this, LineConverter.SearchProcess(settings, section, table.GenerateDialog(d.gn.OrderActivator, 20, '\0')));
			PackageTable.SearchProcess(this, LineConverter.SearchProcess(settings, section, table.GenerateDialog(d.gn.GenerateCommand, 20, '\0')));
			BitmapDesigner.SearchProcess(this, BuilderEditor.SearchProcess(settings, section, table.GenerateDialog(d.gn.ShowFunction, 22, '\0')));

			section = table.GenerateDialog(d.gn.CheckStream, 100, '\0');
			PartitionEditor.SearchProcess(this, ImageHelper.SearchProcess(settings, section, table.GenerateDialog(d.gn.AddPackage, 101, '\0')));

			section = table.GenerateDialog(d.gn.ReduceControl, 102, '\0');
			int count = ImageHelper.SearchProcess(settings, section, table.GenerateDialog(d.gn.CloneActivity, 103, '\0'));
			// Module entries are numbered from 1 to the stored count. A count of 0 or less adds
			// nothing. For a count of 3, the entries read are those suffixed 1, 2 and 3.
			for (int i = 1; i <= count; i++)
			{
				int module = ImageHelper.SearchProcess(settings, section, SymbolHelper.SearchProcess(table.GenerateDialog(d.gn.FreeAssembly, 103, '\0'), PackageLoader.SearchProcess(ref i)));
				// A value of 0 or less is skipped, so a missing or empty entry never adds a
				// module.
				if (module > 0)
				{
					NodeQueue.SearchProcess(FileStack.SearchProcess(this), module);
				}
			}

			section = table.GenerateDialog(d.gn.DisconnectStore, 5, '\0');
			count = ImageHelper.SearchProcess(settings, section, table.GenerateDialog(d.gn.CopyAddin, 103, '\0'));
			// This uses the same 1-based numbering and the same rule for skipping values of 0 or
			// less as the loop above, but fills the other module list.
			for (int j = 1; j <= count; j++)
			{
				int module = ImageHelper.SearchProcess(settings, section, SymbolHelper.SearchProcess(table.GenerateDialog(d.gn.ShowAspect, 103, '\0'), PackageLoader.SearchProcess(ref j)));
				if (module > 0)
				{
					NodeQueue.SearchProcess(MenuManager.SearchProcess(this), module);
				}
			}
		}
	}
}
