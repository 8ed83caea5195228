/*
 * Turns application failures into a logged entry and a modal error dialog, keyed by an integer
 * taken from the error text. HandleApplicationStartupException derives that integer from the
 * exception message and looks it up in the lazily built messageConfigurations table. It then logs
 * at the configured severity, shows an OK or Yes/No dialog, and records the integer in
 * startupErrorCode. HandleApplicationExitError looks the exit code up in the same table, but it
 * skips the recorded code so the user does not see one error twice. A Yes answer on the Yes/No
 * dialog starts a file located next to the executing assembly.
 */
namespace PrideZa.AppErrorHandler
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Resources;
    using System.Text;
    using System.Windows;
    using global::PrideZa.Diagnostics;
    using global::SyneLin;
    using global::SyneLin.WsBase;
    using global::SyneLin.LTools;

    public static class ErrorMessageHelper
    {
        /// <summary>
        /// The severity at which a configured message is logged. None matches no case in either
        /// switch below, so such a message is shown without a log entry.
        /// </summary>
        private enum LogSeverity
        {
            Critical,
            Error,
            Warning,
            Information,
            Debug,
            Trace,
            None,
        }

        /// <summary>
        /// One table entry: the log severity, the encoded resource id of the error text, and an
        /// optional resource id for a follow-up question. A null or empty question id means the
        /// dialog offers only OK.
        /// </summary>
        private class MessageConfiguration
        {
            public LogSeverity LogSeverity { get; }
            public string ErrorMessageResourceId { get; }
            public string YesNoDialogQuestionResourceId { get; }

            public MessageConfiguration(LogSeverity logSeverity, string errorMessageResourceId, string yesNoDialogQuestionResourceId = null)
            {
                LogSeverity = logSeverity;
                ErrorMessageResourceId = errorMessageResourceId;
                YesNoDialogQuestionResourceId = yesNoDialogQuestionResourceId ?? null;
            }

            /// <summary>
            /// Decodes ErrorMessageResourceId with the fixed arguments shown. The result is the
            /// resource name used both for the translation lookup and for log and screen-view
            /// names.
            /// </summary>
            public string GetDecryptedResourceId()
            {
                StringEncoder enc = new StringEncoder();
                return enc.Decrypt(ErrorMessageResourceId, 25, '\0');
            }

            /// <summary>
            /// Looks the decoded id up in the translation resources; ResourceManager.GetString
            /// yields null when no resource has that name.
            /// </summary>
            public string GetLocalizedErrorMessage()
            {
                var enc = new StringEncoder();
                return PrideZa.Translation.Resources.ResourceManager.GetString(GetDecryptedResourceId());
            }
        }

        public static readonly int UnhandledExceptionExitCode = 1;
        public static readonly int ApplicationRunCanceledExitCode = -1;

        /// <summary>
        /// Null until the first FindMessageConfiguration call builds it; it is reused afterwards.
        /// </summary>
        private static Dictionary<int, MessageConfiguration> messageConfigurations = null;

        /// <summary>
        /// The exit code already shown to the user during startup, compared by
        /// HandleApplicationExitError to avoid a second dialog; 0 means none was recorded.
        /// </summary>
        private static int startupErrorCode = 0;

        /// <summary>
        /// "failed to reserve +[product 1] + ", " + [product 2]".
        /// </summary>
        private static readonly string failedToReserve = $"{"Failed to reserve. Products not available: "}";

        /// <summary>
        /// Returns the exit code the caller should use: 0 for a canceled sign-in, otherwise the
        /// integer derived from the message text. Before returning, it blocks until the user closes
        /// a modal message box.
        /// </summary>
        public static int HandleApplicationStartupException(Exception originalException, IIdeaLogger ideaLogger)
        {
            // The result of GetNonAggregatedException drives the message text, the type test and
            // the inner-exception lookups, while the log calls below still pass originalException.
            Exception e = originalException.GetNonAggregatedException();
            string message = e.Message;
            ideaLogger.LogDebug($"Handling message '{message}'.");
            // A canceled sign-in is not treated as an error. It is logged as an event and 0 is
            // returned, with no dialog and no stored exit code.
            if (e is PrideZa.License.Auth.SignInCanceledException)
            {
                ideaLogger.LogEventInformation(new LicenseUserCanceledSignedInEvent());

                return 0;
            }

            string aditionalParameter = string.Empty;
            // Messages carrying the reserve-failure prefix share one table entry, and the product
            // list after the prefix is appended to the localized text. For example, "Failed to
            // reserve. Products not available: A, B" leaves message equal to the prefix and
            // aditionalParameter equal to " A, B".
            if (message.Contains(failedToReserve))
            {
                aditionalParameter = " " + message.Substring(failedToReserve.Length);
                message = failedToReserve;
            }

            // The same value is the table key here and the process exit code returned below, which
            // is how HandleApplicationExitError recognises it later.
            int exitCode = CI.Common.OSHelper.GetHashCodeOfString(message);
            ResourceManager uiResourceManager = GALVENO.UI.Common.Properties.Resources.ResourceManager;
            // The dialog title and the outer format text come from the UI resources; the error
            // texts themselves come from the translation resources.
            string messageBoxTitle = uiResourceManager.GetString("Error");

            // These are the defaults kept when no table entry exists: Critical severity and no
            // Yes/No question.
            var severity = LogSeverity.Critical;
            string errorMessage;
            string resourceId;
            string yesNoDialogQuestionResourceId = null;

            var mc = FindMessageConfiguration(exitCode);
            if (mc != null)
            {
                severity = mc.LogSeverity;
                resourceId = mc.GetDecryptedResourceId();
                ideaLogger.LogDebug($"Found message resource id '{resourceId}'.");
                errorMessage = mc.GetLocalizedErrorMessage() + aditionalParameter;
                yesNoDialogQuestionResourceId = mc.YesNoDialogQuestionResourceId;

                // Only for this code, details from the inner exception's Data are appended, each
                // on its own line after a localized label. Missing or empty entries are skipped.
                if (exitCode == -180252265)
                {
                    var innerEx = e.InnerException;
                    if (innerEx != null)
                    {
                        var deviceErrorMessage = innerEx.Data.Contains("HttpResponseContentDeviceErrorMessage")
                            ? innerEx.Data["HttpResponseContentDeviceErrorMessage"].ToString()
                            : null;

                        var failedFeatures = innerEx.Data.Contains("HttpResponseContentFailedFeatures")
                            ? innerEx.Data["HttpResponseContentFailedFeatures"].ToString()
                            : null;

                        if (!string.IsNullOrEmpty(deviceErrorMessage))
                        {
                            errorMessage = $"{errorMessage}{Environment.NewLine}" +
                                           $"{PrideZa.Translation.Resources.NumberAllowedActivationsExceededDeviceError}: {deviceErrorMessage}";
                        }

                        if (!string.IsNullOrEmpty(failedFeatures))
                        {
                            errorMessage = $"{errorMessage}{Environment.NewLine}" +
                                           $"{PrideZa.Translation.Resources.NumberAllowedActivationsExceededFailedProducts}: {failedFeatures}";
                        }

                    }
                }
            }
            else
            {
                // With no table entry, the raw exception message is shown, and UnknownErrId names
                // the error in the log text and in the screen-view name.
                ideaLogger.LogDebug("Message configuration not found.");
                errorMessage = e.Message;
                resourceId = "UnknownErrId";
            }

            // The log text carries only the resource id; the message itself reaches the log
            // through the exception passed along.
            var logMessage = $"Application startup failed ({resourceId})";
            switch (severity)
            {
                case LogSeverity.Critical: ideaLogger.LogCritical(logMessage, originalException); break;
                case LogSeverity.Error: ideaLogger.LogError(logMessage, originalException); break;
                case LogSeverity.Warning: ideaLogger.LogWarning(logMessage, originalException); break;
                case LogSeverity.Information: ideaLogger.LogInformation(logMessage, originalException); break;
                case LogSeverity.Debug: ideaLogger.LogDebug(logMessage, originalException); break;
                case LogSeverity.Trace: ideaLogger.LogTrace(logMessage, originalException); break;
            }

            // The resolved text becomes argument {0} of the UI resource
            // ApplicationFailedToStartWithError.
            errorMessage = String.Format(uiResourceManager.GetString("ApplicationFailedToStartWithError"), errorMessage);

            // Startup passes true, so the dialog is shown while an InvisibleWpfWindowHelper window
            // is open; the exit path passes false.
            if (!string.IsNullOrEmpty(yesNoDialogQuestionResourceId)) 
            {
                ShowAndHandleLicenseRunQuery(errorMessage, messageBoxTitle, resourceId, yesNoDialogQuestionResourceId, true, ideaLogger);
            }
            else
            {
                ShowOkMessageBox(errorMessage, messageBoxTitle, resourceId, true, ideaLogger);
            }

            // Storing the code lets HandleApplicationExitError ignore it when the application
            // later exits with this same value.
            ideaLogger.LogInformation($"Going to exit the application with exit code {exitCode}.");
            ErrorMessageHelper.SetStartupExitCode(exitCode);

            return exitCode;
        }

        /// <summary>
        /// Overwrites any earlier value, so only the latest handled code is remembered.
        /// </summary>
        public static void SetStartupExitCode(int startupErrorCode)
        {
            ErrorMessageHelper.startupErrorCode = startupErrorCode;
        }

        /// <summary>
        /// Does nothing for exit code 0. It returns early for startupErrorCode or for
        /// Constants.AutomationAppNeedsRestartDueToFirstRunDialogExitCode. Any other code gets a
        /// dialog, taken from its table entry or, failing that, from the generic
        /// UnsupportedErrorCode text.
        /// </summary>
        public static void HandleApplicationExitError(ExitEventArgs e, IIdeaLogger ideaLogger)
        {
            if (e.ApplicationExitCode != 0)
            {
                ideaLogger.LogTrace($"Handling exit code {e.ApplicationExitCode}.");
                if (e.ApplicationExitCode == startupErrorCode)
                {
                    ideaLogger.LogTrace($"Exit code {e.ApplicationExitCode} has already been handled during the aplication startup. Ignoring now.");
                    return;
                }

                if (e.ApplicationExitCode == Constants.AutomationAppNeedsRestartDueToFirstRunDialogExitCode)
                {
                    ideaLogger.LogTrace($"Exit code {e.ApplicationExitCode} is ignored in OnExit.");
                    return;
                }
                
                ResourceManager uiResourcesManager = GALVENO.UI.Common.Properties.Resources.ResourceManager;

                string messageBoxTitle = uiResourcesManager.GetString("Error");

                MessageConfiguration mc = FindMessageConfiguration(e.ApplicationExitCode);
                if (mc != null)
                {
                    string resourceId = mc.GetDecryptedResourceId();
                    // Unlike the startup path, this path logs the localized text itself with no
                    // exception, and shows it without the "failed to start" wrapper or any
                    // appended product list.
                    string productErrorMessage = mc.GetLocalizedErrorMessage();

                    string logMessage = $"Application run failed with error: '{productErrorMessage}', id = {resourceId}, hash = {e.ApplicationExitCode}.";
                    switch (mc.LogSeverity)
                    {
                        case LogSeverity.Critical: ideaLogger.LogCritical(logMessage); break;
                        case LogSeverity.Error: ideaLogger.LogError(logMessage); break;
                        case LogSeverity.Warning: ideaLogger.LogWarning(logMessage); break;
                        case LogSeverity.Information: ideaLogger.LogInformation(logMessage); break;
                        case LogSeverity.Debug: ideaLogger.LogDebug(logMessage); break;
                        case LogSeverity.Trace: ideaLogger.LogTrace(logMessage); break;
                    }

                    if (!string.IsNullOrEmpty(mc.YesNoDialogQuestionResourceId))
                    {
                        ShowAndHandleLicenseRunQuery(productErrorMessage, messageBoxTitle, resourceId, mc.YesNoDialogQuestionResourceId, false, ideaLogger);
                    }
                    else
                    {
                        ShowOkMessageBox(productErrorMessage, messageBoxTitle, resourceId, false, ideaLogger);
                    }                    
                }
                else
                {
                    // The unknown code fills the placeholder of the UnsupportedErrorCode resource.
                    // The screen view uses the fixed name Error_UnknownErrId, the same as the
                    // startup fallback.
                    var errorMessage = string.Format(uiResourcesManager.GetString("UnsupportedErrorCode"), e.ApplicationExitCode);

                    var logMessage = $"Application run failed with unsupported exit code {e.ApplicationExitCode}.";
                    ideaLogger.LogCritical(logMessage);
                    ideaLogger.LogDebug($"Showing OK error dialog to the user with text '{errorMessage}'.");
                    ideaLogger.LogScreenViewInformation("Error_UnknownErrId");
                    MessageBox.Show(errorMessage, messageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                    ideaLogger.LogDebug($"Error dialog was closed.");
                }
            }
        }

        /// <summary>
        /// Logs the text and a screen-view name made of "Error_" plus the resource id, then blocks
        /// until the OK dialog closes. With showInvisibleHiddenWpfWindow, the using block closes
        /// the helper window even if Show throws.
        /// </summary>
        private static void ShowOkMessageBox(string errorMessage, string messageBoxTitle, string errorMessageResourceId, bool showInvisibleHiddenWpfWindow, IIdeaLogger ideaLogger)
        {
            ideaLogger.LogDebug($"Showing OK error dialog to the user with text '{errorMessage}'.");
            ideaLogger.LogScreenViewInformation($"Error_{errorMessageResourceId}");

            if (showInvisibleHiddenWpfWindow)
            {
                using (InvisibleWpfWindowHelper iwwh = new InvisibleWpfWindowHelper())
                {
                    MessageBox.Show(errorMessage, messageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                MessageBox.Show(errorMessage, messageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            ideaLogger.LogDebug($"Error dialog was closed.");
        }

        /// <summary>
        /// Adds the localized question to errorMessage after a blank line and shows the result with
        /// Yes and No buttons. Only Yes has an effect: it starts a process on a file whose encoded
        /// name is decoded and joined to the executing assembly's folder. A failure there is logged
        /// and not rethrown.
        /// </summary>
        private static void ShowAndHandleLicenseRunQuery(string errorMessage, string messageBoxTitle, string errorMessageResourceId, string yesNoDialogQuestionResourceId, bool showInvisibleHiddenWpfWindow, IIdeaLogger ideaLogger)
        {
            string yesNoMessage = PrideZa.Translation.Resources.ResourceManager.GetString(yesNoDialogQuestionResourceId);
            var messageToUser = errorMessage + Environment.NewLine + Environment.NewLine + yesNoMessage;
            ideaLogger.LogDebug($"Showing Yes/No error dialog to the user with text '{messageToUser}'.");
            ideaLogger.LogScreenViewInformation($"Error_{errorMessageResourceId}");

            MessageBoxResult result;
            if (showInvisibleHiddenWpfWindow)
            {
                using (InvisibleWpfWindowHelper iwwh = new InvisibleWpfWindowHelper())
                {
                    result = MessageBox.Show(messageToUser, messageBoxTitle, MessageBoxButton.YesNo, MessageBoxImage.Error);
                }
            }
            else
            {
                result = MessageBox.Show(messageToUser, messageBoxTitle, MessageBoxButton.YesNo, MessageBoxImage.Error);
            }

            if (result == MessageBoxResult.Yes)
            {
                ideaLogger.LogDebug($"Error dialog was closed by clicking 'Yes'.");
                try
                {
                    StringEncoder en = new StringEncoder();
                    // CodeBase is a URI, so LocalPath turns it into a file path before the
                    // directory is taken.
                    Uri url = new Uri(Assembly.GetExecutingAssembly().CodeBase);
                    string xmlFilename = Path.Combine(Path.GetDirectoryName(url.LocalPath), en.Decrypt("0D422A4426462248274A384C284E615034522B543056", 65, '\0'));
                    ideaLogger.LogDebug($"Starting process '{xmlFilename}'.");
                    // Disposing the Process object releases only this handle; the started process
                    // keeps running.
                    using (Process p = Process.Start(xmlFilename))
                    {
                        ideaLogger.LogDebug($"Started process '{xmlFilename}' with id {p.Id}.");
                    }
                }
                catch (Exception exc)
                {
                    ideaLogger.LogError("OnExit failed with error", exc);
                }
            }
            else
            {
                ideaLogger.LogDebug($"Error dialog was closed by clicking 'No' or 'Cancel'.");
            }
        }


        /// <summary>
        /// Builds the table on first use and returns the entry for exitCode, or null when there is
        /// none. Both callers treat null as an unknown error.
        /// </summary>
        private static MessageConfiguration FindMessageConfiguration(int exitCode)
        {
            if (messageConfigurations == null)
            {
                StringEncoder en = new StringEncoder();
                // The decoded question resource id shared by every entry that offers the Yes/No
                // dialog.
                string lMessageProduct = en.Decrypt(() => new byte[] { 55, 116, 26, 118, 46, 120, 22, 122, 14, 124, 42, 126, 30, 128, 239, 130, 247, 132, 209, 134, 232, 136, 202, 138, 227, 140, 232, 142, 236, 144, 250, 146, 202, 148, 250, 150, 226, 152, 235, 154, 215, 156, 244, 158, 252, 160, 196, 162, 205, 164, 214, 166, 194, 168 }, 115, '\0');

                // Keys must equal what GetHashCodeOfString returns for a message text; any other
                // value falls back to the unknown-error handling. Several keys share one resource
                // id, and each entry given a question id uses lMessageProduct.
                messageConfigurations = new Dictionary<int, MessageConfiguration>()
                {
                    {-260007551, new MessageConfiguration(LogSeverity.Error, "4A1A541C5C1E4F2062224C244B2649284C2A482C592E46305E325D3461365E38543A5E3C593E704034423744") },
                    {1685651705, new MessageConfiguration(LogSeverity.Error, "5A1A741C701E722040224D2441267328402A462C482E4B307E3246344136") },
                    {1267698466, new MessageConfiguration(LogSeverity.Error, "571A501C591E7A2055224624462653284C2A4F2C") },
                    {-1316942007, new MessageConfiguration(LogSeverity.Error, "571A501C591E7A2055224624462653284C2A4F2C") },
                    {-767493959, new MessageConfiguration(LogSeverity.Error, "551A721C7E1E7A204F225024402662285B2A592C422E5D30", lMessageProduct) },
                    {991363074, new MessageConfiguration(LogSeverity.Error, "551A721C7E1E7A204F225024402662285B2A592C422E5D30", lMessageProduct) },
                    {269678038, new MessageConfiguration(LogSeverity.Information, "571A481C511E532048224024402649285A2A4E2C682E573041325A34473652385D3A") },
                    {864422329, new MessageConfiguration(LogSeverity.Information, "571A481C511E532048224024402649285A2A4E2C682E573041325A34473652385D3A", lMessageProduct) },
                    {-1728356063, new MessageConfiguration(LogSeverity.Information, "571A481C511E532048224024402649285A2A4E2C6F2E4E305232583441365E38543A5E3C593E") },
                    {-1000616430, new MessageConfiguration(LogSeverity.Information, "571A741C691E5A204F22422447264B284C2A4F2C622E5D307032453454365E38553A5A3C5F3E534024421344374628482D4A3E4C2E4E3B502252", lMessageProduct) },
                    {-1609701163, new MessageConfiguration(LogSeverity.Information, "551A721C7E1E51204E225724632648285C2A452C492E", lMessageProduct) },
                    {915063231, new MessageConfiguration(LogSeverity.Information, "571A741C691E5C205422512457264228472A5F2C7F2E4A305D325634543644385C3A") },
                    {1762439850, new MessageConfiguration(LogSeverity.Information, "571A741C691E5C205422512457264228472A5F2C7F2E4A305D325634543644385C3A") },
                    {1395555978, new MessageConfiguration(LogSeverity.Information, "571A741C691E5E204D224F244A2650284C2A4F2C6B2E4A3050324734403645385C3A", lMessageProduct) },
                    {-180252265, new MessageConfiguration(LogSeverity.Information, "571A6E1C701E7D204422512464264B28452A442C5A2E4A305532723456364338503A4D3C5C3E4B4028422C442B4634480C4A334C2E4E2A503452375430563358", lMessageProduct) },
                    {1009062200, new MessageConfiguration(LogSeverity.Information, "551A721C7E1E7A204F225024402663284C2A4A2C4E2E5B3058324534543643385C3A5F3C", lMessageProduct) },
                    {502855644, new MessageConfiguration(LogSeverity.Information, "571A741C511E7620422246244B2654284C2A7B2C5F2E403055324634563643384A3A783C523E514027422A44224632483B4A2E4C294E", lMessageProduct) },
                    {-915285091, new MessageConfiguration(LogSeverity.Information, "4C1A751C7C1E7D204D224624712648286A2A442C432E41305432503441366338563A773C543E5C4024422D44364622481A4A2E4C3F4E39503452215402563E582D5A335C1C5E3B6017620A64066602682C6A196C1F6E00700372", lMessageProduct) },
                    {-346296434, new MessageConfiguration(LogSeverity.Information, "501A751C6B1E7E204D224A2441266428462A462C5D2E5A304532563447367338583A4F3C583E", lMessageProduct) },
                    {1785349902, new MessageConfiguration(LogSeverity.Information, "4A1A7E1C7C1E6B2073224624562642285B2A5D2C4C2E5B3058325C345B367238413A4B3C543E4D4024422744", lMessageProduct) },
                    {-1179481669, new MessageConfiguration(LogSeverity.Information, "5F1A7A1C741E732044224724712648287B2A4E2C5E2E4A3043324534503672384B3A493C523E4D40", lMessageProduct) },
                }; ;
            }

            if (messageConfigurations.TryGetValue(exitCode, out var messageConfiguration))
            {
                return messageConfiguration;
            }

            return null;
        }

        /// <summary>
        /// As <see cref="HandleApplicationStartupException"/>, under the name the connection app's start calls it by.
        /// </summary>
        public static int ShowAndLog(Exception exception, IIdeaLogger ideaLogger) => HandleApplicationStartupException(exception, ideaLogger);

        /// <summary>
        /// As <see cref="HandleApplicationStartupException"/>, on the exception, as the DRD modeler's start calls it.
        /// </summary>
        public static int ShowErrorDialog(this Exception exception, IIdeaLogger ideaLogger) => HandleApplicationStartupException(exception, ideaLogger);
    }
}
