/*
 * Starts the connection user interface: the ConUI command loads three plugin assemblies from the
 * folder of the executing assembly, then constructs a PrideZaClient with the logger and the
 * resource path. It inherits the Eurocode base class but never calls RunCheck.
 */
using Autodesk.AdvanceSteel.Runtime;
using SyneLin.WsLibCssService;
using PrideZa.Diagnostics;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace PrideZa.AdvanceSteel
{
	public class IdeaConUICommand : IdeaConCheckCmdBase
	{
		IIdeaLogger logger = IdeaLoggerFactory.CreateLogger("PrideZa.AdvanceSteel.IdeaConUICommand");


		public IdeaConUICommand() : base(CodeType.EUROCODE)
		{

		}

		[CommandMethod("TEST_GROUP", "ConUI", "ConUI",
			CommandFlags.Modal | CommandFlags.UsePickSet | CommandFlags.Redraw
			| CommandFlags.NoBlockEditor) // No blockeditor flag allows the command to start on the command line
										  //even if a dialog is present in document.
		]
		public void Create()
		{
			try
			{
				logger.LogTrace("IdeaConUICommand.Create");
				new TraceSource("main").TraceInformation("Starting connection UI");
				logger.LogInformation("Loading plugin assemblies");
				string pluginPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
				// LoadFile throws if a DLL is missing from the plugin folder, which sends control
				// to the catch.
				Assembly.LoadFile(Path.Combine(pluginPath, "PrideZa.Plugin.dll"));
				Assembly.LoadFile(Path.Combine(pluginPath, "PrideZa.Public.dll"));
				Assembly.LoadFile(Path.Combine(pluginPath, "PrideZa.Diagnostics.dll"));
				PrideZaClient idea = new PrideZaClient(logger, CEAppWrapper.GetResourcePath());
			}
			catch (Exception e)
			{
				logger.LogError("Exception was caught in IdeaConUICommand.Create", e);
				//giving complete stack trace
				Trace.TraceError(e.ToString());

				// After the full exception text is logged and traced, throw; rethrows it to the
				// host with its original stack trace.
				throw;
			}

			logger.LogTrace("IdeaConUICommand - logger disposed");
		}

	}

}
