/*
 * Unpacks archives with the bundled 7za.exe into a target folder and overwrites existing files.
 * Extract first recovers the password from the bytes ProjectCompressor placed in front of the
 * archive and passes it to the tool, keeping it out of the logged arguments. ExtractNoPassword
 * runs the same command without -p and with a shorter timeout. Both only log a positive exit code
 * together with the tool's output, so callers see an exception only on timeout or when the
 * password cannot be read.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using SyneLin.LTools;
using PrideZa.Diagnostics;

namespace GALVENO.ArchiveTools
{
    public class ProjectExtractor
    {
        private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("wsbase.projectextractor");

        /// <summary>
        /// The folder holding this assembly, where 7za.exe is expected.
        /// </summary>
        private static readonly string MyLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

        /// <summary>
        /// Limits the search: the marker must start within the first 256 bytes of the file.
        /// </summary>
        private static readonly long MaxPasswordLength = 256L;

        public void Extract(string archFileName, string directory)
        {
            string pathTo7za = Path.Combine(MyLocation, "7za.exe");
            // x extracts with full paths, -o sets the output folder, -aoa overwrites every
            // existing file, and -y answers all prompts.
            string argumentsWithoutPassword = $"x \"{archFileName}\" -o\"{directory}\" -aoa -y";
            // The password is wrapped in double quotes, which is why GetPasswordFromArch rejects
            // passwords that contain a quote.
            string arguments = argumentsWithoutPassword + $" -p\"{GetPasswordFromArch(archFileName)}\"";

            ideaLogger.LogInformation("Start extract with params " + argumentsWithoutPassword);

            using (Process process = new Process())
            {
                ProcessStartInfo info = new ProcessStartInfo(pathTo7za, arguments);
                info.WindowStyle = ProcessWindowStyle.Normal;
                info.UseShellExecute = false;
                info.CreateNoWindow = true;
                info.RedirectStandardError = true;
                info.RedirectStandardOutput = true;
                process.StartInfo = info;
                process.Start();
                var errorTask = process.StandardError.ReadToEndAsync();
                var outputTask = process.StandardOutput.ReadToEndAsync();

                // Fifteen-minute limit, the same as compression.
                if (!process.WaitForExit(900000))
                {
                    process.Kill();
                    ideaLogger.LogError("extract proc time out");
                    throw new InvalidOperationException("Extracting project time out");
                }

                ideaLogger.LogInformation($"proc extract exitcode {process.ExitCode}");

                // A failed extraction is logged with both outputs but does not throw.
                if (process.ExitCode > 0)
                    ideaLogger.LogError("extract error output" + errorTask.Result + " standart output" + outputTask.Result);
            }
        }

        public void ExtractNoPassword(string archFileName, string directory)
        {
            string pathTo7za = Path.Combine(MyLocation, "7za.exe");
            string arguments = $"x \"{archFileName}\" -o\"{directory}\" -aoa -y";

            ideaLogger.LogInformation("Start extract with params " + arguments);

            using (Process process = new Process())
            {
                ProcessStartInfo info = new ProcessStartInfo(pathTo7za, arguments);
                info.WindowStyle = ProcessWindowStyle.Normal;
                info.UseShellExecute = false;
                info.CreateNoWindow = true;
                info.RedirectStandardOutput = true;
                info.RedirectStandardError = true;
                process.StartInfo = info;
                process.Start();
                var errorTask = process.StandardError.ReadToEndAsync();
                var outputTask = process.StandardOutput.ReadToEndAsync();

                // Two-minute limit, shorter than the one in Extract.
                if (!process.WaitForExit(120000))
                {
                    process.Kill();
                    ideaLogger.LogError("extract proc time out");
                    throw new InvalidOperationException("Extracting project time out");
                }

                ideaLogger.LogInformation($"proc extract exitcode {process.ExitCode}");

                if (process.ExitCode > 0)
                    ideaLogger.LogError("extract error output" + errorTask.Result + " standart output" + outputTask.Result);
            }
        }
        /// <summary>
        /// Reads up to 262 bytes (256 plus the marker's 6) and searches them for the marker below.
        /// The bytes before its first match are the UTF-16 text of the encrypted password. Throws
        /// FileNotFoundException, InvalidDataException for an unusable password, or Exception when
        /// there is no match.
        /// </summary>
        private static string GetPasswordFromArch(string archFileName)
        {
            if (!File.Exists(archFileName))
            {
                throw new FileNotFoundException("File '" + archFileName + "' not found", archFileName);
            }
            byte[] bFormat = new byte[] { 55, 122, 188, 175, 39, 28 };
            using (FileStream fs = new FileStream(archFileName, FileMode.Open, FileAccess.Read))
            {
                byte[] readBytes = new byte[ProjectExtractor.MaxPasswordLength + (long)bFormat.Length];
                int readCount = fs.Read(readBytes, 0, readBytes.Length);

                // The last start index that can still hold all six marker bytes; e.g. readCount
                // 262 gives 256, and a file of 6 bytes or fewer gives 0.
                int maxReadedBytes = unchecked(readCount > bFormat.Length ? readCount - bFormat.Length : 0);

                for (int i = 0; i <= maxReadedBytes; ++i)
                {
                    if (readBytes[i] == bFormat[0]
                        && readBytes[(i + 1)] == bFormat[1]
                        && readBytes[(i + 2)] == bFormat[2]
                        && readBytes[(i + 3)] == bFormat[3]
                        && readBytes[(i + 4)] == bFormat[4]
                        && readBytes[(i + 5)] == bFormat[5])
                    {
                        // The prefix length equals the match offset i, so everything before the
                        // marker is decoded.
                        var readBytesWithoutFormat = new byte[i];
                        Array.Copy(readBytes, readBytesWithoutFormat, i);

                        var stringEncoder = new StringEncoder();
                        var pass = stringEncoder.Decrypt(System.Text.Encoding.Unicode.GetString(readBytesWithoutFormat), (byte)23);
                        // Null, a double quote or a NUL character would make the quoted -p
                        // argument unusable, so the file is rejected.
                        if (pass == null || pass.IndexOf('"') >= 0 || pass.IndexOf('\0') >= 0)
                            throw new InvalidDataException("Invalid item in file '" + archFileName + "'.");
                        return pass;
                    }
                }
            }
            throw new Exception("Item not found in file '" + archFileName + "'.");
        }
    }
}
