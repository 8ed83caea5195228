/*
 * Keeps a per-user list of process ids in a named memory-mapped region of 20480 bytes, guarded by
 * a named mutex, so that separate running instances of the application can see one another. Each
 * method takes the mutex, opens or reuses the mapping, and reads the whole region as a
 * BinaryFormatter-serialized int array. Methods that change the list zero the region and write the
 * array back before releasing the mutex. Slot 0 of the array is not a process id but a time stored
 * as seconds since 1 January 2000, and TryToSignOut counts only the entries after it.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Principal;
using System.Threading;
using System;
using System.Diagnostics;
using SyneLin.LTools;

namespace PrideZa.Protection {
    internal static class IdeaVerifyRunning {
        /// <summary>
        /// The names of the mapping, mutex, event and message all get the current user's SID
        /// appended by the getters below, so every Windows user gets a separate set of shared
        /// objects.
        /// </summary>
        private const string IdeaVerifyRunningName = "IdeaVerifyRunning";
        private const string IdeaVerifyRunningMutexName = "IdeaVerifyRunningMutex";
        private const string IdeaLicDialogEvent = "IDEA_LIC_DIALOG_EVENT";
        private const string IdeaLicenceChangedMsg = "IdeaLicenceChanged";
        /// <summary>
        /// Created on first use by whichever method runs first and then kept for the life of the
        /// process; it is never disposed here.
        /// </summary>
        private static MemoryMappedFile memoryMappedFile;

        /// <summary>
        /// Returns the SID string of the Windows account running the process, which makes the
        /// shared names per user.
        /// </summary>
        internal static string CurrentUser() {
            return WindowsIdentity.GetCurrent().User.Value;
        }

        internal static string GetIdeaVerifyRunningName() {
            return IdeaVerifyRunningName + CurrentUser();
        }

        internal static string GetIdeaVerifyRunningMutexName() {
            return IdeaVerifyRunningMutexName + CurrentUser();
        }

        internal static string GetIdeaLicDialogEventName() {
            return IdeaLicDialogEvent + CurrentUser();
        }

        internal static string GetIdeaLicenceChangedMsg() {
            return IdeaLicenceChangedMsg + CurrentUser();
        }

        internal static void WriteAppToList() {
            // Every read-modify-write of the region is done while holding this named mutex, so
            // concurrent instances of the same user never interleave their updates.
            Mutex mutex = new Mutex(false, GetIdeaVerifyRunningMutexName(), out _);
            mutex.WaitOne();

            if (memoryMappedFile == null) {
                memoryMappedFile = MemoryMappedFile.CreateOrOpen(GetIdeaVerifyRunningName(), 20480);
            }
            MemoryMappedViewStream stream = memoryMappedFile.CreateViewStream();
            BinaryFormatter formatter = new BinaryFormatter();

            object data = null;
            // An all-zero region means nothing has been written yet; unreadable content is
            // ignored, so data stays null and is treated as an empty list.
            if (!IsEmptyStream(stream)) {
                try {
                    data = formatter.Deserialize(stream);
                } catch { }
            }

            // If a read failed, this starts a fresh list, which drops the previously registered
            // ids and the stored time. Content of another serialized type would make the cast
            // throw.
            int[] pids = (int[])data ?? Array.Empty<int>();
            List<int> list = new List<int>(pids);
            // Reserves slot 0 for the check time when the list is new. Example: an empty region
            // with pid 4120 becomes [0, 4120].
            if (list.Count == 0) {
                list.Add(0);
            }
            list.Add(Process.GetCurrentProcess().Id);

            pids = list.ToArray();

            // Deserialize moved the stream forward, so it is rewound before the region is cleared.
            stream.Seek(0, SeekOrigin.Begin);
            // Zeroes the view up to its last byte so no bytes from a longer earlier array remain
            // after the new, shorter one; IsEmptyStream relies on those zeros.
            stream.Write(new byte[20480], 0, (int)stream.Length - 1);

            stream.Seek(0, SeekOrigin.Begin);
            formatter.Serialize(stream, pids);
            stream.Flush();

            stream.Dispose();
            mutex.ReleaseMutex();

            // Needs a running WPF Application. Each call appends another id entry and subscribes
            // another Exit handler, and that handler removes this process's id when the
            // application exits.
            System.Windows.Application.Current.Exit += (sender, args) =>
        {
                RemoveAppFromList();
            };
        }

        internal static void RemoveAppFromList() {
            Mutex mutex = new Mutex(false, GetIdeaVerifyRunningMutexName(), out _);
            mutex.WaitOne();

            if (memoryMappedFile == null) {
                memoryMappedFile = MemoryMappedFile.CreateOrOpen(GetIdeaVerifyRunningName(), 20480);
            }
            MemoryMappedViewStream stream = memoryMappedFile.CreateViewStream();
            BinaryFormatter formatter = new BinaryFormatter();

            object data = null;
            if (!IsEmptyStream(stream)) {
                try {
                    data = formatter.Deserialize(stream);
                } catch { }
            }

            // When there is no readable list, the region is left untouched.
            if (data != null) {
                int[] pids = (int[])data;

                List<int> list = new List<int>(pids);
                // Removes only the first entry equal to this process id; if none is found, the
                // unchanged list is still written back.
                list.Remove(Process.GetCurrentProcess().Id);

                pids = list.ToArray();

                stream.Seek(0, SeekOrigin.Begin);
                stream.Write(new byte[20480], 0, (int)stream.Length - 1);

                stream.Seek(0, SeekOrigin.Begin);
                formatter.Serialize(stream, pids);
                stream.Flush();
            }

            stream.Dispose();
            mutex.ReleaseMutex();
        }

        internal static bool TryToSignOut(int maxNumberOfApp, ref ModuleStatus status) {
            bool signedOut = false;
            // Only an authenticated session that does not use keep-me-signed-in is considered for
            // sign-out.
            if (status != null && status.IsAuthenticationSignIn() && !status.IsKeepMeSignedEnabled()) {
                Mutex mutex = new Mutex(false, GetIdeaVerifyRunningMutexName(), out _);
                mutex.WaitOne();

                if (memoryMappedFile == null) {
                    memoryMappedFile = MemoryMappedFile.CreateOrOpen(GetIdeaVerifyRunningName(), 20480);
                }
                MemoryMappedViewStream stream = memoryMappedFile.CreateViewStream();
                BinaryFormatter formatter = new BinaryFormatter();

                object data = null;
                if (!IsEmptyStream(stream)) {
                    try {
                        data = formatter.Deserialize(stream);
                    } catch { }
                }

                int[] pids = (int[])data ?? Array.Empty<int>();
                List<int> list = new List<int>(pids);
                // Slot 0 is the time entry, so this counts the registered processes. Example: [t,
                // 1200, 3400] gives 2, an empty region gives -1.
                int allocatedLicence = list.Count - 1;

                stream.Dispose();

                // The licence is returned while the mutex is still held. Example: with 2
                // registered ids, a limit of 1 keeps the session signed in and a limit of 2 signs
                // it out.
                if (allocatedLicence <= maxNumberOfApp) {
                    status.ReturnLicense();
                    status.SetAuthenticationSignOut();
                    signedOut = true;
                }

                mutex.ReleaseMutex();
            }

            return signedOut;
        }

        internal static DateTime GetNextLicenceCheck() {
            DateTime dt = DateTime.Now;
            Mutex mutex = new Mutex(false, GetIdeaVerifyRunningMutexName(), out _);
            mutex.WaitOne();

            if (memoryMappedFile == null) {
                memoryMappedFile = MemoryMappedFile.CreateOrOpen(GetIdeaVerifyRunningName(), 20480);
            }
            MemoryMappedViewStream stream = memoryMappedFile.CreateViewStream();
            BinaryFormatter formatter = new BinaryFormatter();

            object data = null;
            if (!IsEmptyStream(stream)) {
                try {
                    data = formatter.Deserialize(stream);
                } catch { }
            }

            int[] pids = (int[])data ?? Array.Empty<int>();
            List<int> list = new List<int>(pids);
            // Returns DateTime.Now when nothing is stored. The placeholder 0 written by
            // WriteAppToList reads back as 1 January 2000.
            if (list.Count > 0) {
                long lastDateMinutes = list[0];
                // One second is 10,000,000 ticks, so the stored number counts seconds. Example: 60
                // becomes 600,000,000 ticks, which is 00:01:00 on 1 January 2000.
                lastDateMinutes *= 10000000L;
                DateTime rootDate = new DateTime(2000, 1, 1);
                dt = new DateTime(rootDate.Ticks + lastDateMinutes);
            }

            stream.Dispose();
            mutex.ReleaseMutex();

            return dt;
        }

        internal static void SetNextLicenceCheck(DateTime dt) {
            Mutex mutex = new Mutex(false, GetIdeaVerifyRunningMutexName(), out _);
            mutex.WaitOne();

            if (memoryMappedFile == null) {
                memoryMappedFile = MemoryMappedFile.CreateOrOpen(GetIdeaVerifyRunningName(), 20480);
            }
            MemoryMappedViewStream stream = memoryMappedFile.CreateViewStream();
            BinaryFormatter formatter = new BinaryFormatter();

            object data = null;
            if (!IsEmptyStream(stream)) {
                try {
                    data = formatter.Deserialize(stream);
                } catch { }
            }

            int[] pids = (int[])data ?? Array.Empty<int>();
            DateTime rootDate = new DateTime(2000, 1, 1);
            // Truncates to whole seconds. An int holds about 68 years of seconds after 2000, and
            // dates before 2000 become negative.
            long minutes = (dt.Ticks - rootDate.Ticks) / 10000000L;
            List<int> list = new List<int>(pids);
            // Overwrites only slot 0 and keeps all process ids. An empty list gets the time as its
            // sole entry.
            if (list.Count > 0) {
                list[0] = (int)minutes;
            } else {
                list.Add((int)minutes);
            }

            pids = list.ToArray();

            stream.Seek(0, SeekOrigin.Begin);
            stream.Write(new byte[20480], 0, (int)stream.Length - 1);

            stream.Seek(0, SeekOrigin.Begin);
            formatter.Serialize(stream, pids);
            stream.Flush();

            stream.Dispose();
            mutex.ReleaseMutex();
        }

        /// <summary>
        /// Reads from the current position to the end without stopping at the first zero, then
        /// restores the position so the caller can deserialize from the same place. A stream with
        /// no remaining bytes counts as empty.
        /// </summary>
        private static bool IsEmptyStream(Stream stream) {
            // Save the original position of the stream.
            long position = stream.Position;

            // Read all bytes from the stream.
            int bytesRead;
            while ((bytesRead = stream.ReadByte()) != -1) {
                // If we find a non-zero byte, the stream is not empty.
                if (bytesRead != 0) {
                    // Reset the stream position to its original value.
                    stream.Seek(position, SeekOrigin.Begin);

                    return false;
                }
            }

            // Reset the stream position to its original value.
            stream.Seek(position, SeekOrigin.Begin);

            return true;
        }
    }
}
