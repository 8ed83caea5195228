/*
 * Drives the bundled 7za.exe command-line tool to archive a directory, then stores the result with
 * an encoded password in front of it. Compress builds the 7-Zip arguments and can add a random
 * 16-character password. It runs the tool through RunProcess, which enforces a timeout and checks
 * the exit code. It then writes the StringEncoder-encrypted password as UTF-16 bytes, followed by
 * the raw archive, into the target file. CompressInMemory produces the same layout but launches
 * the tool itself and returns the bytes in memory. ProjectExtractor reads this layout back.
 */
using System;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Reflection;
using CI.Common.Tools;
using SyneLin.LTools;
using PrideZa;
using PrideZa.Common;
using PrideZa.Diagnostics;

namespace GALVENO.ArchiveTools
{
    /// <summary>
    /// Project compressor
    /// </summary>
    public class ProjectCompressor
    {
        /// <summary>
        /// Static so that the static RunProcess can log through the same logger as the instance
        /// methods.
        /// </summary>
        private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("project.compressor");

        /// <summary>
        /// Same as Compress, but no -p switch is passed to the tool.
        /// </summary>
        public void CompressWithoutPassword(string directory, string archiveName, string archiveType = "-t7z")
        {
            Compress(directory, archiveName, archiveType, true);
        }

        public void Compress(string directory, string archiveName, string archiveType = "-t7z", bool disablePassword = false)
        {
            ideaLogger.LogDebug($"Compressing project into '{archiveName}', disable pass = {disablePassword}.");

            if (File.Exists(archiveName))
                File.Delete(archiveName);

            // The intermediate archive sits in the parent of directory and is named after
            // archiveName plus ".temp"; e.g. directory C:\p\proj and archiveName D:\out\a.idea
            // give C:\p\a.idea.temp.
            string directoryName = Path.GetDirectoryName(directory);
            string fileName = Path.GetFileName(archiveName);
            string tempArchiveFullPath = Path.Combine(directoryName, fileName);
            tempArchiveFullPath = tempArchiveFullPath + ".temp";

            // A leftover file must go, because the 7-Zip "a" command adds to an existing archive
            // instead of starting a new one.
            if (File.Exists(tempArchiveFullPath))
                File.Delete(tempArchiveFullPath);

            string password = "";
            if (!disablePassword)
                password = KeyGenerator.GetUniqueKey(16);

			// -mx=3 selects compression level 3 and -mhe also encrypts the archive headers; -mhe
			// is dropped for zip, which has no header encryption.
			string mOption = "-mx=3 -mhe";
            if (archiveType == "-tzip")
				mOption = "-mx=3";
			
			// -r recurses into subfolders and -ssw also takes files that are open for writing;
			// this copy without -p is what gets logged, so the password never reaches the log.
			string argumentsWithoutPassword = $"a \"{tempArchiveFullPath}\" -r -ssw \"{directory}\\*\" {archiveType} {mOption}";
			
            string arguments = argumentsWithoutPassword;
            if (!disablePassword)
				arguments += " -p" + password;

            RunProcess(arguments, argumentsWithoutPassword);

            StringEncoder stingEncoder = new StringEncoder();
            // The password is encrypted with argument 23 and turned into UTF-16 bytes;
            // GetPasswordFromArch reverses both steps with the same values.
            byte[] bPass = Encoding.Unicode.GetBytes(stingEncoder.Encrypt(password, 23));

            using (FileStream readFs = new FileStream(tempArchiveFullPath, FileMode.Open, FileAccess.Read))
            using (FileStream fs = new FileStream(archiveName, FileMode.Create, FileAccess.Write))
            {
                // The prefix must come first, because the extractor finds where it ends by
                // scanning the start of the file for the archive's leading bytes.
                fs.Write(bPass, 0, bPass.Length);
                readFs.CopyTo(fs);
            }

            File.Delete(tempArchiveFullPath);
        }

        /// <summary>
        /// Runs 7za.exe from this assembly's folder with a limit of 900000 ms (15 minutes). It
        /// throws InvalidOperationException on timeout and Exception on a non-zero exit code.
        /// </summary>
        public static void RunProcess(string cmdParams, string cmdParamsWithoutPassword)
        {            
            string pathTocmd = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "7za.exe");

            ideaLogger.LogDebug($"Compressing project using command line: '{pathTocmd}', arguments: '{cmdParamsWithoutPassword}'...");

