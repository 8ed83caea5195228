using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using Xunit;

namespace Tests
{
	public class ProgramStartTests
	{
		// The STAAD.Pro link checker, started as the installer starts it, prints its result list;
		// arguments it does not know add nothing to it.
		[Fact]
		public void TestLinkStaadProPrintsAnEmptyResultForUnknownArguments()
		{
			var output = new StringWriter();
			var console = Console.Out;
			Console.SetOut(output);
			try
			{
				var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SyneLin.TestLinkStaadPro.exe");
				AppDomain.CurrentDomain.ExecuteAssembly(exe, new[] { "unknown" });
			}
			finally
			{
				Console.SetOut(console);
			}

			Assert.Equal("{ [] }", output.ToString());
		}

		// The SAP2000 link checker, asked by the installer whether SAP2000 22 (which takes the v21 plug-in)
		// is installed as a 64-bit program, finds it in the uninstall registry and reports 1. Mono keeps
		// the registry in files: the run gets a registry of its own in a domain of its own.
		[Fact]
		public void TestLinkSap2000ReportsThe64BitSap2000OfTheVersionAsked()
		{
			string dir = Path.Combine(Path.GetTempPath(), "TestLinkSAP2000-" + Guid.NewGuid().ToString("N"));
			string registry = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH");
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(dir, "registry"));
			AppDomain domain = AppDomain.CreateDomain("TestLinkSAP2000", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory });
			try
			{
				domain.SetData("out", Path.Combine(dir, "out.txt"));
				domain.DoCallBack(InstallSap2000v22);

				domain.ExecuteAssembly(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SyneLin.TestLinkSAP2000.exe"), new[] { "-VER:22", "-x64", "APS" });

				Assert.Equal("{ [{ \"Key\": \"APS\", \"Value\": \"1\" }] }", File.ReadAllText(Path.Combine(dir, "out.txt")));
			}
			finally
			{
				AppDomain.Unload(domain);
				Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
				Directory.Delete(dir, true);
			}
		}

		static void InstallSap2000v22()
		{
			using (Microsoft.Win32.RegistryKey product = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\SAP2000v22"))
			{
				product.SetValue("DisplayName", "SAP2000 22.0.0 (64-bit)");
				product.SetValue("InstallLocation", @"C:\Program Files\Computers and Structures\SAP2000 22\");
			}
			Console.SetOut(new StreamWriter((string)AppDomain.CurrentDomain.GetData("out")) { AutoFlush = true });
		}

		// The STAAD.Pro link's exe, started with no STAAD.Pro running, logs that the start failed
		// and still ends its log normally.
		[Fact]
		public void StaadProToPrideZaLogsItsFailedStartWithoutARunningStaadPro()
		{
			var log = Path.Combine(PrideZa.Diagnostics.IdeaDiagnostics.DefaultLogFolder, "STAADProCCMLink.log");
			long before = File.Exists(log) ? new FileInfo(log).Length : 0;
			var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "STAADProToPrideZa.exe");
			AppDomain.CurrentDomain.ExecuteAssembly(exe, new string[0]);

			string written = File.ReadAllText(log).Substring((int)before);
			Assert.Contains("Start IDEASMember", written);
			Assert.Contains("STAADProToPrideZa - failed", written);
			Assert.True(written.IndexOf("STAADProToPrideZa - failed") < written.IndexOf("STAADProToPrideZa - end"));
		}

		// The checkbot's and the concrete section check's Mains show their splash before anything else:
		// SplashScreen(name) reads the picture from the exe's WPF resources by that name, so each exe
		// carries it there.
		[Theory]
		[InlineData("ValroTra", "splashscreen.png")]
		[InlineData("RCS", "splash.png")]
		public void ProgramCarriesTheSplashItsMainShowsFirst(string program, string splash)
		{
			Assembly exe = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, program + ".exe"));
			using (var resources = new ResourceReader(exe.GetManifestResourceStream(program + ".g.resources")))
			{
				Assert.Contains(splash, resources.Cast<DictionaryEntry>().Select(entry => (string)entry.Key));
			}
		}

		// 086's ApplicationBase (the checkbot's and the member app's start) merges these dictionaries
		// by their pack URIs and then reads AccentColor from them (FirstRunSetup reads BlackMainWindow):
		// each stands compiled in the assembly its URI names, beside the checkbot's exe.
		[Fact]
		public void TheStartsStyleDictionariesStandInTheAssembliesTheirUrisName()
		{
			string[] uris =
			{
				"/CI.MainAppResources;component/Converters/Converters.xaml",
				"/SyneLin.WsBase;component/Controls/Ws/Colors.xaml",
				"/SyneLin.WsBase;component/Controls/Ws/Controls.xaml",
				"/SyneLin.WsBase;component/Controls/Ws/StyleCommon.xaml",
				"/SyneLin.WsBase;component/Controls/Ws/Telerik.xaml",
				"/SyneLin.WsBase;component/Controls/Ws/TelerikNoShell.xaml",
				"/SyneLin.WsBase;component/Controls/Ws/StyleWPF.xaml",
				"/SyneLin.WsBase;component/Controls/Ws/StyleWPFNoShell.xaml",
			};
			var bamls = new System.Collections.Generic.Dictionary<string, byte[]>();
			foreach (string uri in uris)
			{
				string assemblyName = uri.Substring(1, uri.IndexOf(';') - 1);
				Assembly assembly = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, assemblyName + ".dll"));
				string baml = uri.Substring(uri.IndexOf("component/") + "component/".Length).Replace(".xaml", ".baml").ToLowerInvariant();
				using (var resources = new ResourceReader(assembly.GetManifestResourceStream(assemblyName + ".g.resources")))
				{
					resources.GetResourceData(baml, out _, out byte[] data);
					bamls[baml] = data;
				}
			}

			Assert.Contains("AccentColor", System.Text.Encoding.UTF8.GetString(bamls["controls/ws/colors.baml"]));
			Assert.Contains("BlackMainWindow", System.Text.Encoding.UTF8.GetString(bamls["controls/ws/stylecommon.baml"]));
		}
	}
}
