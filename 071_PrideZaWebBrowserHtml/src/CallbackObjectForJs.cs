/*
 * Takes the current page's HTML from an off-screen Chromium browser, reshapes it into XHTML-like
 * markup and converts it to a Word document. GenerateHtml fetches the source asynchronously. Its
 * continuation cuts the source into pieces that end at '>', fixes the pieces in parallel
 * (self-closing meta, link and img tags and escaping spaced angle brackets), then joins them. With
 * an output path, SaveToDocCmd writes there without a dialog; otherwise SaveToDoc asks the user
 * where to save. The browser and output path are static, so the most recently constructed
 * instance's values apply to every instance.
 */
using CefSharp.OffScreen;
using PrideZa.AppErrorHandler;
using PrideZa.Diagnostics;
using PrideZa.DocGen.Interop;
using PrideZa.Reporting.Abstractions;
using PrideZa.WebBrowser.Properties;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace PrideZa.WebBrowser.Html
{
	public class CallbackObjectForJs
	{
		private readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("webbrowser.callbackobjectforjs", LoggerCreationOptions.Disabled);

		private static ChromiumWebBrowser browser = null;
		private static string outputPath = null;

		public CallbackObjectForJs(ChromiumWebBrowser WebBrowser, string cmdOutputPath = null)
		{
			ideaLogger.LogDebug("Initializing CallbackObjectForJs");
			outputPath = cmdOutputPath;
			browser = WebBrowser;
			ideaLogger.LogDebug("CallbackObjectForJs is initialized");
		}

		/// <summary>
		/// Always throws; it has no other effect.
		/// </summary>
		public void Error()
		{
			throw new Exception("This is an exception coming from C#");
		}

		/// <summary>
		/// Generate the html and save it to the docx file
		/// </summary>
		public void GenerateHtml()
		{
			ideaLogger.LogDebug("GenerateHtml start");

			var sourceTask = browser.GetSourceAsync();

			sourceTask.ContinueWith(taskHtml =>
			{
				ideaLogger.LogDebug("Html is generated");

				string htmlResult = taskHtml.Result;
				// Turns the commented-out form of the XML declaration back into a real
				// declaration.
				htmlResult = htmlResult.Replace("<!--?xml version=\"1.0\" encoding=\"utf-8\"?-->", "<?xml version=\"1.0\" encoding=\"utf-8\"?>");

				var htmlList = new List<string>();
				// Cuts the text into pieces of at least 10000 characters, each ending just after
				// the first '>' at or beyond index 10000; e.g. 25000 characters with a '>' at
				// index 10004 give a first piece of 10005 characters.
				while (htmlResult.Length > 10000)
				{
					int i = 10000;
					while (htmlResult[i] != '>')
					{
						i++;
					}
					i++;
					htmlList.Add(htmlResult.Substring(0, i));
					htmlResult = htmlResult.Remove(0, i);
				}
				htmlList.Add(htmlResult);

				// Each iteration writes only its own index, so the pieces can be fixed in parallel
				// while the join below keeps their original order.
				Parallel.For(0, htmlList.Count, index =>
				{
					htmlList[index] = FixEndTag(htmlList[index], new List<string>() { "<meta", "<link", "<img" });
					htmlList[index] = htmlList[index].Replace("<br>", "<br />");
					// Only '>' and '<' with a space on both sides are escaped, so tag delimiters
					// such as "<p>" stay unchanged.
					htmlList[index] = htmlList[index].Replace(" > ", " &gt; ");
					htmlList[index] = htmlList[index].Replace(" < ", " &lt; ");
					htmlList[index] = htmlList[index].Replace("&nbsp;", " ");
				});

				htmlResult = "";
				foreach (var htmlElem in htmlList)
				{
					htmlResult += htmlElem;
				}

				ideaLogger.LogDebug("Html is updated");

				// In command-line mode an existing file at the output path is deleted first and no
				// dialog is shown.
				if (outputPath != null)
				{
					if (File.Exists(outputPath))
					{
						File.Delete(outputPath);
					}
					SaveToDocCmd(htmlResult, outputPath);
				}
				else
				{
					SaveToDoc(htmlResult);
				}
			});
		}

		/// <summary>
		/// Saves the generated html code to a .docx file. Opens user window, where he can select
		/// the location of the output file
		/// </summary>
		/// <param name="htmlResult"></param>
		private void SaveToDoc(string htmlResult)
		{
			ideaLogger.LogDebug("SaveToDoc with user question, where to save docx");

			// Clears any override cursor through the WPF dispatcher before the dialog is shown.
			Application.Current.Dispatcher.Invoke(() =>
			{
				Mouse.OverrideCursor = null;
			});

			var dlg = new SaveFileDialog();
			dlg.Filter = $"Document Word(*.docx)|*.docx|All(*.*)|*";

			// The dialog reopens after a locked-file message. Cancelling ends without saving. A
			// conversion error shows a message and returns. After a successful conversion the loop
			// breaks.
			while (dlg.ShowDialog() == true)
			{
				if (File.Exists(dlg.FileName))
				{
					// This check retries and sleeps, so it can take a few hundred milliseconds.
					if (FileTool.IsFileLocked(new FileInfo(dlg.FileName)))
					{
						MessageBox.Show(Resources.FileUseAnotherProject);
						continue;
					}
				}

				IReportDocumentConverter reporter = new NativeReportDocumentConverter();

				try
				{
					var request = new ReportConversionRequest
					{
						SourceHtml = htmlResult,
						OriginalFileAddress = new Uri(browser.Address).LocalPath,
						OutputPath = dlg.FileName,
					};

					reporter.ConvertHtmlToWord(request);
				}
				catch (Exception ex)
				{
					ideaLogger.LogWarning("Word conversion failed", ex);
					MessageBox.Show(Resources.ExportFailed);
					return;
				}

				try
				{
					// Opens the saved document with its associated program; a Win32Exception shows
					// the MissingWord message, and the file stays saved.
					Process.Start(dlg.FileName);
				}
				catch (Win32Exception ex1)
				{
					MessageBox.Show(Resources.MissingWord);
					Console.WriteLine(ex1.ToString());
				}
				break;
			}
			return;
		}

		/// <summary>
		/// Generate an output file (.docx) from generated html code.
		/// </summary>
		/// <param name="htmlResult"></param>
		/// <param name="outputPath"></param>
		private void SaveToDocCmd(string htmlResult, string outputPath)
		{
			ideaLogger.LogDebug("SaveToDoc with given output path");

			Application.Current.Dispatcher.Invoke(() =>
			{
				Mouse.OverrideCursor = null;
			});

			IReportDocumentConverter reporter = new NativeReportDocumentConverter();

			try
			{
				var request = new ReportConversionRequest
				{
					SourceHtml = htmlResult,
					OriginalFileAddress = new Uri(browser.Address).LocalPath,
					OutputPath = outputPath,
				};

				reporter.ConvertHtmlToWord(request);

				ideaLogger.LogDebug("Word conversion finished");
			}
			catch (Exception ex)
			{
				// Only a failure closes the main window; success only logs.
				ideaLogger.LogWarning("Word conversion failed. Close main window", ex);
				// Proceed only ui thread call
				Application.Current.Dispatcher.BeginInvokeWithExceptionLogging("Closing", () =>
				  {
					  Application.Current.MainWindow.Close();
				  }, System.Windows.Threading.DispatcherPriority.Normal);
			}
		}

		/// <summary>
		/// Makes all tags a valid xml 
		/// </summary>
		/// <param name="html"></param>
		/// <param name="tag"></param>
		/// <returns></returns>
		public string FixEndTag(string html, string tag)
		{
			string result = "";
			// Copies text up to each occurrence of the tag, then keeps the element as is when '/>'
			// comes before the first '>', otherwise replaces that '>' with " />".
			int pos = html.IndexOf(tag);
			while (pos != -1)
			{
				result += html.Substring(0, pos);
				html = html.Remove(0, pos);
				int posEnd = html.IndexOf("/>");
				int posGr = html.IndexOf(">");
				// For "<img/>", posEnd is 4 and posGr is 5, so the element is already self-closed
				// and kept; posEnd > 0 ignores a '/>' at the very start.
				if (posEnd > 0 && posEnd < posGr)
				{
					result += html.Substring(0, posEnd + 2);
					html = html.Remove(0, posEnd + 2);
				}
				else
				{
					// Drops the '>' and appends " />", so "<img src=x>" becomes "<img src=x />".
					result += html.Substring(0, posGr);
					result += " />";
					html = html.Remove(0, posGr + 1);
				}
				pos = html.IndexOf(tag);
			}
			result += html;
			return result;
		}

		/// <summary>
		/// Makes all tags a valid xml 
		/// </summary>
		/// <param name="html"></param>
		/// <param name="tags"></param>
		/// <returns></returns>
		public string FixEndTag(string html, List<string> tags)
		{
			string result = "";
			// Picks the earliest position among all tags; a tag that is absent (-1) never replaces
			// a position already found.
			int pos = -1;
			foreach (var tag in tags)
			{
				int posItem = html.IndexOf(tag);
				if (pos == -1 || posItem >= 0 && posItem < pos)
				{
					pos = posItem;
				}
			}
			while (pos != -1)
			{
				result += html.Substring(0, pos);
				html = html.Remove(0, pos);
				int posEnd = html.IndexOf("/>");
				int posGr = html.IndexOf(">");
				if (posEnd > 0 && posEnd < posGr)
				{
					result += html.Substring(0, posEnd + 2);
					html = html.Remove(0, posEnd + 2);
				}
				else
				{
					result += html.Substring(0, posGr);
					result += " />";
					html = html.Remove(0, posGr + 1);
				}
				// After each fix, rescans every tag in the remaining text to find the next
				// earliest match.
				pos = -1;
				foreach (var tag in tags)
				{
					int posItem = html.IndexOf(tag);
					if (pos == -1 || posItem >= 0 && posItem < pos)
					{
						pos = posItem;
					}
				}
			}
			result += html;
			return result;
		}
	}
}