            using (Process cmd = new Process())
            {
                ProcessStartInfo info = new ProcessStartInfo(pathTocmd, cmdParams);
                info.WindowStyle = ProcessWindowStyle.Normal;
                info.UseShellExecute = false;
                info.CreateNoWindow = true;
                info.RedirectStandardOutput = true;
                info.RedirectStandardError = true;

                cmd.StartInfo = info;

                ideaLogger.LogTrace($"Starting 7za.exe");

                cmd.Start();                
                // Both pipes are drained asynchronously before waiting; a tool blocked on a full
                // output pipe would never exit, and the wait would run into the timeout.
                var errorTask = cmd.StandardError.ReadToEndAsync();
                var outputTask = cmd.StandardOutput.ReadToEndAsync();

                ideaLogger.LogTrace($"Waiting for 7za.exe to terminate...");

                if (!cmd.WaitForExit(900000))
                {
                    ideaLogger.LogDebug($"Timeout when waiting for 7za.exe, killing the process...");
                    cmd.Kill();
                    
                    throw new InvalidOperationException("Project compression time out"); 
                }

                if (cmd.ExitCode != 0)
                {
                    // The captured output is read only on failure, purely so it can be logged.
                    string output = outputTask.Result;
                    string error = errorTask.Result;

                    ideaLogger.LogDebug($"Project compression failed with exit code: {cmd.ExitCode}\n---- Standard output ----\n{output}---- Standard output ----\n---- Standard error ----\n{error}---- Standard error ----");
                    throw new Exception("Project compression error");
                }

                ideaLogger.LogDebug("Project compression succeeded.");
            }            
        }

        /// <summary>
        /// Like Compress with the password always on, but the result stays in memory: the returned
        /// MemoryStream holds prefix plus archive and starts at position 0.
        /// </summary>
        public Stream CompressInMemory(string directory, string archiveType = "-t7z")
        {
            string directoryName = Path.GetDirectoryName(directory);
            // This path inside directory only supplies a unique GUID-based name; the archive
            // itself is written to the parent folder, as in Compress.
            string tempFilePath = Path.Combine(directory, Guid.NewGuid().ToString() + "iom.ideaCon");

            if (File.Exists(tempFilePath))
                File.Delete(tempFilePath);

            string fileName = Path.GetFileName(tempFilePath);
            string tempArchiveFullPath = Path.Combine(directoryName, fileName);
            tempArchiveFullPath = tempArchiveFullPath + ".temp";

            if (File.Exists(tempArchiveFullPath))
                File.Delete(tempArchiveFullPath);

            string myLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string password = CI.Common.Tools.KeyGenerator.GetUniqueKey(16);

            string pathTo7za = Path.Combine(myLocation, "7za.exe");
            string arguments = $"a \"{tempArchiveFullPath}\" -r -ssw \"{directory}\\*\" {archiveType} -mx=3 -mhe -p{password}";

            using (Process cmd = new Process())
            {
                ProcessStartInfo info = new ProcessStartInfo(pathTo7za, arguments);
                info.WindowStyle = ProcessWindowStyle.Normal;
                info.UseShellExecute = false;
                info.CreateNoWindow = true;

                cmd.StartInfo = info;
                cmd.Start();
                // Ten-minute limit; on timeout the process is killed and InvalidOperationException
                // is thrown.
                if (!cmd.WaitForExit(600000))
                {
                    cmd.Kill();

                    throw new InvalidOperationException("Compressing project time out");
                }

                StringEncoder stingEncoder = new StringEncoder();
                byte[] bPass = System.Text.Encoding.Unicode.GetBytes(stingEncoder.Encrypt(password, 23));

                byte[] bytes;
                // Read may return fewer bytes than requested, so it loops until the file length is
                // reached or a read returns 0; the (int) cast limits this to files under 2 GB.
                using (FileStream readFs = new FileStream(tempArchiveFullPath, FileMode.Open, FileAccess.Read))
                {
                    int readBytes = 0;
                    int count = (int)readFs.Length;
                    byte[] b = new byte[readFs.Length];
                    while (count > 0)
                    {
                        int length = readFs.Read(b, readBytes, count);
                        if (length == 0)
                            break;

                        readBytes += length;
                        count = count - length;
                    }

                    count = b.Length;
                    // Combined buffer: e.g. a 64-byte prefix and a 1000-byte archive give 1064
                    // bytes, with the archive starting at offset 64.
                    bytes = new byte[count + bPass.Length];

                    bPass.CopyTo(bytes, 0);
                    b.CopyTo(bytes, bPass.Length);
                }

                File.Delete(tempArchiveFullPath);
                File.Delete(tempFilePath);

                return new MemoryStream(bytes);
            }
        }
    }
}
