/*
 * Sets up and starts a logging system. The constructor builds a folder path under the local
 * application data folder and passes it to ConfigList.DoInitialize with the app name and the
 * executing assembly's version; the result goes into logMask. Enable runs its setup at most once,
 * and only when logMask is not 1. That setup loads logSettings through reflection and hands
 * ConfigList strings derived from it before the final ConfigList calls. Dispose calls
 * FormInfo.JoinAssistant at most once.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Text;

namespace SyneLin.WsBaseCore
{
	//Class for managing the logging system of the server application
	internal sealed class ServerService : IDisposable
	{
		/// <summary>
		/// Despite its name, this only guards Dispose: it is set after the first run, so later
		/// calls do nothing.
		/// </summary>
		private bool logEnabled;
		private string logDirectory;
		/// <summary>
		/// Stays null until InitializeLogSettings runs; it is then read as a collection or
		/// dictionary with int keys.
		/// </summary>
		private object logSettings;
		private const int logHandle = 0x50;
		private bool enabled;
		/// <summary>
		/// The constructor always overwrites this; while it equals 1, Enable does nothing.
		/// </summary>
		private readonly int logMask = 1;

		public ServerService(string appName)
		{
			logDirectory = ReadString(() => DatabaseToken.JoinAssistant(167));
			string divView = ReadString(() => DatabaseToken.JoinAssistant(178));
			string addGeneric = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + ReadString(() => DatabaseToken.JoinAssistant(193)) + divView + ReadString(() => DatabaseToken.JoinAssistant(206));
			string execute = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
			// This return value decides whether Enable will run its setup.
			logMask = ConfigList.DoInitialize(appName, execute, addGeneric);
		}

		public void Enable()
		{
			if(enabled) return;
			if (logMask != 1)
			{
				// This must come before the ConfigList calls, because GetVerboseLevels and
				// GetPolicyName read logSettings.
				InitializeLogSettings();
				ConfigList.DoPhdl_RAIW(GetAllLogDirectory(), true);
				ConfigList.DoPhdl_RVLIW(GetVerboseLevels(), true);
				ConfigList.DoPhdl_RPLIW(GetPolicyDirectory(), GetPolicyName(), true);
				ConfigList.DoPhdl_SDOTFA();
				ConfigList.DoPhdl_SAC(1);
				ConfigList.DoPhdl_StaCS();

				// This is set only after every call succeeds, so if one throws, a later Enable
				// repeats the whole setup.
				enabled = true;
			}
		}

		//initialize log instance
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		private void InitializeLogSettings()
		{
			string separator = ReadString(() => DatabaseToken.JoinAssistant(213));
			string prefix = ReadString(() => DatabaseToken.JoinAssistant(226));
			// The prefix string appears twice, at index 0 and index 4.
			string[] parts = new string[6];
			parts[0] = prefix;
			parts[1] = separator;
			parts[2] = VectorEventArgs.JoinAssistant(logDirectory, 0, 2);
			parts[3] = DatabaseToken.JoinAssistant(157);
			parts[4] = prefix;
			parts[5] = ReadString(() => DatabaseToken.JoinAssistant(235));

			// The joined parts lead to a public static member read with a null target; a public
			// instance property of that result then gives logSettings.
			object settingsHolder = PathEditor.JoinAssistant(NodeDesigner.JoinAssistant(MenuItemAttribute.JoinAssistant(ConditionHelper.JoinAssistant(parts)), ReadString(() => DatabaseToken.JoinAssistant(246)), BindingFlags.Static | BindingFlags.Public), null);
			PropertyInfo settingsProperty = NodeDesigner.JoinAssistant(MemoryFactory.FindToolbox(settingsHolder), ReadString(() => DatabaseToken.JoinAssistant(263)), BindingFlags.Instance | BindingFlags.Public);
			logSettings = PathEditor.JoinAssistant(settingsProperty, settingsHolder);
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private string GetAllLogDirectory()
		{
			// This always returns an empty string.
			return string.Empty;
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private string GetVerboseLevels()
		{
			StringBuilder a = Toolbox.JoinAssistant();
			// If logSettings is not that collection type, the as cast passes null on.
			IEnumerator<KeyValuePair<int, object>> en = BuilderList.JoinAssistant(logSettings as ICollection<KeyValuePair<int, object>>);

			try
			{
				while (CommandStack.JoinAssistant(en))
				{
					KeyValuePair<int, object> pair = XmlFileQueue.JoinAssistant(en);
					int save = MenuService.JoinAssistant(ref pair);
					// A pair is kept only when its number is strictly between 859 and 3000: for
					// example, 860 is kept, while 859 and 3000 are not.
					if (save > ReadNumber(() => 859))
						if (MenuService.JoinAssistant(ref pair) < ReadNumber(() => 3000))
						{
							// Each kept pair's number and second value go through a format string
							// and are appended to the builder.
							OutlineFactory.JoinAssistant(a, DockingPaneLayout.JoinAssistant(ReadString(() => DatabaseToken.JoinAssistant(272)), (object)MenuService.JoinAssistant(ref pair), DeploymentAttribute.JoinAssistant(ref pair)));
						}
				}
			}
			finally
			{
				// The enumerator is released even if the loop throws.
				if (en != null)
					ResourceCollection.JoinAssistant(en);
			}

			return Client.JoinAssistant(a);
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		private string GetPolicyDirectory()
		{
			return string.Empty;
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		private string GetPolicyName()
		{
			IDictionary<int, object> d = logSettings as IDictionary<int, object>;
			object value = null;
			// If entry 1040 is present and is a nonzero int, this returns the first name right
			// away.
			if(PluginTree.JoinAssistant(d, ReadNumber(() => 1040), ref value) && value != null && (int)value != 0)
			{
				return ReadString(() => DatabaseToken.JoinAssistant(291));
			}
			object guid = null;
			PluginTree.JoinAssistant(logSettings as IDictionary<int, object>, ReadNumber(() => 868), ref guid);
			object action = null;
			PluginTree.JoinAssistant(logSettings as IDictionary<int, object>, ReadNumber(() => 860), ref action);
			// The second name is returned only when entry 860 equals 1 and entry 868 is missing or
			// null; otherwise the result is empty.
			if (action != null && (int)action == 1 && guid == null)
				return ReadString(() => DatabaseToken.JoinAssistant(296));
			return String.Empty;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		private void Dispose(bool disposing)
		{
			if (!logEnabled)
			{
				if (disposing)
				{
					FormInfo.JoinAssistant();
				}
				// The flag is set even when disposing is false, so cleanup is skipped for good in
				// that case.
				logEnabled = true;
			}
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		private string ReadString(Func<string> provider)
		{
			// The delegate is passed on without being called here.
			return FunctionType.JoinAssistant(provider);
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private static int ReadNumber(Func<int> provider)
		{
			return SelectionToken.JoinAssistant(provider);
		}
	}
}
