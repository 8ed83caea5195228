using System;
using System.Collections.Generic;
using System.Diagnostics;
using SyneLin.LTools;

namespace GALVENO.PrestressUI
{
	internal partial class PageResolver : IConfig
	{
		/// <summary>
		/// Holds licence settings read from the configuration file. The constructor sets defaults
		/// so that fields not read from the file still have values.
		/// </summary>
		private int lType;

		private List<int> disabled;

		private List<int> cModules;

		private bool useCModules;

		private bool showDlg;

		private string key;

		private string haspKeyAddress;

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal PageResolver()
		{
			// The lists start empty rather than null, so callers can add to them or iterate them
			// before ReadConfig runs.
			AddinInvoker.InsertFunction(this, new List<int>());
			MenuItemLoader.InsertFunction(this, new List<int>());
			DialogToken.InsertFunction(this, 0);
			AspectQueue.InsertFunction(this, null);
			ActivityTree.InsertFunction(this, false);
			QueueSite.InsertFunction(this, false);
		}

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

		public List<int> Disabled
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

		public List<int> CModules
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

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal void ReadConfig(MenuHelper source)
		{
			DomainProvider domainProvider = new DomainProvider();
			AddinInvoker.InsertFunction(this, FileList.InsertFunction());
			MenuItemLoader.InsertFunction(this, FileList.InsertFunction());
			string text = domainProvider.SaveOutline(new Func<byte[]>(ConfigKeys.Instance.SaveOutline), 1, '\0');
			AspectQueue.InsertFunction(this, StubScope.InsertFunction(source, text, domainProvider.SaveOutline(new Func<byte[]>(ConfigKeys.Instance.InsertFunction), 10, '\0')));
			ActivityTree.InsertFunction(this, DockingPaneType.InsertFunction(source, text, domainProvider.SaveOutline(new Func<byte[]>(ConfigKeys.Instance.ListOutline), 20, '\0')));
			QueueSite.InsertFunction(this, DockingPaneType.InsertFunction(source, text, domainProvider.SaveOutline(new Func<byte[]>(ConfigKeys.Instance.QuoteOptions), 20, '\0')));
			ActivatorLoader.InsertFunction(this, StubScope.InsertFunction(source, text, domainProvider.SaveOutline(new Func<byte[]>(ConfigKeys.Instance.BatchBuildResource), 22, '\0')));
			// Switching to a different section changes text, so the reads below come from that
			// section.
			text = domainProvider.SaveOutline(new Func<byte[]>(ConfigKeys.Instance.GenerateQueue), 100, '\0');
			DialogToken.InsertFunction(this, PcitureSettings.InsertFunction(source, text, domainProvider.SaveOutline(new Func<byte[]>(ConfigKeys.Instance.ViewOutline), 101, '\0')));
			text = domainProvider.SaveOutline(new Func<byte[]>(ConfigKeys.Instance.SearchContext), 102, '\0');
			// The first read is a count, and entries are numbered from 1 up to that count
			// inclusive.
			int num = PcitureSettings.InsertFunction(source, text, domainProvider.SaveOutline(new Func<byte[]>(ConfigKeys.Instance.ResolveBookmark), 103, '\0'));
			for (int i = 1; i <= num; i++)
			{
				// Each entry's key is the base key with the index appended. Values of zero or less
				// are skipped.
				int num2 = PcitureSettings.InsertFunction(source, text, PcitureSerializer.InsertFunction(domainProvider.SaveOutline(new Func<byte[]>(ConfigKeys.Instance.InsertComponent), 103, '\0'), ConditionHelper.InsertFunction(ref i)));
				if (num2 > 0)
				{
					DriveConverter.InsertFunction(MemoryContext.InsertFunction(this), num2);
				}
			}
			// The second list is read the same way from its own section, and its positive entries
			// are added to a separate collection.
			text = domainProvider.SaveOutline(new Func<byte[]>(ConfigKeys.Instance.ExitView), 5, '\0');
			num = PcitureSettings.InsertFunction(source, text, domainProvider.SaveOutline(new Func<byte[]>(ConfigKeys.Instance.ExitNode), 103, '\0'));
			for (int j = 1; j <= num; j++)
			{
				int num3 = PcitureSettings.InsertFunction(source, text, PcitureSerializer.InsertFunction(domainProvider.SaveOutline(new Func<byte[]>(ConfigKeys.Instance.ShowAction), 103, '\0'), ConditionHelper.InsertFunction(ref j)));
				if (num3 > 0)
				{
					DriveConverter.InsertFunction(ReferenceEditor.InsertFunction(this), num3);
				}
			}
		}

		[Serializable]
		internal sealed partial class ConfigKeys
		{
			public static readonly ConfigKeys Instance = ViewQueue.InsertFunction();
		}
	}
}
