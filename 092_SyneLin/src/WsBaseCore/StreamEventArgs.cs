using SyneLin.LTools;
using System.Collections.Generic;

namespace SyneLin.WsBaseCore
{
	internal class StreamEventArgs : IConfig
	{
		private int lType;
		private List<int> disabled;
		private List<int> cModules;
		private bool useCModules;
		private bool showDlg;
		private string key;
		private string haspKeyAddress;

		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal StreamEventArgs()
		{
			// The defaults are set through helpers, not through the fields, so both lists are
			// created empty and never null.
			DriveTree.JoinAssistant(this, new List<int>());
			DriveToken.JoinAssistant(this, new List<int>());
			EditorOptions.JoinAssistant(this, 0);
			LineDictionary.JoinAssistant(this, null);
			BuilderDesigner.JoinAssistant(this, false);
			FormSerializer.JoinAssistant(this, false);
		}

		public int LType { get => lType; set => lType = value; }
		public List<int> Disabled { get => disabled; set => disabled = value; }
		public List<int> CModules { get => cModules; set => cModules = value; }
		public bool UseCModules { get => useCModules; set => useCModules = value; }
		public bool ShowDlg { get => showDlg; set => showDlg = value; }
		public string Key { get => key; set => key = value; }
		public string HaspKeyAddress { get => haspKeyAddress; set => haspKeyAddress = value; }

		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal void ReduceBuilder(XmlFileToken source)
		{
			var confStack = new ConfigStack();

			// The lists are replaced with fresh ones before reading, so repeated calls do not add
			// to the previous entries.
			DriveTree.JoinAssistant(this, ContextSet.JoinAssistant());
			DriveToken.JoinAssistant(this, ContextSet.JoinAssistant());

			string offDescribe = confStack.ReduceBuilder(() => new byte[] { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07 }, 1, '\0');
			LineDictionary.JoinAssistant(this, WindowLayout.JoinAssistant(source, offDescribe, confStack.ReduceBuilder(() => new byte[] { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07 | 0x02 }, 10, '\0')));
			BuilderDesigner.JoinAssistant(this, PartitionSerializer.JoinAssistant(source, offDescribe, confStack.ReduceBuilder(() => new byte[] { 0x09, 0x0e, 0x03, 0x04, 0x05, 0x06, 0x07 | 0x02 | 0x04 | 0x08 }, 20, '\0')));
			FormSerializer.JoinAssistant(this, PartitionSerializer.JoinAssistant(source, offDescribe, confStack.ReduceBuilder(() => new byte[] { 0x08, 0x08, 0x05, 0x00, 0x02, 0x02 | 0x08 }, 20, '\0')));
			ViewAttribute.JoinAssistant(this, WindowLayout.JoinAssistant(source, offDescribe, confStack.ReduceBuilder(() => new byte[] { 0x00, 0x06, 0x01, 0x03, 0x02 | 0x08, 0xe, 0x04 | 0x08 | 0x10 }, 22, '\0')));

			offDescribe = confStack.ReduceBuilder(() => new byte[] { 0x09, 0x05, 0x04 | 0x10, 0x02 | 0x08 | 0x20 }, 100, '\0');

			EditorOptions.JoinAssistant(this, LineSettings.JoinAssistant(source, offDescribe, confStack.ReduceBuilder(() => new byte[] { 0x09, 0x08, 0x06, 0x01, 0x00, 0x07, 0x02 | 0x04 | 0x08 }, 101, '\0')));
			offDescribe = confStack.ReduceBuilder(() => new byte[] { 0x09, 0x08, 0x06, 0x01, 0x00, 0x07, 0x02 | 0x04 | 0x08, 00 }, 102, '\0');
			int projectCount = LineSettings.JoinAssistant(source, offDescribe, confStack.ReduceBuilder(() => new byte[] { 0x08, 0x05, 0x03, 0x02, 0x03, 0x02 | 0x04, 0x04 | 0x08 | 0x10 | 0x20 }, 103, '\0'));

			// Project entries are numbered from 1 up to the count that was read. The name suffix
			// comes from ii, passed by ref.
			for (int ii = 1; ii <= projectCount; ii++)
			{
				int val = LineSettings.JoinAssistant(source, offDescribe, LineTree.JoinAssistant(confStack.ReduceBuilder(() => new byte[] { 0x08, 0x05, 0x03, 0x02, 0x03, 0x02 | 0x04, 0x04 | 0x08 | 0x10 | 0x20 }, 103, '\0'), ReferenceCollection.JoinAssistant(ref ii)));

				// Only positive values are kept, so zero or missing entries are skipped.
				if (val > 0)
					QueueSet.JoinAssistant(Network.JoinAssistant(this), val);
			}

			offDescribe = confStack.ReduceBuilder(() => new byte[] { 0x09, 0x05, 0x03 | 0x08 | 0x10, 02 | 0x08 | 0x20 }, 5, '\0');
			projectCount = LineSettings.JoinAssistant(source, offDescribe, confStack.ReduceBuilder(() => new byte[] { 0x00, 0x04, 0x03, 0x01 | 0x08, 0x03, 0x01 | 0x08 | 0x10 }, 103, '\0'));

			// Same rule as the loop above, for a second section with its own count; the result
			// goes to a different list.
			for (int ii = 1; ii <= projectCount; ii++)
			{
				int val = LineSettings.JoinAssistant(source, offDescribe, LineTree.JoinAssistant(confStack.ReduceBuilder(() => new byte[] { 0x00, 0x04, 0x02 | 0x04 , 0x04 | 0x08 | 0x10}, 103, '\0'), ReferenceCollection.JoinAssistant(ref ii)));

				if (val > 0)
					QueueSet.JoinAssistant(IconInvoker.JoinAssistant(this), val);
			}
		}
	}
}
