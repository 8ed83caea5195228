using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Wraps one usage-tracking session. The constructor initializes it, Enable sends the reports
	/// at most once, and Dispose runs the closing call at most once.
	/// </summary>
	internal sealed class ActivityList : IDisposable
	{
		private bool logCollection;

		private string applicationKey;

		private object propertyValues;

		private const int nextUserData = 80;

		private bool isEnabled;

		/// <summary>
		/// Starts at 1, the value that makes Enable do nothing. The constructor then replaces it
		/// with the initialization result.
		/// </summary>
		private readonly int initializeResult = 1;

		public ActivityList(string appName)
		{
			applicationKey = this.DeployBookmark(() => TemplateTree.OpenSolution(158));
			string b = this.DeployBookmark(() => TemplateTree.OpenSolution(169));
			// The folder path is the local application data folder, followed by fixed pieces and
			// the second looked-up string.
			string c = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + this.DeployBookmark(() => TemplateTree.OpenSolution(184)) + b + this.DeployBookmark(() => TemplateTree.OpenSolution(197));
			string d = Assembly.GetExecutingAssembly().GetName().Version.ToString();
			// Passes the caller's name, the executing assembly's version and that folder. The
			// result decides whether Enable does anything.
			initializeResult = PageStack.DoInitialize(appName, d, c);
		}

		public void Enable()
		{
			// Repeated calls after a successful run return here, so the reports go out only once.
			if (isEnabled)
			{
				return;
			}
			// Reports are sent only when initialization did not return 1.
			if (initializeResult != 1)
			{
				// This must run first because it fills propertyValues, which the next two report
				// calls read.
				this.DeployBookmark();
				PageStack.DoPhdl_RAIW(GetApplicationInfo(), true);
				PageStack.DoPhdl_RVLIW(OpenSolution(), true);
				PageStack.DoPhdl_RPLIW(CleanProject(), AllocateBitmap(), true);
				PageStack.DoPhdl_SDOTFA();
				PageStack.DoPhdl_SAC(1);
				PageStack.DoPhdl_StaCS();
				// This is set only after every call returns. An exception leaves the instance not
				// enabled, and a later call repeats all the steps.
				isEnabled = true;
			}
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private void DeployBookmark()
		{
			string b = this.DeployBookmark(() => TemplateTree.OpenSolution(204));
			string c = this.DeployBookmark(() => TemplateTree.OpenSolution(217));
			object d = SelectionProvider.OpenSolution(DeploymentProvider.OpenSolution(ViewList.OpenSolution(ProcessInvoker.OpenSolution(new string[6]
			{
				c,
				b,
				DiskLoader.OpenSolution(applicationKey, 0, 2),
				TemplateTree.OpenSolution(148),
				c,
				this.DeployBookmark(() => TemplateTree.OpenSolution(226))
			})), this.DeployBookmark(() => TemplateTree.OpenSolution(237)), BindingFlags.Static | BindingFlags.Public), null);
			PropertyInfo e = DeploymentProvider.OpenSolution(SymbolSet.OpenSolution(d), this.DeployBookmark(() => TemplateTree.OpenSolution(254)), BindingFlags.Instance | BindingFlags.Public);
			propertyValues = SelectionProvider.OpenSolution(e, d);
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private string GetApplicationInfo()
		{
			return string.Empty;
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		private string OpenSolution()
		{
			// Writes one formatted line for each entry whose number lies strictly between the two
			// bounds below and skips the rest.
			StringBuilder stringBuilder = MemorySerializer.OpenSolution();
			IEnumerator<KeyValuePair<int, object>> enumerator = TreeNodeInvoker.OpenSolution(propertyValues as ICollection<KeyValuePair<int, object>>);
			try
			{
				while (PcitureContext.OpenSolution(enumerator))
				{
					KeyValuePair<int, object> keyValuePair = DomainEventArgs.OpenSolution(enumerator);
					if (DiskCollection.OpenSolution(ref keyValuePair) <= DeployBookmark(() => 859))
					{
						continue;
					}
					if (DiskCollection.OpenSolution(ref keyValuePair) < DeployBookmark(() => 3000))
					{
						Process.OpenSolution(stringBuilder, FileTree.OpenSolution(this.DeployBookmark(() => TemplateTree.OpenSolution(263)), (object)DiskCollection.OpenSolution(ref keyValuePair), ActivatorList.OpenSolution(ref keyValuePair)));
					}
				}
			}
			finally
			{
				// Disposes the enumerator even when formatting or appending throws.
				if (enumerator != null)
				{
					ResourceDictionary.OpenSolution(enumerator);
				}
			}
			return OptionsEventArgs.OpenSolution(stringBuilder);
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		private string CleanProject()
		{
			return string.Empty;
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private string AllocateBitmap()
		{
			IDictionary<int, object> key = propertyValues as IDictionary<int, object>;
			object value;
			// The entry looked up with 1040 must hold a boxed uint, because any other boxed type
			// makes the unboxing cast throw.
			if (DriveAttribute.OpenSolution(key, DeployBookmark(() => 1040), out value) && value != null && (uint)value > 0u)
			{
				return this.DeployBookmark(() => TemplateTree.OpenSolution(282));
			}
			IDictionary<int, object> key2 = propertyValues as IDictionary<int, object>;
			object value2;
			bool flag = DriveAttribute.OpenSolution(key2, DeployBookmark(() => 868), out value2);
			DriveAttribute.OpenSolution(propertyValues as IDictionary<int, object>, DeployBookmark(() => 860), out var value3);
			// Returns the second string only when the 860 entry is int 1 and the 868 entry is
			// missing or null. Otherwise the result is empty.
			if (value3 != null && (int)value3 == 1 && value2 == null)
			{
				return this.DeployBookmark(() => TemplateTree.OpenSolution(287));
			}
			return string.Empty;
		}

		public void Dispose()
		{
			this.DeployBookmark(true);
			GC.SuppressFinalize(this);
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		private void DeployBookmark(bool logCollection)
		{
			// This field makes the body run once, so repeated Dispose calls reach
			// LineDesigner.OpenSolution at most once.
			if (!this.logCollection)
			{
				if (logCollection)
				{
					int num = LineDesigner.OpenSolution();
				}
				this.logCollection = true;
			}
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		private string DeployBookmark(Func<string> logCollection)
		{
			return IconStack.OpenSolution(logCollection);
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		private static int DeployBookmark(Func<int> logCollection)
		{
			return ActionLoader.OpenSolution(logCollection);
		}
	}
}
