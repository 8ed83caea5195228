using System;
using System.Collections.Generic;
using System.Linq;
using PrideZa.Diagnostics;

namespace SyneLin.WsBase
{
	/// <summary>
	/// The program's command line: its arguments read as "-name value" pairs (a name alone is a flag)
	/// and written to the program's log.
	/// </summary>
	public static class CommandLineArgs
	{
		public static string[] CurrentArgs
		{
			get { return Environment.GetCommandLineArgs().Skip(1).ToArray(); }
		}

		public static ProgramArguments TryParse(string[] args)
		{
			var list = new List<ProgramArgument>();
			for (int i = 0; i < args.Length; i++)
			{
				if (!args[i].StartsWith("-"))
				{
					continue;
				}
				string value = i + 1 < args.Length && !args[i + 1].StartsWith("-") ? args[++i] : null;
				list.Add(new ProgramArgument(args[i], value));
			}
			return new ProgramArguments(list);
		}

		public static void Process(ProgramArguments args)
		{
			IIdeaLogger logger = IdeaDiagnostics.GetLogger(ApplicationInfoSettings.LoggerName ?? "synelin.applicationbase", LoggerCreationOptions.None);
			if (args.TryGetValue(ProgramArguments.Project, out string project))
			{
				logger.LogInformation("Project to open: {0}", project);
			}
			if (args.TryGetValue(ProgramArguments.ApplicationMode, out string mode))
			{
				logger.LogInformation("Application mode: {0}", mode);
			}
		}
	}
}
