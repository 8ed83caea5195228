using System;
using System.IO;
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
	}
}
