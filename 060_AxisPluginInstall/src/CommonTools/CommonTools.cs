/*
 * Provides helpers for deleting and copying directory trees, and for running an external program
 * while optionally capturing its output to files. FileHelper works recursively through
 * subdirectories and ignores per-file and per-directory delete failures. RunShell starts the
 * process, and when output goes to a file it streams stdout and stderr through asynchronous
 * handlers. It polls for exit every 10 ms while a one-second timer counts elapsed seconds into a
 * StatusChecker, and it raises ElapsedTime each time that count grows. On timeout it kills the
 * process and any configured companion processes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;




namespace CommonTools
{
    public static class FileHelper
    {
        /// <summary>
        /// Walks the tree depth-first and deletes every file it can, clearing attributes first so
        /// read-only files can be removed; directories themselves are left in place. Each file's
        /// length is added to the total before its delete is attempted, and errors on a single file
        /// are swallowed.
        /// </summary>
        public static Int64 DeleteAllFiles(String path)
        {
            Int64 bytesDeleted = 0;
            
            foreach (string file in Directory.GetFiles(path))
            {
                try
                {
                    var f = new FileInfo(file);
                    bytesDeleted += f.Length;

                    f.Attributes = FileAttributes.Normal;
                    f.Delete();
                }
                catch (Exception)
                {
                }
            }

            // Subtrees are summed into the total; the -1 check only propagates a negative result
            // from a deeper call.
            foreach (string subdir in Directory.GetDirectories(path))
            {
                var subDirRet = DeleteAllFiles(subdir);
                if (subDirRet < 0)
                    return -1;
                bytesDeleted += subDirRet;
            }
            return bytesDeleted;
        }

        /// <summary>
        /// First deletes every file under path, then removes each subdirectory whose path ends with
        /// name, at any depth. Non-matching subdirectories are searched recursively. Because files
        /// were already deleted up front, later DeleteAllFiles calls in this walk mostly add little
        /// to the total.
        /// </summary>
        public static Int64 DeleteDirs(String path, String name)
        {
            Int64 bytesDeleted = 0;

            var x = DeleteAllFiles(path);
            bytesDeleted += x;

            foreach (string subdir in Directory.GetDirectories(path))
            {
                // Suffix match on the full path, case-insensitive: with name "bin", both
                // "C:\a\bin" and "C:\a\cabin" match.
                if (subdir.EndsWith(name, StringComparison.InvariantCultureIgnoreCase))
                {
                    var subDirRet = DeleteAllFiles(subdir);
                    if (subDirRet >= 0)
                    {
                        bytesDeleted += subDirRet;
                        try
                        {
                            // Recursive delete removes the now-emptied tree; a failure here is
                            // ignored and the walk continues.
                            Directory.Delete(subdir,true);
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else
                    {
                    }
                    continue;
                }
                // Only non-matching directories are descended into; a matched directory is gone or
                // skipped via the continue above.
                bytesDeleted += DeleteDirs(subdir,name );
            }
            return bytesDeleted;
        }

    /// <summary>
    /// Copies srcDir's contents into dstDir recursively, creating destination folders as needed and
    /// overwriting existing files.
    /// </summary>
    public static void CopyDirectory(string srcDir, string dstDir)
    {
        // dstDir must be non-empty because its last character is read; the separator is appended
        // so names can be concatenated directly.
        if (dstDir[dstDir.Length - 1] != Path.DirectorySeparatorChar)
            dstDir += Path.DirectorySeparatorChar;
        if (!Directory.Exists(dstDir)) Directory.CreateDirectory(dstDir);
        string[] fileSystemEntries = Directory.GetFileSystemEntries(srcDir);
        foreach (string srcDirPath in fileSystemEntries)
        {
            if (Directory.Exists(srcDirPath))
            {
                CopyDirectory(srcDirPath, dstDir + Path.GetFileName(srcDirPath));
                continue;
            }
            File.Copy(srcDirPath, dstDir + Path.GetFileName(srcDirPath), true);
        }
    }
}

    /// <summary>
    /// Stateful runner: the stream fields, flags and captured text belong to one instance and are
    /// shared between ShellAndWait and the data handlers running on other threads.
    /// </summary>
    public class RunShell
    {
        #region vars
        private string exitInfo;
        private string errInfo;
        private string outInfo;
        private bool errStreamOpen;
        private bool outStreamOpen;
        private System.IO.TextWriter outStream = null;
        private System.IO.TextWriter errStream = null;
        /// <summary>
        /// True by default so that a run without redirection waits only on HasExited; a redirected
        /// run sets it false until both streams report end.
        /// </summary>
        private bool procExited = true;
        /// <summary>
        /// Counts end-of-stream signals from the stdout and stderr handlers; reaching 2 means both
        /// streams are drained.
        /// </summary>
        private int streamsEnded;

        public event TimeElapsedEventHandler ElapsedTime;
        #endregion

        #region ctor
        public RunShell()
        {

        }
        public RunShell(string[] procToBeKilled)
        {
            OtherProcessesToBeKilled = new List<string>(procToBeKilled);
        }
        #endregion

        #region properties
        public string ExitInfo
        {
            get { return exitInfo; }
            set { exitInfo = value; }
        }

        public string ErrInfo
        {
            get { return errInfo; }
            set { errInfo = value; }
        }

        public string OutInfo
        {
            get { return outInfo; }
            set { outInfo = value; }
        }
        /// <summary>
        /// Names of additional processes to kill after a timeout; null when the parameterless
        /// constructor is used.
        /// </summary>
        private List<string> OtherProcessesToBeKilled { set; get; }

        #endregion

        #region methods
        /// <summary>
        /// Start app, wait for normal return or up to maxDuration.
        /// 
        /// </summary>
        /// <param name="maxDurationSeconds">Wait limit in seconds, 0 -unlimited ></param>
        /// <param name="showWindow">Open console, default visible</param> 
        /// <returns>Process exit code or error code:
        /// -1 -  file not found or redirect output to stream error
        /// -111 - timeout
        /// </returns>

        public int ShellAndWait(string CmdLine, string cmdParams, int maxDurationSeconds = 0, bool showWindow = true,
            bool noWait = false, string writeOutputToFile = "", string workDirectory = "")
        {
            // Return values are the exit code, -1 when stream files cannot be opened or the
            // program cannot be started, 0 for noWait, and -111 on timeout.
            ProcessStartInfo startInfo = new ProcessStartInfo(CmdLine, cmdParams);
            if (workDirectory != null && workDirectory != String.Empty)
            {
                startInfo.WorkingDirectory = workDirectory;
            }

            startInfo.WindowStyle = ProcessWindowStyle.Normal;

            // A fire-and-forget start cannot capture output, so file capture is turned off.
            if (noWait == true)
            {
                writeOutputToFile = "";
            }

            if (writeOutputToFile != "")
            {
                try
                {
                    outStream = TextWriter.Synchronized(new StreamWriter(writeOutputToFile));
                    outStreamOpen = true;
                    // stderr goes to a sibling file named by appending "_err", for example
                    // "log.txt_err".
                    errStream = TextWriter.Synchronized(new StreamWriter(writeOutputToFile + "_err"));
                    errStreamOpen = true;
                }
                catch (IOException e)
                {
                    if (outStreamOpen == true && outStream != null) { outStream.Close(); outStreamOpen = false; }
                    writeOutputToFile = "";
                    ExitInfo = e.Message;
                    return -1;
                }
            }

            // Redirection requires UseShellExecute false; it is enabled only when the output files
            // were opened.
            if (noWait == false && outStreamOpen == true)
            {
                startInfo.RedirectStandardOutput = true;
                startInfo.RedirectStandardError = true;
                startInfo.UseShellExecute = false;
            }

            if (showWindow == false)
            {
                startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            }
            var Proc = new Process();
            Proc.StartInfo = startInfo;

            if (noWait == false && outStreamOpen == true)
            {
                Proc.OutputDataReceived += new DataReceivedEventHandler(OnDataRecieved);
                Proc.ErrorDataReceived += new DataReceivedEventHandler(OnErrDataRecieved);
            }
            try
            {
                Proc.Start();
                if (noWait == false && outStreamOpen == true)
                {
                    streamsEnded = 0;
                    Proc.BeginOutputReadLine();
                    Proc.BeginErrorReadLine();
                    // Stays false until both handlers see the end-of-stream null, so the wait loop
                    // also waits for output to drain after exit.
                    procExited = false;
                }
            }
            catch (Win32Exception e)
            {
                ExitInfo = "File not found " + CmdLine;
                if (outStream != null && outStreamOpen == true)
                {
                    outStream.Flush();
                    Proc.OutputDataReceived -= new DataReceivedEventHandler(OnDataRecieved);
                    outStream.Close();
                    outStreamOpen = false;
                }
                if (errStream != null && errStreamOpen == true)
                {
                    errStream.Flush();
                    Proc.ErrorDataReceived -= new DataReceivedEventHandler(OnErrDataRecieved);
                    errStream.Close();
                    errStreamOpen = false;
                }
                Proc.Dispose();
                return -1;
            }

            if (noWait)
            {
                ExitInfo = "Proces started, not waiting for exit";
                Proc.Dispose();
                return 0;
            }

            // currentSeconds tracks the last seen timer count, so ElapsedTime fires once per tick
            // even though the loop wakes every 10 ms.
            int currentSeconds = 0;
            var statHandler = new StatusChecker();
            TimerCallback tcb = statHandler.CheckStatus;
            // A single args instance is reused and mutated for every ElapsedTime event, so
            // handlers should copy values they want to keep.
            TimeElapsedEventArgs teea = new TimeElapsedEventArgs(currentSeconds);

            // Due time 0 makes the first tick almost immediate, so InvokeCount is 1 at start.
            var stateTimer = new System.Threading.Timer(tcb, null, 0, 1000); //poll every second check status

            do
            {
                Thread.Sleep(10);

                if (statHandler.InvokeCount > currentSeconds)
                {
                    currentSeconds = statHandler.InvokeCount;
                    teea.SecondsElapsed = currentSeconds;
                    teea.TimeElapsed = DateTime.Now - Proc.StartTime;
                    OnTimeElapsed(teea);
                }

                // With maxDurationSeconds 5, the count reaches 6 at about five seconds after start
                // and the loop breaks; 0 disables the limit.
                if (maxDurationSeconds != 0 && currentSeconds > maxDurationSeconds) break;

            } while (Proc.HasExited == false || procExited == false);

            stateTimer.Dispose();

            // Handlers are detached and async reads cancelled before the writers close, so no late
            // line is written to a closed stream.
            if (outStream != null && outStreamOpen == true)
            {
                outStream.Flush();
                Proc.OutputDataReceived -= new DataReceivedEventHandler(OnDataRecieved);
                Proc.CancelOutputRead();
                outStream.Close();
                outStreamOpen = false;
            }
            if (errStream != null && errStreamOpen == true)
            {
                errStream.Flush();
                Proc.ErrorDataReceived -= new DataReceivedEventHandler(OnErrDataRecieved);
                Proc.CancelErrorRead();
                errStream.Close();
                errStreamOpen = false;
            }
            if (Proc.HasExited == true)
            {
                ExitInfo = "Proces exited normally before timeout reached";
                int retCode = Proc.ExitCode;
                Proc.Dispose();
                return retCode;
            }
            else
            {
                ExitInfo = "Proces terminated due to timeout";
                // The still-running process is killed only on the timeout path, followed by the
                // companion processes.
                Proc.Kill();
                Proc.Dispose();

                if (OtherProcessesToBeKilled != null && OtherProcessesToBeKilled.Count > 0)
                    TerminateSpecialProcess(OtherProcessesToBeKilled);

                return -111;
            }
        }

        /// <summary>
        /// Kills every running process whose name starts with any listed name without its
        /// extension, case-insensitively; for example "tool.exe" matches "tool" and "toolbox". Kill
        /// errors, such as access denied or an already exited process, are ignored.
        /// </summary>
        public void TerminateSpecialProcess(List<String> OtherProcessesToBeKilled)
        {
            if (OtherProcessesToBeKilled == null || OtherProcessesToBeKilled.Count == 0) return;

            var procList = Process.GetProcesses();
            foreach (Process p in procList)
            {
                foreach (var exeName in OtherProcessesToBeKilled)
                {
                    if (p.ProcessName.StartsWith(Path.GetFileNameWithoutExtension(exeName), StringComparison.InvariantCultureIgnoreCase))
                    {
                        try
                        {
                            p.Kill();
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes cmdline as the only line of a batch file with a fixed name in the temp folder and
        /// runs it visibly, with no timeout and no output capture. Each call overwrites the same
        /// file, and the result is ShellAndWait's code.
        /// </summary>
        public int BatchExecute(string cmdline)
        {
            // create a bat file in $tmp
            string fullpath = Path.Combine(Path.GetTempPath(), @"_ixvolix_temp.bat");
            
            try
            {
                StreamWriter sw = new StreamWriter(fullpath, false);
                sw.WriteLine(cmdline);
                sw.Close();
            }
            catch (IOException e)
            {
                ExitInfo = "failed to create temporary batch with message " + e.Message;
                return -1;
            }
            int ret = ShellAndWait(fullpath, "", 0, showWindow: true, noWait: false, writeOutputToFile: "", workDirectory: "");

            return ret;
        }
        #endregion

        #region events
        private void OnTimeElapsed(TimeElapsedEventArgs e)
        {
            if (ElapsedTime != null) ElapsedTime(this, e);
        }

        /// <summary>
        /// A null Data marks the end of stdout; the shared counter is incremented atomically, so
        /// whichever of the two handlers ends second sets procExited.
        /// </summary>
        private void OnDataRecieved(object Sender, DataReceivedEventArgs e)
        {
            if (e.Data == null)
            {
                if (Interlocked.Increment(ref streamsEnded) == 2) procExited = true;
            }
			
            if (e.Data != null)
            {
                if (outStream != null && outStreamOpen == true)
                {
                    try
                    {
                        outStream.WriteLine(e.Data);
                    }
                    catch { }
                }

                // Lines are also accumulated in memory with newline terminators; a null OutInfo
                // concatenates as empty on the first line.
                OutInfo += e.Data + Environment.NewLine;
            }
        }

        /// <summary>
        /// Mirrors OnDataRecieved for stderr, using the same end-of-stream counter and accumulating
        /// into ErrInfo.
        /// </summary>
        private void OnErrDataRecieved(object Sender, DataReceivedEventArgs e)
        {
            if (e.Data == null)
            {
                if (Interlocked.Increment(ref streamsEnded) == 2) procExited = true;
            }

            if (e.Data != null)
            {
                if (errStream != null && errStreamOpen == true)
                {
                    try
                    {
                        errStream.WriteLine(e.Data);
                    }
                    catch { }
                }
                
                ErrInfo += e.Data + Environment.NewLine;
            }
        }
        #endregion
    }
	
	public class TimeElapsedEventArgs : EventArgs
    {
        public TimeElapsedEventArgs()
        {
        }

        public TimeElapsedEventArgs(int secondsElapsed)
        {
            SecondsElapsed = secondsElapsed;
        }

        public int SecondsElapsed { set; get; }

        public TimeSpan TimeElapsed { set; get; }
    }
	
	/// <summary>
	/// Counts timer callbacks; ShellAndWait reads InvokeCount as elapsed seconds.
	/// </summary>
	public class StatusChecker
	{
		private int invokeCount;
		public int InvokeCount { get { return invokeCount; } }

	    public StatusChecker()
		{
			invokeCount = 0;
		}

		// This method is called by the timer delegate.
		public void CheckStatus( Object stateInfo) {
			invokeCount++;
		}
    }
}
