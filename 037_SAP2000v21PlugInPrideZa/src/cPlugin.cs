/*
 * Exposes a COM-visible SAP2000 plug-in class: the constructor starts diagnostics logging, Main
 * hands the model and callback to PrideZaClient and then signals completion, Info reports the
 * plug-in name, and Finish releases the diagnostics handle. Finish disposes the diagnostics object
 * at most once, because it clears the field after disposing it.
 */
using System;
using System.Runtime.InteropServices;
using SAP2000v1;
using PrideZa.Plugin;
using PrideZa.Sap2000Api;
using PrideZa.Diagnostics;
using System.IO;
using System.Reflection;
using PrideZa.Public.Tools;

namespace SAP2000v21PlugIn_PrideZa
{
    [Guid("0F6E55B3-815F-47FD-90AD-0C95810CBE74")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(cPluginEvents))]
    public class cPlugin : cPluginInterface
    {
        /// <summary>
        /// Static, so one logger is shared by every plug-in instance.
        /// </summary>
        private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("sap2000.checkbot");

        private IDisposable ideaDiagnostics;

        private const string LoggerName = "SAP2000ConnectionLink";

        public cPlugin()
        {
            ideaDiagnostics = IdeaDiagnostics.Init("SAP2000ConnectionLink.log", false, "SENTRY_DSN_PLACEHOLDER", false, null, null, true, null, null, null, null);
        }
        public static cPlugin New()
        {
            return new cPlugin();
        }

        public void Main(ref cSapModel sapModel, ref cPluginCallback ISapPlugin)
        {

            try
            {

                Tools.AttachDebugger("IDEA_BIM_MODE");
                AssemblyResolver.ReplaceAssemblyResolve();
 
                ideaLogger.LogInformation("Main '" + Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "'");

                // The callback is copied before GetClient because that ref call may reassign
                // ISapPlugin; Finish(0) then goes to the original callback, and only when it was
                // non-null.
                cPluginCallback localSapPlugin = ISapPlugin;
                PrideZaClient.GetClient(ref sapModel, ref ISapPlugin);

                if (localSapPlugin != null)
                {
                    ideaLogger.LogDebug("Main calling myISapPlugin.Finish");
                    localSapPlugin.Finish(0);
                }
                ideaLogger.LogInformation("Main is finishing");
            }
            catch (Exception e)
            {
                ideaLogger.LogWarning("Main failed", e);
                // Rethrowing after the warning keeps the failure visible to the caller.
                throw;
            }           
        }

        public int Info(ref string Text)
        {
            Text = "PrideZa";
            return 0;
        }

        public void Finish(int iVal)
        {
            ideaLogger.LogDebug($"Finish {iVal}");
            if (ideaDiagnostics != null)
            {
                ideaDiagnostics.Dispose();
                ideaDiagnostics = null;
            }
        }
    }
}
