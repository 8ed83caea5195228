/*
 * Hosts an embedded CefSharp browser in a WPF control and routes navigation, zoom, printing and
 * export through it. The constructor initializes Cef once per process, then wires mouse, key,
 * initialization and load-error events. The Url dependency property and the initialization event
 * both call Load, so a URL set before the browser is ready is loaded once it becomes ready. Print
 * preview and PDF export render the page to a PDF file through PrintToPdf callbacks, whose
 * completion handlers show a preview dialog or post-process and open the file. Word export uses a
 * second, off-screen browser that is created on the first call and reused after that.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Threading.Tasks;
using System.Timers;
using System.IO;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Eventing.Reader;
using System.Linq.Expressions;

using Microsoft.Win32;
using CefSharp;
using CefSharp.OffScreen;
using CefSharp.Event;

using PrideZa.AppErrorHandler;
using PrideZa.WebBrowser.Properties;
using PrideZa.Pdf.Abstractions;
using PrideZa.DocGen.Interop;
using PrideZa.Diagnostics;

#endregion

namespace PrideZa.WebBrowser.Html
{
	/// <summary>
	/// Interaction logic for HtmlControl.xaml
	/// </summary>
	public partial class HtmlControl : UserControl, IDisposable, IHtmlControl
	{
		#region Private Fields

		/// <summary>
		/// Changes go through OnUrlChanged, which loads the new address only when the browser is
		/// already initialized; until then WebBrowserHost_IsBrowserInitializedChanged loads it.
		/// </summary>
		public static readonly DependencyProperty UrlProperty = DependencyProperty.Register(
			"Url",
			typeof(Uri),
			typeof(HtmlControl),
			new PropertyMetadata(null, new PropertyChangedCallback(OnUrlChanged)));

		/// <summary>
		/// Registry key whose header, footer and background values SetHeaderFooter overwrites
		/// before printing and RestoreHeaderFooter writes back.
		/// </summary>
		private const string pageSetupRegistry = @"HKEY_CURRENT_USER\Software\Microsoft\Internet Explorer\PageSetup";

		private const string headerNameRegistry = "header";

		private const string footerNameRegistry = "footer";

		private const string printBackgroundNameRegistry = "Print_Background";

		/// <summary>
		/// Names this control's own temporary folder under local application data, which Dispose
		/// deletes with its contents.
		/// </summary>
		private readonly Guid myInstanceID = Guid.NewGuid();

		/// <summary>
		/// Registry values saved by SetHeaderFooter; null means nothing was saved or the value has
		/// already been restored.
		/// </summary>
		private object headerTemp;

		private object footerTemp;

		private object printBackgroundTemp;

		/// <summary>
		/// Zoom bounds are checked before each zoom step, so with the 0.5 increment the level can
		/// end one step past a bound; for example, 10 passes the check and becomes 10.5.
		/// </summary>
		private readonly int minZoomLevel;
		private readonly int maxZoomLevel = 10;

		private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("webbrowser.htmlcontrol");
		#endregion Private Fields

		#region Public Constructors
		public HtmlControl()
		{
			// Cef can be initialized only once per process, so only the first control configures
			// it and later controls reuse the running instance.
			if (!Cef.IsInitialized)
			{
				ideaLogger.LogDebug("Initializing Cef");
				// cache 
				var cef_cache_folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Path.Combine("SYNELIN", "cef_cache"));

				// This cache folder is under roaming application data and is shared by every
				// control, unlike the per-instance folder from GetTempDir.
				if (!Directory.Exists(cef_cache_folder))
				{
					Directory.CreateDirectory(cef_cache_folder);
				}

				CefSettings settings = new CefSettings();
				settings.CachePath = cef_cache_folder;
				settings.LogSeverity = LogSeverity.Disable;
				settings.Locale = System.Globalization.CultureInfo.CurrentUICulture.ToString();

				// Requests for localfile: URLs are answered by
				// CefSharpSchemeLocalFileHandlerFactory.
				settings.RegisterScheme(new CefCustomScheme
				{
					SchemeName = "localfile",
					SchemeHandlerFactory = new CefSharpSchemeLocalFileHandlerFactory()
				});

				settings.CefCommandLineArgs.Add("disable-application-cache", "1");
				settings.CefCommandLineArgs.Add("disable-gpu-shader-disk-cache", "1");

				settings.DisableGpuAcceleration();
				// Makes the Cef subprocesses exit when this process ends, even if Cef was never
				// shut down.
				CefSharpSettings.SubprocessExitIfParentProcessClosed = true;

				// All settings above must be made before this call; Cef reads them only here.
				Cef.Initialize(settings, performDependencyCheck: false);
				ideaLogger.LogDebug("Cef is initialized");
			}

			ideaLogger.LogDebug("Initializing HtmlControl");
			InitializeComponent();

			// webBrowserHost exists only after InitializeComponent, so the handlers are attached
			// after it.
			webBrowserHost.MenuHandler = new MenuHandler(this, System.Globalization.CultureInfo.CurrentUICulture);
			// Each zoom command moves the level by 0.5, which is the step the maxZoomLevel and
			// minZoomLevel checks are made against.
			webBrowserHost.ZoomLevelIncrement = 0.5;

			webBrowserHost.MouseWheel += OnMouseWheel;
			webBrowserHost.KeyDown += this.OnKeyDown;

			webBrowserHost.IsBrowserInitializedChanged += WebBrowserHost_IsBrowserInitializedChanged;
			webBrowserHost.LoadError += WebBrowserHost_LoadError;
		}

		/// <summary>
		/// Load failures are only logged; the user sees nothing and the load is not retried.
		/// </summary>
		private void WebBrowserHost_LoadError(object sender, LoadErrorEventArgs e)
		{
			ideaLogger.LogError("HtmlControl load error " + e.ErrorText, e);
		}

		private void WebBrowserHost_IsBrowserInitializedChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if (webBrowserHost.IsBrowserInitialized)
			{
				ideaLogger.LogDebug("HtmlControl is initialized");
			}

				// Loads a Url that was set before the browser was ready, because OnUrlChanged does
				// nothing until then.
				if (webBrowserHost.IsBrowserInitialized && Url != null)
			{
				webBrowserHost.Load(Url.ToString());
			}
		}

		/// <summary>
		/// Reset - Ctrl + NumberPad0
		/// Zoom In - Ctrl + Add OR Ctrl + (MouseWheel Up)
		/// Zoom Out - Ctrl + Subtract OR Ctrl + (MouseWheel Down)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnKeyDown(object sender, KeyEventArgs e)
		{
			// Modifiers must be exactly Control, so Ctrl+Shift combinations don't match. Each
			// shortcut is tested on its own, so one key press can trigger more than one action.
			if (Keyboard.Modifiers == ModifierKeys.Control && Keyboard.IsKeyDown(Key.NumPad0))
			{
				webBrowserHost.ZoomResetCommand.Execute(null);
			}
			if (Keyboard.Modifiers == ModifierKeys.Control && Keyboard.IsKeyDown(Key.Add))
			{
				if (webBrowserHost.ZoomLevel <= maxZoomLevel)
				{
					webBrowserHost.ZoomInCommand.Execute(null);
				}
			}
			if (Keyboard.Modifiers == ModifierKeys.Control && Keyboard.IsKeyDown(Key.Subtract))
			{
				if (webBrowserHost.ZoomLevel >= minZoomLevel)
				{
					webBrowserHost.ZoomOutCommand.Execute(null);
				}
			}

			// Opens the browser's print dialog after the page-setup registry values have been
			// replaced.
			if (Keyboard.Modifiers == ModifierKeys.Control && Keyboard.IsKeyDown(Key.P))
			{
				ShowPrintDialog();
			}
		}

		/// <summary>
		/// Zoom In - Ctrl + (MouseWheel Up)
		/// Zoom Out - Ctrl + (MouseWheel Down)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnMouseWheel(object sender, MouseWheelEventArgs e)
		{
			// Either Ctrl key enables wheel zoom. The sign of Delta gives the direction, and a
			// zero delta does nothing.
			if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
			{
				if (e.Delta > 0 && webBrowserHost.ZoomLevel <= maxZoomLevel)
				{
					webBrowserHost.ZoomInCommand.Execute(null);
				}
				else if (e.Delta < 0 && webBrowserHost.ZoomLevel >= minZoomLevel)
				{
					webBrowserHost.ZoomOutCommand.Execute(null);
				}
			}
			// The event is marked handled even without Ctrl, so routed handlers higher up that
			// don't ask for handled events won't see it.
			e.Handled = true;
		}
		#endregion Public Constructors

		#region Public Events

		public static bool AllVisible
		{
			set
			{
			}
		}

		public string ReportUrl
		{
			get; set;
		}

		public string ReportWithHeaderUrl
		{
			get; set;
		}

		/// <summary>
		/// Wrapper over UrlProperty; setting it triggers OnUrlChanged.
		/// </summary>
		public Uri Url
		{
			get { return (Uri)GetValue(UrlProperty); }
			set { SetValue(UrlProperty, value); }
		}

		/// <summary>
		/// When set, the Word export's off-screen browser opens this address instead of Url.
		/// </summary>
		public Uri UrlForExport { get; set; }

		#endregion Public Events

		#region Public Methods

		public void Navigate(string source)
		{
			// If a CombinedReportHeader.html sits beside source, it is shown. For example, with
			// C:\r\CombinedReport.html as source and C:\r\CombinedReportHeader.html present, the
			// header file is displayed while ReportUrl keeps the plain file.
			var headerIsPresent = Path.Combine(Path.GetDirectoryName(source), "CombinedReportHeader.html");

			if (File.Exists(headerIsPresent))
			{
				ReportWithHeaderUrl = headerIsPresent;
				ReportUrl = source;
			}
			else
			{
				ReportWithHeaderUrl = source;
				ReportUrl = source;
			}
			// The Uri constructor throws for a relative path, so source must be absolute.
			Url = new System.Uri(ReportWithHeaderUrl);

		}
		public void NavigateToString(string source)
		{

			// The file is written and loaded at once when the browser is already initialized;
			// otherwise it is done once, when initialization changes to true.
			if (webBrowserHost.IsBrowserInitialized)
			{
				// The path comes from GetFileName, so it is in the temp folder only while no file
				// page is loaded.
				var initializedPath = GetFileName(Guid.NewGuid().ToString() + ".html");
				File.WriteAllText(initializedPath, source);
				webBrowserHost.Load(initializedPath);
				return;
			}
			// The handler is held in a variable so the lambda can unsubscribe itself and run once.
			// Each call made before initialization adds its own handler, and all of them load in
			// turn.
			DependencyPropertyChangedEventHandler handler = null;
			handler = (_, __) =>
			{

				if (webBrowserHost.IsBrowserInitialized)
				{
					this.webBrowserHost.IsBrowserInitializedChanged -= handler;
					var path = GetFileName(Guid.NewGuid().ToString() + ".html");
					File.WriteAllText(path, source);
					webBrowserHost.Load(path);
				}
			};
			this.webBrowserHost.IsBrowserInitializedChanged += handler;
		}

		public void LoadHtml(string source)
        {
			webBrowserHost.LoadHtml(source, true);
		}

		public object EvaluateScript(string script, TimeSpan timeout)
		{
			// Stays null when the browser is not ready, is disposed, or the evaluation task
			// faults.
			object result = null;

			if (webBrowserHost.IsBrowserInitialized && !webBrowserHost.IsDisposed)
			{
                // Blocks the caller until the script finishes or the timeout passes. The
                // continuation runs on the default scheduler, so it doesn't need the caller's
                // thread.
                webBrowserHost.EvaluateScriptAsync(script, timeout)
					.ContinueWith(t =>
					{
						if (!t.IsFaulted)
						{
							var response = t.Result;
							// A successful null result becomes the string "null" so callers can
							// tell it apart from the not-run case; a failed evaluation yields its
							// error message instead.
							result = response.Success ? (response.Result ?? "null") : response.Message;
						}
					}, TaskScheduler.Default).Wait();
			}
			return result;
		}

		public void EvaluateScriptAsync(string script, Action<bool, string> action)
		{
			// action is never called if the task faults; on success its string may be null when
			// the script returned nothing.
			webBrowserHost.GetMainFrame()
				.EvaluateScriptAsync(script)
				.ContinueWith(t =>
				{
					if (!t.IsFaulted)
					{
						var response = t.Result;
						bool success = response.Success;
						string result = response.Result?.ToString();
						action(success, result);
					}
				});
		}

		public void ShowSaveAsDialog(string subApp)
		{
		}

		public void SaveAsWord()
		{
			this.SaveAsWordTo(null);
		}

		/// <summary>
		/// cmdPath is kept in exportPath and handed to CallbackObjectForJs when the page binds
		/// callbackObj; SaveAsWord passes null.
		/// </summary>
		public void SaveAsWordTo(string cmdPath)
		{
			ideaLogger.LogDebug($"SaveAsWordTo: start");

			if (webBrowserHost.IsDisposed)
			{
				ideaLogger.LogDebug($"webBrowserHost IsDisposed, bye");
				return;
			}


			// Shows a wait cursor through the dispatcher; nothing in this method resets it.
			Application.Current.Dispatcher.Invoke(() =>
			{
				return Mouse.OverrideCursor = Cursors.Wait;
			});

			this.exportPath = cmdPath;

			// The first call builds the off-screen browser with automaticallyCreateBrowser false,
			// so the binding and load handlers are attached before CreateBrowser starts loading.
			if (this.browser == null)
			{
				ideaLogger.LogDebug($"ChromiumWebBrowser is null, creating new...");
				Uri urlToExport = UrlForExport ?? Url;
				this.browser = new ChromiumWebBrowser(urlToExport.ToString(), automaticallyCreateBrowser: false);
				// When page script asks for callbackObj, it gets a CallbackObjectForJs bound
				// asynchronously, with a camel-case name converter so C# member names appear to
				// the page in lower camel case.
				this.browser.JavascriptObjectRepository.ResolveObject += (object sender, JavascriptBindingEventArgs e) =>
				{
					var repo = e.ObjectRepository;
					if (e.ObjectName == "callbackObj")
					{
						var bindingOptions = new BindingOptions();
						bindingOptions = BindingOptions.DefaultBinder;

						repo.NameConverter = null;
						repo.NameConverter = new CefSharp.JavascriptBinding.CamelCaseJavascriptNameConverter();
						repo.Register("callbackObj", new CallbackObjectForJs(this.browser, this.exportPath), isAsync: true, options: bindingOptions);
					}
				};
				// After each main-frame load, the page's own formulaToImg function is called;
				// loads in other frames are skipped.
				this.browser.FrameLoadEnd += (object sender, FrameLoadEndEventArgs args) =>
				{
					if (args.Frame.IsMain)
					{
						// automatically convert all formulas to pictures
						args.Frame.ExecuteJavaScriptAsync("formulaToImg(false);");
					}
				};
				this.browser.CreateBrowser();
			}
			else
			{
				ideaLogger.LogDebug($"ChromiumWebBrowser.Load start");
				// Unregistering lets the next ResolveObject register a fresh CallbackObjectForJs
				// that carries the current exportPath.
				this.browser.JavascriptObjectRepository.UnRegister("callbackObj");
				this.browser.Load(webBrowserHost.Address.Replace("CombinedReportHeader.html", "CombinedReport.html"));
				ideaLogger.LogDebug($"ChromiumWebBrowser.Load end");
			}			

			ideaLogger.LogDebug($"SaveAsWordTo: end");
		}

		public void SaveAsPfd()
		{
			if (webBrowserHost.IsDisposed)  return;
			SaveFileDialog saveFileDialog = new SaveFileDialog() { Filter = "Document PDF(*.pdf)|*.pdf|All(*.*)|*" };
			// The dialog reopens while the chosen file exists and is locked; Cancel ends the loop
			// and nothing is exported.
			while (saveFileDialog.ShowDialog() == true)
			{
				if (File.Exists(saveFileDialog.FileName) && FileTool.IsFileLocked(new FileInfo(saveFileDialog.FileName)))
				{
					MessageBox.Show(Properties.Resources.FileBussy);
				}
				else
				{
					var settings = GetPdfPrintSettings();
					var callback = new PrintToPdfCallback(saveFileDialog.FileName);
					callback.PrintToPdfFinished += Callback_PrintToPdfFinished;
					// PrintToPdf finishes asynchronously, and Callback_PrintToPdfFinished handles
					// the written file.
					webBrowserHost.GetBrowser().GetHost().PrintToPdf(saveFileDialog.FileName, settings, callback);
					break;
				}
			}
		}

		public void ShowPrintPreviewDialog()
		{
			ShowPrintPreviewDialog(false);
		}

		/// <summary>
		/// fromChangeAction is true only when called from ShowPrintPreviewDialogAfterInicialize, so
		/// a browser that is still not ready at that point is logged and not retried.
		/// </summary>
		void ShowPrintPreviewDialog(bool fromChangeAction = false)
		{
			if (webBrowserHost.IsDisposed)
			{
				return;
			}

			if (!webBrowserHost.IsBrowserInitialized)
			{
				if(fromChangeAction)
                {
					ideaLogger.LogError("Cefsharp show print preview dialog before inicialization - even in changed action");
					return;
				}

				ideaLogger.LogDebug("Cefsharp show print preview dialog before inicialization - created initialized changed action");
				// The handler is attached at most once and removes itself when it runs.
				webBrowserHost.IsBrowserInitializedChanged -= ShowPrintPreviewDialogAfterInicialize;
				webBrowserHost.IsBrowserInitializedChanged += ShowPrintPreviewDialogAfterInicialize;
				return;
			}

			SetHeaderFooter();
			// preview.pdf is used only when no file page is loaded; for a loaded report, the PDF
			// sits next to the HTML with the same name.
			var filePath = GetFileName("preview.pdf");

			// An existing PDF is shown as it is. GetFileName deletes only temp-folder files, so
			// for a loaded report later previews reuse the first rendering.
			if (File.Exists(filePath))
			{
				var printingDialog = new PrintPreview(filePath)
				{
					Owner = Application.Current.MainWindow,
				};
				printingDialog.ShowDialog();
				return;
			}

			var callback = new PrintPreviewCallback(filePath);
			callback.PrintFinished += Callback_PrintFinished;
			var settings = GetPdfPrintSettings();
			// The null-conditional calls skip printing when there is no browser or host; the
			// preview opens later in Callback_PrintFinished.
			webBrowserHost?.GetBrowser()?.GetHost()?.PrintToPdf(filePath, settings, callback);
		}

		private void ShowPrintPreviewDialogAfterInicialize(object sender, DependencyPropertyChangedEventArgs e)
		{
			// Unsubscribes first, so later initialization changes don't open the preview again.
			webBrowserHost.IsBrowserInitializedChanged -= ShowPrintPreviewDialogAfterInicialize;
			ideaLogger.LogDebug("Cefsharp show print preview dialog before inicialization - browser initialized changed");
			ShowPrintPreviewDialog(true);
		}

		/// <summary>
		/// These margins are shared by the print preview and the PDF export, and backgrounds are
		/// always printed.
		/// </summary>
		private static PdfPrintSettings GetPdfPrintSettings()
		{
			return new PdfPrintSettings()
			{
				MarginType = CefPdfPrintMarginType.Default,
				MarginBottom = 25,
				MarginTop = 30,
				MarginLeft = 20,
				MarginRight = 10,
				BackgroundsEnabled = true
			};
		}

		private void SetHeaderFooter()
		{
			// Registry.GetValue returns null for a missing value, and RestoreHeaderFooter then
			// leaves that value as overwritten.
			headerTemp = Registry.GetValue(pageSetupRegistry, headerNameRegistry, null);
			footerTemp = Registry.GetValue(pageSetupRegistry, footerNameRegistry, null);
			printBackgroundTemp = Registry.GetValue(pageSetupRegistry, printBackgroundNameRegistry, null);

			Registry.SetValue(pageSetupRegistry, headerNameRegistry, string.Empty, RegistryValueKind.String);

			Registry.SetValue(pageSetupRegistry, footerNameRegistry, "&b&d &T&b&p/&P", RegistryValueKind.String);

			Registry.SetValue(pageSetupRegistry, printBackgroundNameRegistry, "true", RegistryValueKind.String);
		}

		/// <summary>
		/// Each saved value is written back as a string and then cleared, so a second call does
		/// nothing.
		/// </summary>
		public void RestoreHeaderFooter()
		{
			if (headerTemp != null)
			{
				Registry.SetValue(pageSetupRegistry, headerNameRegistry, headerTemp.ToString(), RegistryValueKind.String);
				headerTemp = null;
			}
			if (footerTemp != null)
			{
				Registry.SetValue(pageSetupRegistry, footerNameRegistry, footerTemp.ToString(), RegistryValueKind.String);
				footerTemp = null;
			}
			if (printBackgroundTemp != null)
			{
				Registry.SetValue(pageSetupRegistry, printBackgroundNameRegistry, printBackgroundTemp.ToString(), RegistryValueKind.String);
				printBackgroundTemp = null;
			}
		}

		public void ShowPrintDialog()
		{
			SetHeaderFooter();
			// The registry values stay overwritten after printing until RestoreHeaderFooter is
			// called.
			webBrowserHost.Print();
		}

		private string GetTempDir()
		{
			// The folder is unique to this control because myInstanceID is a new GUID per
			// instance.
			var dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SYNELIN", this.myInstanceID.ToString());
			return dir;
		}

		private string GetFileName(string tempFileName = "print.pdf")
		{
			var filePath = webBrowserHost.Address == null ? "/" : new Uri(webBrowserHost.Address)?.LocalPath;
			if(filePath == "/" || filePath.StartsWith("text/html;base64"))
			{
				filePath = Path.Combine(this.GetTempDir(), tempFileName);
				var directory = Path.GetDirectoryName(filePath);
				if (!Directory.Exists(directory))
				{
					Directory.CreateDirectory(directory);
				}
				if (File.Exists(filePath))
				{
					File.Delete(filePath);
				}
			}
			else
			{
				filePath = Path.ChangeExtension(filePath, "pdf");
			}
			return filePath;
		}

		/// <summary>
		/// A null new value is ignored, and a file URI pointing to a missing file is logged and not
		/// loaded.
		/// </summary>
		private static void OnUrlChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var c = d as HtmlControl;
			if(c.webBrowserHost?.IsBrowserInitialized ?? false)
			{
				var uri = e.NewValue as Uri;
				if (uri != null)
				{
					if(uri.IsFile && !File.Exists(uri.LocalPath))
					{
						ideaLogger.LogError(string.Format("File not exist {0}", uri.ToString()));
						return;
					}
					ideaLogger.LogInformation(string.Format("Cef url change {0}", uri.ToString()));
					c.webBrowserHost.Load(uri.ToString());
				}
			}
		}
		#endregion Public Methods

		#region Dispose
		private bool disposed;

		public void Dispose()
		{
			Dispose(disposing: true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Disposes the export browser and the host, then deletes the temp folder. Any exception is
		/// swallowed, so the steps after it are skipped, yet disposed still becomes true.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (!disposed)
			{
				if (disposing)
				{
					try
					{
						this.browser?.Dispose();
						this.webBrowserHost.Dispose();
						if (Directory.Exists(GetTempDir()))
						{
							Directory.Delete(GetTempDir(), true);
						}
					}
					catch (Exception)
					{
						//ignore
					};
				}

				disposed = true;
			}
		}
		#endregion Dispose

		private void Callback_PrintFinished(object sender, EventArgs e)
		{
			// PrintPreview is a WPF dialog, so it is opened through the application dispatcher,
			// with exceptions logged under "PrintFinished".
			BeginInvokeExceptionHandler.BeginInvokeWithExceptionLogging(Application.Current.Dispatcher, "PrintFinished",
			() =>
			{
				if (sender is PrintPreviewCallback)
				{
					var filePath = (sender as PrintPreviewCallback).FilePath;
					if (File.Exists(filePath) || filePath.StartsWith("text/html;base64"))
					{
						var printingDialog = new PrintPreview(filePath)
						{
							Owner = Application.Current.MainWindow,
						};
						printingDialog.ShowDialog();
					}
				}
                else
                {
					ideaLogger.LogError("Cef Callback_PrintFinished sender is not PrintPreviewCallback");
				}
			});
		}

		private ChromiumWebBrowser browser = null;
		private string exportPath;
		/// <summary>
		/// A locked file shows a message and stops. Otherwise, page numbers are added and the file
		/// opens with its associated program; a Win32Exception from Process.Start shows the
		/// no-PDF-reader message.
		/// </summary>
		private void Callback_PrintToPdfFinished(object sender, EventArgs e)
		{
			var filePath = (sender as PrintToPdfCallback)?.FilePath;
			try
			{
				if (File.Exists(filePath))
				{
					if (FileTool.IsFileLocked(new FileInfo(filePath)))
					{
						MessageBox.Show(Properties.Resources.FileUseAnotherProject);
						return;
					}

					AddNuberOfPageToPDF(filePath);
					Process.Start(filePath);
				}
				else
				{
					MessageBox.Show(Properties.Resources.ExportPDFFailed);
				}
			}
			catch (System.ComponentModel.Win32Exception win32Ex)
            {
				MessageBox.Show(Properties.Resources.PDFReaderNotInstalled);
				Console.WriteLine(win32Ex.ToString());
			}
			
		}

		static void AddNuberOfPageToPDF(string filePath)
		{
			// Processes the file in place: clears the title, adds page numbers and applies the
			// options from GetEncryptionOptions.
			IPdfPostProcessor postProcessor = new NativePdfPostProcessor();
			PdfEncryptionOptions encryption = GetEncryptionOptions();
			postProcessor.Process(filePath, new PdfPostProcessOptions()
			{
				ClearTitle = true,
				AddPageNumbers = true,
				Encryption = encryption,
			});
		}

		static PdfEncryptionOptions GetEncryptionOptions()
		{
			((IDictionary<int, object>)CI.Common.DE.Instance.Data).TryGetValue(874, out var allowModify);
			((IDictionary<int, object>)CI.Common.DE.Instance.Data).TryGetValue(875, out var allowExport);

			// A missing entry counts as false; any other value goes through Convert.ToBoolean,
			// which throws for text it can't parse.
			bool notAllowExport = allowExport == null || !Convert.ToBoolean(allowExport);
			bool notAllowModify = allowModify == null || !Convert.ToBoolean(allowModify);

			if (notAllowExport && notAllowModify)
			{
				return null;
			}

			return new PdfEncryptionOptions()
			{
				AllowExtractContent = false,
				AllowAccessibilityExtractContent = false,
				AllowModifyAnnotations = false,
				AllowModifyDocument = false,
				AllowFormsFill = false,
				AllowFullQualityPrint = false,
			};
		}

		string LicenceName
		{
			get
			{
				var licenceName = string.Empty;
				((IDictionary<int, object>)CI.Common.DE.Instance.Data).TryGetValue(871, out var licenceValue);
				if (licenceValue != null)
				{
					licenceName = licenceValue.ToString();
				}
				return licenceName;
			}
		}

		private void OnWebBrowserFrameLoadEnd(object sender, FrameLoadEndEventArgs e)
        {
        }
    }
}
