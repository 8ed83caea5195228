namespace PrideZa.AppErrorHandler
{
    using System;
    using System.IO;
    using global::PrideZa.Diagnostics;

    /// <summary>
    /// The program's error records in its product folder (Errors): an exit with an error code is
    /// written there with its time and logged.
    /// </summary>
    public static class AppError
    {
        private static readonly IIdeaLogger logger = IdeaDiagnostics.GetLogger("PrideZa.AppError");

        public static string ErrorFolder { get; private set; }

        public static void InitFileStorage(string productDirectory)
        {
            ErrorFolder = Path.Combine(productDirectory, "Errors");
            Directory.CreateDirectory(ErrorFolder);
        }

        public static void AppExit(int exitCode)
        {
            logger.LogInformation($"Application exit code {exitCode}.");
            if (exitCode != 0 && ErrorFolder != null)
            {
                File.AppendAllText(Path.Combine(ErrorFolder, "exit.log"), $"{DateTime.Now:O} {exitCode}{Environment.NewLine}");
            }
        }
    }
}
