using SyneLin.Common;
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

namespace FrameModeler
{
	/// <summary>
	/// Starts the reporting library and pushes application and licence details to it once per
	/// instance.
	/// </summary>
	internal sealed class ConnectionInfo : IDisposable
	{
		// Fields
		private bool disposed;
		private string prefix;
		private object properties;
		private bool enabled;
		/// <summary>
		/// Starts at 1, and Enable does nothing while the value is 1, so a failed or skipped
		/// initialisation turns reporting off.
		/// </summary>
		private readonly int initResult = 1;

		// Methods
		public ConnectionInfo(string appName)
		{
			this.prefix = this.Evaluate(() => ToolboxService.SelectDisk(6));
			string str = this.Evaluate(() => ToolboxService.SelectDisk(17));
			// The storage path sits under the user's local application data folder.
			string storage = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)
				+ this.Evaluate(() => ToolboxService.SelectDisk(32))
				+ str
				+ this.Evaluate(() => ToolboxService.SelectDisk(45));
			string ver = Assembly.GetExecutingAssembly().GetName().Version.ToString();
			// Overwrites the default; only a result other than 1 lets Enable go further.
			this.initResult = ResourceContext.DoInitialize(appName, ver, storage);
		}
		private string Evaluate(Func<string> value)
		{
			return AssemblyProvider.SelectDisk(value);
		}
		private static int Evaluate(Func<int> value)
		{
			return ReferenceEventArgs.SelectDisk(value);
		}

		public void Enable()
		{
			// Repeated calls after a successful start are ignored.
			if (this.enabled)
				return;

			if (this.initResult == 1)
				return;

			// Properties must be loaded first, because GetValueList and GetPropertyName read them.
			this.LoadProperties();
			// The send calls that follow run in this order, and the start call comes last.
			ResourceContext.DoPhdl_RAIW(this.GetApplicationInfo(), true);
			ResourceContext.DoPhdl_RVLIW(this.GetValueList(), true);
			ResourceContext.DoPhdl_RPLIW(this.GetPropertyMessage(), this.GetPropertyName(), true);
			ResourceContext.DoPhdl_SDOTFA();
			ResourceContext.DoPhdl_SAC(1);
			ResourceContext.DoPhdl_StaCS();
			// Set only after every call has returned; an exception leaves it false, so a later
			// call tries again.
			this.enabled = true;
		}

		private void LoadProperties()
		{
			string str = this.Evaluate(() => ToolboxService.SelectDisk(52));
			string str2 = this.Evaluate(() => ToolboxService.SelectDisk(65));
			// Reaches a static public member by reflection; no compile-time reference to that type
			// exists.
			object plugin = OptionsScope.SelectDisk(PluginList.SelectDisk(Icon.SelectDisk(AddinFactory.SelectDisk(new string[]
			{
				str2,
				str,
				TextFileSerializer.SelectDisk(this.prefix, 0, 2),
				ToolboxService.SelectDisk(1),
				str2,
				this.Evaluate(() => ToolboxService.SelectDisk(74))
			})), this.Evaluate(() => ToolboxService.SelectDisk(85)), BindingFlags.Static | BindingFlags.Public), null);
			PropertyInfo property = PluginList.SelectDisk(PluginSite.SelectDisk(plugin), this.Evaluate(() => ToolboxService.SelectDisk(102)), BindingFlags.Instance | BindingFlags.Public);
			// Holds the instance property value read from that object; the later readers cast it
			// to collection or dictionary types.
			this.properties = OptionsScope.SelectDisk(property, plugin);
		}

		private string GetApplicationInfo()
		{
			return string.Empty;
		}

		private string GetValueList()
		{
			StringBuilder builder = AspectType.SelectDisk();
			var enumerator = ToolboxTree.SelectDisk(this.properties as System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<int, object>>);
			// The finally block releases the enumerator even if building the string throws.
			try
			{
				while (PageFactory.SelectDisk(enumerator))
				{
					var current = Editor.SelectDisk(enumerator);
					int num3 = ActivityLayout.SelectDisk(ref current);
					// Only entries whose key is above 859 and below 3000 are added to the message.
					if (num3 > Evaluate(() => 859))
					{
						int num1 = ActivityLayout.SelectDisk(ref current);
						if (num1 < Evaluate(() => 3000))
						{
							Device.SelectDisk(builder, DriveType.SelectDisk(this.Evaluate(() => ToolboxService.SelectDisk(111)), ActivityLayout.SelectDisk(ref current), DomainResolver.SelectDisk(ref current)));
						}
					}
				}
			}
			finally
			{
				if (enumerator != null)
				{
					DockingPaneLoader.SelectDisk(enumerator);
				}
			}
			return SymbolInfo.SelectDisk(builder);
		}

		private string GetPropertyMessage()
		{
			return string.Empty;
		}

		private string GetPropertyName()
		{
			var dictionary = this.properties as System.Collections.Generic.IDictionary<int, object>;
			object obj2 = null;
			// A nonzero value for key 1040 takes priority over the checks that follow.
			if (OutlineList.SelectDisk(dictionary, Evaluate(() => 1040), ref obj2) && (obj2 != null) && (((uint)obj2) > 0))
			{
				return this.Evaluate(() => ToolboxService.SelectDisk(130));
			}
			object obj3 = null;
			OutlineList.SelectDisk(this.properties as System.Collections.Generic.IDictionary<int, object>, 
				Evaluate(() => 868), ref obj3);
			object obj4 = null;
			bool flag2 = OutlineList.SelectDisk(this.properties as System.Collections.Generic.IDictionary<int, object>, 
				Evaluate(() => 860), ref obj4);
			// The second name is returned only when key 860 holds 1 and key 868 has no value.
			if (((obj4 != null) && (((int)obj4) == 1)) && (obj3 == null))
			{
				return this.Evaluate(() => ToolboxService.SelectDisk(135));
			}
			// An empty string means neither condition held.
			return string.Empty;
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			if (!this.disposed)
			{
				// The disposing branch runs only from Dispose(); it makes one call and ignores its
				// result.
				if (disposing)
				{
					int num = VectorTree.SelectDisk();
				}
				// Marked disposed either way, so repeated Dispose calls do nothing.
				this.disposed = true;
			}
		}
	}
}
