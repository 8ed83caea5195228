using SyneLin.WsBase;
using Xunit;

namespace Tests
{
	public class CheckbotStartTests
	{
		// The checkbot's App reads its command line as the suite's start does: "-name:value", split at
		// the first colon only (a path keeps its drive), and a name alone has an empty value.
		[Fact]
		public void StartReadsTheProjectAndFlagsFromTheCommandLine()
		{
			ProgramArguments args = CommandLineArgs.TryParse(new[] { "-verbose", @"-project:C:\models\bridge.ideaCB" });

			Assert.True(args.TryGetValue(ProgramArguments.Project, out string project));
			Assert.Equal(@"C:\models\bridge.ideaCB", project);
			Assert.True(args.TryGetValue("-verbose", out string flag));
			Assert.Equal(string.Empty, flag);
		}
	}
}
