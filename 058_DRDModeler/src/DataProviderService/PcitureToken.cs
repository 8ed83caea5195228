using System;
using SyneLin.LTools;

namespace DRDModeler.DataProviderService
{
	internal partial class PcitureToken : IConfig
	{
		private int lType;

		private System.Collections.Generic.List<int> disabled;

		private System.Collections.Generic.List<int> cModules;

		private bool useCModules;

		private bool showDlg;

		private string key;

		private string haspKeyAddress;

		public int LType
		{
			get
			{
				return lType;
			}
			set
			{
				lType = value;
			}
		}

		public System.Collections.Generic.List<int> Disabled
		{
			get
			{
				return disabled;
			}
			set
			{
				disabled = value;
			}
		}

		public System.Collections.Generic.List<int> CModules
		{
			get
			{
				return cModules;
			}
			set
			{
				cModules = value;
			}
		}

		public bool UseCModules
		{
			get
			{
				return useCModules;
			}
			set
			{
				useCModules = value;
			}
		}

		public bool ShowDlg
		{
			get
			{
				return showDlg;
			}
			set
			{
				showDlg = value;
			}
		}

		public string Key
		{
			get
			{
				return key;
			}
			set
			{
				key = value;
			}
		}

		public string HaspKeyAddress
		{
			get
			{
				return haspKeyAddress;
			}
			set
			{
				haspKeyAddress = value;
			}
		}

		/// <summary>
		/// Starts every setting at an empty or default value: two new lists, 0, null, false and
		/// false.
		/// </summary>
		internal PcitureToken()
		{
			ResourceQueue.GenerateStream(this, new System.Collections.Generic.List<int>());
			SolutionLayout.GenerateStream(this, new System.Collections.Generic.List<int>());
			DiskSite.GenerateStream(this, 0);
			ToolboxManager.GenerateStream(this, null);
			ConnectionStream.GenerateStream(this, value: false);
			StoreDesigner.GenerateStream(this, value: false);
		}

		/// <summary>
		/// Loads the settings from source section by section. Every section and entry name is
		/// decoded from the table in aa.aac.
		/// </summary>
		internal void PublishWindow(TemplateLayout source)
		{
			AspectSerializer serializer = new AspectSerializer();
			ResourceQueue.GenerateStream(this, DirectoryService.GenerateStream());
			SolutionLayout.GenerateStream(this, DirectoryService.GenerateStream());
			string section = serializer.PublishWindow(aa.aac.PublishWindow, 1, '\0');
			ToolboxManager.GenerateStream(this, SolutionStream.GenerateStream(source, section, serializer.PublishWindow(aa.aac.GenerateStream, 10, '\0')));
			ConnectionStream.GenerateStream(this, ConditionService.GenerateStream(source, section, serializer.PublishWindow(aa.aac.TestAssistant, 20, '\0')));
			StoreDesigner.GenerateStream(this, ConditionService.GenerateStream(source, section, serializer.PublishWindow(aa.aac.ChangeRegistry, 20, '\0')));
			Toolbar.GenerateStream(this, SolutionStream.GenerateStream(source, section, serializer.PublishWindow(aa.aac.ProcessPath, 22, '\0')));
			section = serializer.PublishWindow(aa.aac.UnregisterStream, 100, '\0');
			DiskSite.GenerateStream(this, BookmarkService.GenerateStream(source, section, serializer.PublishWindow(aa.aac.UnregisterStore, 101, '\0')));
			section = serializer.PublishWindow(aa.aac.RegisterTemplate, 102, '\0');
			int count = BookmarkService.GenerateStream(source, section, serializer.PublishWindow(aa.aac.SortSolution, 103, '\0'));
			// Entries are numbered from 1 to count, and ids of 0 or less are skipped.
			for (int i = 1; i <= count; i++)
			{
				int id = BookmarkService.GenerateStream(source, section, TextFileToken.GenerateStream(serializer.PublishWindow(aa.aac.DetachMenu, 103, '\0'), StubContext.GenerateStream(ref i)));
				if (id > 0)
				{
					ControlTable.GenerateStream(PageTable.GenerateStream(this), id);
				}
			}
			section = serializer.PublishWindow(aa.aac.ClearCommand, 5, '\0');
			count = BookmarkService.GenerateStream(source, section, serializer.PublishWindow(aa.aac.Split, 103, '\0'));
			// This second numbered section feeds the other list in the same way.
			for (int j = 1; j <= count; j++)
			{
				int id = BookmarkService.GenerateStream(source, section, TextFileToken.GenerateStream(serializer.PublishWindow(aa.aac.ProcessSelection, 103, '\0'), StubContext.GenerateStream(ref j)));
				if (id > 0)
				{
					ControlTable.GenerateStream(ReferenceTable.GenerateStream(this), id);
				}
			}
		}

		[Serializable]
		internal sealed partial class aa
		{
			public static readonly aa aac = RegistryDesigner.GenerateStream();
		}
	}
}
