/*
 * Sets up diagnostics and logging, applies a language, then runs either a beam conversion or a
 * connection client depending on the first command-line argument. Failures are logged, and
 * diagnostics are disposed only after the closing log message.
 */
using System;

using RstabToIdeaWizard;

namespace RstabToIdea
{
    static class Program
    {
        static PrideZa.Diagnostics.IIdeaLogger ideaLogger = PrideZa.Diagnostics.IdeaDiagnostics.GetLogger("rstab.toidea.program");
        static IDisposable ideaDiagnostics = null;

        static PrideZa.Diagnostics.Internal.IdeaWindowsInformationGetter ideaWindowsInformationGetter = new PrideZa.Diagnostics.Internal.IdeaWindowsInformationGetter();

        /// <summary>
        /// Main fuction to convert RSTAB model to PrideZa
        /// </summary>
        /// <param name="args">arguments from the command line</param>
        [STAThread]
        static void Main(string[] args)
        {
                ideaDiagnostics = PrideZa.Diagnostics.IdeaDiagnostics.Init(fileName:"rstab.log",
                   sentryDsn: "https://<SENTRY_PUBLIC_KEY>@sentry.example/<SENTRY_PROJECT_ID>",
                   applicationName:"BIM RSTAB",
                   settingFilePath:"bimrstab",
                   ideaWindowsInformationGetter: ideaWindowsInformationGetter
                   );
            ideaLogger.LogInformation("RstabToIdea - start");

            // Runs before dispatch and outside the try, and always takes the language from
            // args[1], whichever mode is chosen.
            RstabToIdeaBase.SetLanguage(args[1]);
            try
            {
                // convert model
                switch (args[0].ToUpper())
                {
                    // The first argument is upper-cased, so matching ignores case; any other value
                    // does nothing.
                    case "BEAM":
                        var rstabBeam = new RstabToIdeaBeam();
                        rstabBeam.ExecuteProjectManager(language: args[1], rstabFilePath: args[2]);
                        break;
                    // CON reads the language and model path one position later than BEAM, from
                    // args[2] and args[3].
                    case "CON":
                        RstabToIdeaConnection.GetClient(language: args[2], rstabFilePath: args[3]);
                        break;
                }
            }
            catch (Exception ex)
            {
                // The exception is logged, not rethrown, so Main still returns normally.
                ideaLogger.LogError("RstabToIdea failed", ex);
            }
            finally
            {
                ideaLogger.LogInformation("RstabToIdea - end");
                ideaDiagnostics?.Dispose();

            }
        }
    }
}
