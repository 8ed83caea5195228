using System;
using System.IO;
using PrideZa.Diagnostics;
using Xunit;

namespace Tests
{
	public class DiagnosticsTests
	{
		private static string ReadLog(string path)
		{
			using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			using (var reader = new StreamReader(stream))
			{
				return reader.ReadToEnd();
			}
		}

		// A program opens its log by name, logs through named loggers while it runs, and closes the
		// log when it disposes the diagnostics; what is logged later no longer goes to that file.
		[Fact]
		public void ProgramLogHoldsEachLineUntilTheDiagnosticsAreDisposed()
		{
			string name = "diagnostics-test-" + Guid.NewGuid().ToString("N") + ".log";
			IIdeaLogger logger = IdeaDiagnostics.GetLogger("rfemtoidea.main");
			string path;
			using (IIdeaDiagnostics diagnostics = IdeaDiagnostics.Init(name, false, "SENTRY_DSN_PLACEHOLDER", true, "Idea RFem to Idea", "rfemtoidea", false, null, null, null, null))
			{
				path = diagnostics.LogFilePath;
				logger.LogEventInformation(new ApplicationStartedEvent());
				logger.LogError("RfemToIdea failed", new InvalidOperationException("model not found"));
				logger.LogEventInformation(new ApplicationExitedEvent(3));
			}

			logger.LogInformation("after the end");

			Assert.Equal(Path.Combine(IdeaDiagnostics.DefaultLogFolder, name), path);
			string log = ReadLog(path);
			Assert.Contains("INFO rfemtoidea.main: Event application_started", log);
			Assert.Contains("ERROR rfemtoidea.main: RfemToIdea failed" + Environment.NewLine + "System.InvalidOperationException: model not found", log);
			Assert.Contains("Event application_exited exit_code=3", log);
			Assert.DoesNotContain("after the end", log);
			File.Delete(path);
		}

		// The values after a message fill its placeholders in order, and an exception among them is
		// written after the line rather than into it.
		[Fact]
		public void MessageValuesFillThePlaceholdersInOrder()
		{
			string path = Path.Combine(Path.GetTempPath(), "diagnostics-test-" + Guid.NewGuid().ToString("N") + ".log");
			using (IdeaDiagnostics.Init(path))
			{
				IdeaDiagnostics.GetLogger("http.auth.handler").LogDebug("HTTP response {ResponseStatusCode} ({ResponseStatus}) for request with id '{CorrelationId}'.", 401, "Unauthorized", new TimeoutException("late"), "c-1");
			}

			string log = ReadLog(path);
			Assert.Contains("DEBUG http.auth.handler: HTTP response 401 (Unauthorized) for request with id 'c-1'." + Environment.NewLine + "System.TimeoutException: late", log);
			File.Delete(path);
		}
	}
}
