using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using ConDesignBrowserUI.ViewModel;
using PrideZa.Diagnostics;
using Xunit;

namespace Tests
{
	public class ConDesignBrowserLoggerTests
	{
		private static string ReadLog(string path)
		{
			using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			using (var reader = new StreamReader(stream))
			{
				return reader.ReadToEnd();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static IIdeaLogger BrowserDialogLogger()
		{
			return (IIdeaLogger)typeof(ConDesignBrowserDlgVM).GetField("ideaLogger", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		}

		// The browser dialog's view model, once its logger is made, marks in the log that the work
		// moved to the design proposer's UI.
		[Fact]
		public void BrowserDialogViewModelLoggerMarksTheContext()
		{
			string path = Path.Combine(Path.GetTempPath(), "condesign-log-" + Guid.NewGuid().ToString("N") + ".log");
			using (IdeaDiagnostics.Init(path))
			{
				Assert.Equal("condesignproposer.ui", ((IdeaLogger)BrowserDialogLogger()).Name);
			}

			Assert.Contains("Tag context = condesignproposer.ui", ReadLog(path));
			File.Delete(path);
		}

		// The manager dialog, its actions and its view model log under one name: the actions' logger
		// (091's ConDesignBrowserActions) is the one the dialog shares; the view model (whose WPF
		// types don't load here, so its logger is asked for as it asks) gets one of its own whose
		// lines carry a numbered name.
		[Fact]
		public void ManagerDialogShareOneLoggerAndItsViewModelHasItsOwn()
		{
			IIdeaLogger dialog = IdeaDiagnostics.GetLogger("con.browser.managerdlg", LoggerCreationOptions.Shared);
			var actions = (IIdeaLogger)typeof(ConDesignBrowserUI.ConDesignBrowserActions).GetField("ideaLogger", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			var viewModel = (IdeaLogger)IdeaDiagnostics.GetLogger("con.browser.managerdlg", LoggerCreationOptions.CreateDistinctLogger);

			Assert.Same(dialog, actions);
			Assert.Matches(@"^con\.browser\.managerdlg#\d+$", viewModel.Name);
		}
	
		// The web browser's callback object asks for a disabled logger: making it leaves nothing
		// in the program's log.
		[Fact]
		public void WebBrowserCallbackObjectLogsNothing()
		{
			string path = Path.Combine(Path.GetTempPath(), "callback-log-" + Guid.NewGuid().ToString("N") + ".log");
			using (IdeaDiagnostics.Init(path))
			{
				new PrideZa.WebBrowser.Html.CallbackObjectForJs(null, path + ".docx");
			}

			Assert.DoesNotContain("CallbackObjectForJs", ReadLog(path));
			File.Delete(path);
		}
	}
}
