using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PrideZa.Diagnostics;

namespace SyneLin.WsBase
{
	/// <summary>
	/// The program's command line: its arguments as the start reads them, written to the program's log.
	/// </summary>
	public static class CommandLineArgs
	{
		public static string[] CurrentArgs
		{
			get { return Environment.GetCommandLineArgs().Skip(1).ToArray(); }
		}

		/// <summary>
		/// Reads the arguments in the form the program's start (ApplicationBase) reads them:
		/// "-name:value", split at the first colon; a name alone has an empty value; a rooted path of
		/// an existing file in the first place is the project. (ApplicationBase's reader is private to
		/// the WPF application.)
		/// </summary>
		public static ProgramArguments TryParse(string[] args)
		{
			var arguments = new List<ProgramArgument>(args.Length);
			int startIndex = 0;
			if (args.Length > 0 && Path.IsPathRooted(args[0]) && File.Exists(args[0]))
			{
				arguments.Add(new ProgramArgument(ProgramArguments.Project, args[0]));
				startIndex = 1;
			}
			foreach (string arg in args.Skip(startIndex))
			{
				string[] elements = arg.Split(new[] { ':' }, 2, StringSplitOptions.RemoveEmptyEntries);
				arguments.Add(new ProgramArgument(elements[0].Trim(), elements.Length > 1 ? elements[1].Trim() : string.Empty));
			}
			return new ProgramArguments(arguments.AsReadOnly());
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
