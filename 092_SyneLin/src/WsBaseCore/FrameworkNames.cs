using System;
using System.Diagnostics;
using System.Globalization;

namespace SyneLin.WsBaseCore
{
	internal partial class BitmapSite
	{
		/// <summary>
		/// Entries parsed from the due-date text by the constructor. Lines that fail to parse never
		/// reach this list.
		/// </summary>
		private System.Collections.Generic.List<FunctionManager> functions;

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal BitmapSite(string dueDate)
		{
			// A null list is read as empty text.
			dueDate = dueDate ?? string.Empty;

			IFormatProvider formatProvider = ConfigEventArgs.DeployProcess(ControlSite.DeployProcess());
			PaneService.DeployProcess(this, new System.Collections.Generic.List<FunctionManager>());

			NodeLayout parser = new NodeLayout();
			DateTime tagDate = default(DateTime);
			System.Collections.Generic.IEnumerable<string> entries = ServerFactory.DeployProcess(dueDate, new string[] { DriveService.DeployProcess(115) }, System.StringSplitOptions.RemoveEmptyEntries);
            foreach (string entry in entries)
            {
                string[] array = ServerFactory.DeployProcess(entry, new string[] { DriveService.DeployProcess(118) }, System.StringSplitOptions.RemoveEmptyEntries);
                // Each line must split into exactly two parts, a function name and a date. Any
                // other line is skipped without error.
                if (array.Length == 2)
                {
                    string functionName = array[0];
                    string functionType = DriveService.DeployProcess(109);
                    // A name that passes this check is shortened and filed under the second kind.
                    // All other names keep the default kind set above.
                    if (DialogLoader.DeployProcess(functionName, DriveService.DeployProcess(121)))
                    {
                        functionName = AssemblyCollection.DeployProcess(functionName, 2);
                        functionType = DriveService.DeployProcess(112);
                    }

                    // A line is kept only if its date parses in one of the two formats.
                    // AdjustToUniversal means the stored date is UTC.
                    if (ImageResolver.DeployProcess(array[1],
						new string[]
						{
							parser.ShowAction(BitmapSite.k.FirstFormat ?? (BitmapSite.k.FirstFormat = new Func<byte[]>(BitmapSite.k.Instance.ShowAction)), 6, '\0'),
							parser.ShowAction(BitmapSite.k.SecondFormat ?? (BitmapSite.k.SecondFormat = new Func<byte[]>(BitmapSite.k.Instance.DeployProcess)), 6, '\0')
						}, formatProvider, DateTimeStyles.AdjustToUniversal, ref tagDate))
                    {
                        System.Collections.Generic.List<FunctionManager> list = NetworkFactory.DeployProcess(this);
                        FunctionManager function = new FunctionManager();
                        // Expiry is the next day stepped back by one unit. The entry therefore
                        // lasts through the due day instead of ending at its first moment.
                        DateTime nextDay = TextFileSettings.DeployProcess(ref tagDate, 1d);
                        ServerSite.DeployProcess(function, DirectoryConverter.DeployProcess(ref nextDay, -1d));
                        ToolbarManager.DeployProcess(function, functionName);
                        BuilderEventArgs.DeployProcess(function, functionType);
                        // Entries are appended in text order. Duplicate name and kind pairs are
                        // all kept.
                        Pciture.DeployProcess(list, function);
                    }
                }
            }
        }

		/// <summary>
		/// Looks up the expiry of a function of the default kind.
		/// </summary>
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal System.Nullable<System.DateTime> ShowAction(string dueDate)
		{
			return this.ShowAction(dueDate, DriveService.DeployProcess(109));
		}

		/// <summary>
		/// Looks up the expiry of a function of the second kind, the one given to shortened names.
		/// </summary>
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal System.Nullable<System.DateTime> DeployProcess(string dueDate)
		{
			return this.ShowAction(dueDate, DriveService.DeployProcess(112));
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		private System.Nullable<System.DateTime> ShowAction(string name, string type)
		{
			System.Nullable<System.DateTime> tagDate = null;
			// An entry must match both name and kind. The same name under the other kind does not
			// count.
			FunctionManager function = TemplateDictionary.DeployProcess(
				NetworkFactory.DeployProcess(this),
				new System.Predicate<FunctionManager>(item =>
					DatabaseCollection.DeployProcess(OutlineSerializer.DeployProcess(item), name) &&
					DatabaseCollection.DeployProcess(AddinDesigner.DeployProcess(item), type)));
			// With no match, null is returned rather than a date.
			if (function != null)
			{
				TemplateInfo.DeployProcess(ref tagDate, FormEditor.DeployProcess(function));
			}

			return tagDate;
		}

		internal System.Collections.Generic.List<FunctionManager> List
		{
			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			get
			{
				return this.functions;
			}

			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			set
			{
				this.functions = value;
			}
		}

		[System.Serializable]
		internal sealed partial class k
		{
			/// <summary>
			/// Both format delegates are created on first use and cached for all later instances.
			/// </summary>
			public static System.Func<byte[]> FirstFormat;
			public static System.Func<byte[]> SecondFormat;
			public static readonly BitmapSite.k Instance = DriveInfo.DeployProcess();
			public k()
			{
			}
		}
	}

	internal class XmlFileSerializer
	{
		private int max;
		private int available;

		public XmlFileSerializer()
		{
		}

		internal int Max
		{
			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			get
			{
				return this.max;
			}

			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			set
			{
				this.max = value;
			}
		}

		internal int Available
		{
			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			get
			{
				return this.available;
			}

			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			set
			{
				this.available = value;
			}
		}
	}
}
