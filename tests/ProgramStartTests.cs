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

		// The checkbot started as the links start it (ValroTra.exe, whose Main is PrideZa.App's): its App
		// derives from WPF's Application (through 086's ApplicationBase), which Mono does not have, so the
		// start stops at that first WPF type, before Main's splash, the App and the base's seat
		// reservation (which refuses).
		[Fact]
		public void CheckbotStartStopsAtItsFirstWpfCall()
		{
			string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ValroTra.exe");

			var stop = Assert.Throws<FileNotFoundException>(() => AppDomain.CurrentDomain.ExecuteAssembly(exe, new string[0]));

			Assert.StartsWith("PresentationFramework,", stop.FileName);
		}

		// The checkbot's Main shows its splash before anything else: SplashScreen("splashscreen.png")
		// reads the picture from the exe's WPF resources by that name, so the exe carries it there.
		[Fact]
		public void CheckbotCarriesTheSplashItsMainShowsFirst()
		{
			Assembly exe = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ValroTra.exe"));
			using (var resources = new ResourceReader(exe.GetManifestResourceStream("ValroTra.g.resources")))
			{
				Assert.Contains("splashscreen.png", resources.Cast<DictionaryEntry>().Select(entry => (string)entry.Key));
			}
		}
	}
}
