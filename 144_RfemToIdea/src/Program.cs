using PrideZa.Diagnostics;
using System;
using System.Net.Http;
using RfemToIdeaWizard;

namespace RfemToIdea
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            var ideaDiagnosticsIntitalizer = IdeaDiagnostics.Init(
                    "IdeaRFemToIdea.log",
                    true,
                    "SENTRY_DSN_PLACEHOLDER",
                    true,
                    "Idea RFem to Idea",
                    "rfemtoidea",
                    false,
                    null, null, null, null);


            IIdeaLogger logger = IdeaDiagnostics.GetLogger("rfemtoidea.main");
            logger.LogEventInformation(new ApplicationStartedEvent());

            // The language is set before the try block, so a missing args[1] throws outside the
            // catch and finally, and no critical log or exit event is written.
            RfemToIdeaWizard.RfemToIdeaBase.SetLanguage(args[1]);
            try
            {
                // The command is upper-cased, so "beam", "Beam" and "BEAM" all select the same
                // branch.
                String command = args[0].ToUpper();

                if (command == "BEAM")
                {
                    logger.LogInformation("Starting IDEA Beam.");
                    // Start IDEA Beam:

                    //args[1] - RFem language
                    //args[2] = path to the project where the IMC project is set
                    var importer = new RfemToIdeaWizard.RfemToIdeaBeam();
                    importer.ExecuteProjectManager(args[1], args[2]);

                }
                else if (command == "CON")
                {
                    logger.LogInformation("Starting IDEA Connection.");
                    // Start IDEA Connection:

                    //args[1] - language
                    //args[2] = path to the project where the IMC project is set
                    //args[3] = connection name
                    RfemToIdeaWizard.RfemToIdeaConnection.GetClient(args[2], args[3]);
                }
                else
                {
                    // An unknown command is thrown here so that it reaches the catch below and is
                    // logged as critical, like any other failure.
                    throw new NotImplementedException("Not implemented command line option " + args[0]); 
                }
            }
            catch (Exception exc)
            {
                logger.LogCritical("Main failed with error ", exc);
            }
            finally
            {
                // Runs on success and failure alike, and always records exit code 0.
                logger.LogEventInformation(new ApplicationExitedEvent(0));
                // Diagnostics are disposed before the final log line, so that last message is
                // written after disposal.
                ideaDiagnosticsIntitalizer.Dispose();
                ideaDiagnosticsIntitalizer = null;
                logger.LogInformation("RfemToIdea - end");
            }
        }
    }
}
