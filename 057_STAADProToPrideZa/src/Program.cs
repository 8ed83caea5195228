/*
 * Attaches a debugger if requested, hooks assembly resolution, opens a diagnostics log, then runs
 * PrideZaClient.Start, logging any exception as critical and logging the end in a finally block.
 */
using System;
using PrideZa.Diagnostics;
using PrideZa.Public.Tools;
using EvlaNex;

namespace STAADProToPrideZa
{
    class Program
    {
		private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("modelers.staadpro.toprideza");

		[STAThread]
		static void Main(string[] args)
		{
			Tools.AttachDebugger("IDEA_BIM_MODE");
			// Registered before the client starts, so failed assembly loads during Start reach
			// this handler.
			AppDomain.CurrentDomain.AssemblyResolve += AssemblyResolver.Domain_AssemblyResolve;
			using (IIdeaDiagnostics diag = IdeaDiagnostics.Init("STAADProCCMLink.log"))
			{
				ideaLogger.LogInformation("Start IDEASMember");
				try
				{
					PrideZaClient.Start();

				}
				catch (Exception ex)
				{
					ideaLogger.LogCritical("STAADProToPrideZa - failed", ex);
				}
				finally
				{
					ideaLogger.LogInformation("STAADProToPrideZa - end");
				}
			}
		}
    }
}
