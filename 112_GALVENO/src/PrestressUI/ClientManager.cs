using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace GALVENO.PrestressUI
{
	/// <summary>
	/// Owns the licensing client's lifetime. Enable starts reporting at most once, and only after a
	/// successful initialize. Dispose runs its cleanup once.
	/// </summary>
	internal sealed class ClientManager : IDisposable
	{
		private bool disposed;

		private string productCode;

		private object licenseTable;

		private const int cancelPosition = 80;

		private bool enabled;

		/// <summary>
		/// Starts at 1, the value Enable treats as failure. Enable therefore does nothing unless
		/// DoInitialize returns another value.
		/// </summary>
		private readonly int initResult = 1;

		public ClientManager(string appName)
		{
			productCode = this.ProcessSolution(() => DockingPaneService.DeployResource(158));
			string text = this.ProcessSolution(() => DockingPaneService.DeployResource(169));
			// The data folder is built by appending further path text to the local application
			// data folder.
			string text2 = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + this.ProcessSolution(() => DockingPaneService.DeployResource(184)) + text + this.ProcessSolution(() => DockingPaneService.DeployResource(197));
			string text3 = Assembly.GetExecutingAssembly().GetName().Version.ToString();
			initResult = Client.DoInitialize(appName, text3, text2);
		}

		public void Enable()
		{
			// Repeated calls are ignored once Enable has completed.
			if (enabled)
			{
				return;
			}
			if (initResult == 1)
			{
				return;
			}
			// The licence table must be loaded first, because the report calls below read it.
			this.ProcessSolution();
			Client.DoPhdl_RAIW(GetApplicationInfo(), true);
			Client.DoPhdl_RVLIW(DeployResource(), true);
			Client.DoPhdl_RPLIW(OpenPath(), AddStore(), true);
			Client.DoPhdl_SDOTFA();
			Client.DoPhdl_SAC(1);
			Client.DoPhdl_StaCS();
			// This flag is set only after every client call has returned. If one of them throws,
			// enabled stays false and a later Enable runs the whole sequence again.
			enabled = true;
		}

		private void ProcessSolution()
		{
			string text = this.ProcessSolution(() => DockingPaneService.DeployResource(204));
			string text2 = this.ProcessSolution(() => DockingPaneService.DeployResource(217));
			string[] array = new string[6];
			array[0] = text2;
			array[1] = text;
			array[2] = FileScope.DeployResource(productCode, 0, 2);
			array[3] = DockingPaneService.DeployResource(148);
			array[4] = text2;
			string[] array2 = array;
			array2[5] = this.ProcessSolution(() => DockingPaneService.DeployResource(226));
			object instance = SymbolOptions.DeployResource(ServerResolver.DeployResource(DomainResolver.DeployResource(BuilderEventArgs.DeployResource(array)), this.ProcessSolution(() => DockingPaneService.DeployResource(237)), BindingFlags.Static | BindingFlags.Public), null);
			PropertyInfo propertyInfo = ServerResolver.DeployResource(BitmapFactory.DeployResource(instance), this.ProcessSolution(() => DockingPaneService.DeployResource(254)), BindingFlags.Instance | BindingFlags.Public);
			licenseTable = SymbolOptions.DeployResource(propertyInfo, instance);
		}

		private string GetApplicationInfo()
		{
			return string.Empty;
		}

		private string DeployResource()
		{
			StringBuilder stringBuilder = DriveContext.DeployResource();
			IEnumerator<KeyValuePair<int, object>> enumerator = NodeTree.DeployResource(licenseTable as ICollection<KeyValuePair<int, object>>);
			try
			{
				while (LineDesigner.DeployResource(enumerator))
				{
					KeyValuePair<int, object> current = WindowLayout.DeployResource(enumerator);
					// Only entries with keys from 860 through 2999 are written out, since the
					// bounds 859 and 3000 are both exclusive.
					if (DeviceEditor.DeployResource(ref current) > ProcessSolution(() => 859) && DeviceEditor.DeployResource(ref current) < ProcessSolution(() => 3000))
					{
						TemplateOptions.DeployResource(stringBuilder, ToolbarFactory.DeployResource(this.ProcessSolution(() => DockingPaneService.DeployResource(263)), DeviceEditor.DeployResource(ref current), MenuItemManager.DeployResource(ref current)));
					}
				}
			}
			finally
			{
				// The enumerator is disposed just as a foreach loop would dispose it.
				if (enumerator != null)
				{
					DatabaseLoader.DeployResource(enumerator);
				}
			}
			return GroupTree.DeployResource(stringBuilder);
		}

		private string OpenPath()
		{
			return string.Empty;
		}

		private string AddStore()
		{
			IDictionary<int, object> table = licenseTable as IDictionary<int, object>;
			object obj = null;
			// A nonzero value at key 1040 takes precedence over the checks below.
			if (FormTree.DeployResource(table, ProcessSolution(() => 1040), ref obj) && obj != null && (int)obj != 0)
			{
				return this.ProcessSolution(() => DockingPaneService.DeployResource(282));
			}
			IDictionary<int, object> table2 = licenseTable as IDictionary<int, object>;
			object obj2 = null;
			FormTree.DeployResource(table2, ProcessSolution(() => 868), ref obj2);
			object obj3 = null;
			bool flag = FormTree.DeployResource(licenseTable as IDictionary<int, object>, ProcessSolution(() => 860), ref obj3);
			// The second result is returned only when key 860 holds 1 and key 868 is missing or
			// null. In every other case the result is empty.
			if (obj3 != null && (int)obj3 == 1 && obj2 == null)
			{
				return this.ProcessSolution(() => DockingPaneService.DeployResource(287));
			}
			return string.Empty;
		}

		public void Dispose()
		{
			this.ProcessSolution(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Only the first call has any effect. Passing false skips the client call and just marks
		/// the object disposed.
		/// </summary>
		private void ProcessSolution(bool nameHandle)
		{
			if (!this.disposed)
			{
				if (nameHandle)
				{
					int num = DriveHelper.DeployResource();
				}
				this.disposed = true;
			}
		}

		private string ProcessSolution(Func<string> nameHandle)
		{
			return RegistryEditor.DeployResource(nameHandle);
		}

		private static int ProcessSolution(Func<int> nameHandle)
		{
			return ResourceFactory.DeployResource(nameHandle);
		}
	}
}
