using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Principal;
using System.Threading;
using System.Windows;
using System.IO;
using System.IO.MemoryMappedFiles;

namespace PrideZa.Protection
{

   /// <summary>
   /// A helper that notifies linked applications that an application instance is running.
   /// The list of running instances is unique for a user.
   /// </summary>
   internal static class IdeaVerifyRunning
   {
      /// <summary>
      /// An identifier of the file mapping object.
      /// https://msdn.microsoft.com/en-us/library/aa366551(VS.85).aspx
      /// The new file mapping object is backed by the operating system paging file.
      /// </summary>
      private const string IdeaVerifyRunningName = "IdeaVerifyRunning";

      /// <summary>
      /// Mutex that controls writing and reading to shared memory.
      /// </summary>
      private const string IdeaVerifyRunningMutexName = "IdeaVerifyRunningMutex";

      /// <summary>
      /// Id of the dialog of application.
      /// </summary>
      private const string IdeaLicDialogEvent = "IDEA_LIC_DIALOG_EVENT";

      /// <summary>
      /// A message sent to all running instances of the application when a license part was changed.
      /// </summary>
      private const string IdeaLicenceChangedMsg = "IdeaLicenceChanged";
      
      /// <summary>
      /// Current MemoryMappedFile.
      /// </summary>
      private static MemoryMappedFile memoryMappedFile = null;

      /// <summary>
      /// Returns Identity.Name.
      /// </summary>
      /// <returns>Name.</returns>
      internal static string CurrentUser()
      {
         // Upper-casing makes user names that differ only by letter case map to the same mapping,
         // mutex and event names.
         return WindowsIdentity.GetCurrent().Name.ToUpper();
      }

      /// <summary>
      /// Returns shared memory name.
      /// </summary>
      /// <returns>Name.</returns>
      internal static string GetIdeaVerifyRunningName()
      {
         // Appending the user name gives each user a separate list while all processes of that
         // user share one.
         return string.Format("{0}{1}", IdeaVerifyRunningName, CurrentUser());
      }

      /// <summary>
      /// Returns mutex name.
      /// </summary>
      /// <returns>Name.</returns>
      internal static string GetIdeaVerifyRunningMutexName()
      {
         return string.Format("{0}{1}", IdeaVerifyRunningMutexName, CurrentUser());
      }

      /// <summary>
      /// Returns Event name.
      /// </summary>
      /// <returns>Name.</returns>
      internal static string GetIdeaLicDialogEventName()
      {
         return string.Format("{0}{1}", IdeaLicDialogEvent, CurrentUser());
      }
      
      /// <summary>
      /// Returns Event name.
      /// </summary>
      /// <returns>Name.</returns>
      internal static string GetIdeaLicenceChangedMsg()
      {
         return string.Format("{0}{1}", IdeaLicenceChangedMsg, CurrentUser());
      }

      /// <summary>
      /// Write background task to shared memory.
      /// </summary>
      internal static void WriteAppToList()
      {
         bool createdNew;
         // Every method here takes this same named mutex around its whole read-modify-write, so
         // processes never interleave updates to the list.
         Mutex mutex = new Mutex(false, GetIdeaVerifyRunningMutexName(), out createdNew);
         var m = mutex.WaitOne();

         if (memoryMappedFile == null)
         {
            // All processes ask for the same 20480-byte mapping; the first creates it zero-filled,
            // the others open it. The static field keeps a handle open, and a paging-file mapping
            // lasts only while some process holds one.
            memoryMappedFile = MemoryMappedFile.CreateOrOpen(GetIdeaVerifyRunningName(), 1024*20);
         }

         var stream = memoryMappedFile.CreateViewStream();
         BinaryFormatter bf = new BinaryFormatter();
         bf.Binder = new PidListBinder();

         object o = null;
         // A fresh mapping holds only zeros, which would not deserialize. Any failed read,
         // including a type refused by the binder, is treated as an empty list.
         if (!IsEmptyStream(stream))
         {
            try
            {
               o = bf.Deserialize(stream);
            }
            catch
            {
            }
         }

         int[] pid = o == null ? Array.Empty<int>() : (int[])o;
         var pids = new List<int>(pid);

         // Slot 0 is reserved for the next licence check, so an empty list first gets a
         // placeholder. For example, an empty list becomes [0, pid].
         if (pids.Count == 0)
         {
            pids.Add(0);
         }

         // Calling this twice adds the id twice, and RemoveAppFromList removes only one
         // occurrence.
         pids.Add(System.Diagnostics.Process.GetCurrentProcess().Id);

         pid = pids.ToArray();

         stream.Seek(0, SeekOrigin.Begin);
         // Zeroing the view first keeps no bytes from a longer earlier list after a shorter one is
         // written.
         stream.Write(new byte[1024 * 20], 0, (int)stream.Length - 1);
         stream.Seek(0, SeekOrigin.Begin);

         // Each entry takes four bytes plus a fixed header, so the whole list must fit in the
         // 20480-byte view.
         bf.Serialize(stream, pid);

         stream.Flush();

         stream.Close();

         mutex.ReleaseMutex();

         // Needs a running WPF Application. The id is removed only when Exit is raised; a process
         // that ends without it leaves its id in the list.
         Application.Current.Exit += (sender, args) =>
            {
               RemoveAppFromList();
            };
      }

      /// <summary>
      /// Remove task from shared memory.
      /// </summary>
      internal static void RemoveAppFromList()
      {
         bool createdNew;
         Mutex mutex = new System.Threading.Mutex(false, GetIdeaVerifyRunningMutexName(), out createdNew);
         var m = mutex.WaitOne();

         if (memoryMappedFile == null)
         {
            memoryMappedFile = MemoryMappedFile.CreateOrOpen(GetIdeaVerifyRunningName(), 1024 * 20);
         }

         MemoryMappedViewStream memoryMappedViewStream = memoryMappedFile.CreateViewStream();
         var bf = new BinaryFormatter();
         bf.Binder = new PidListBinder();

         object o = null;
         if (!IsEmptyStream(memoryMappedViewStream))
         {
            try
            {
               o = bf.Deserialize(memoryMappedViewStream);
            }
            catch
            {
            }
         }

         // With no readable list there is nothing to remove, and the mapping is left as it is.
         if (o != null)
         {
            int[] pid = (int[])o;
            List<int> pids = new List<int>(pid);

            pids.Remove(System.Diagnostics.Process.GetCurrentProcess().Id);

            pid = pids.ToArray();

            memoryMappedViewStream.Seek(0, SeekOrigin.Begin);
            //set all region to 0
            memoryMappedViewStream.Write(new byte[1024 * 20], 0, (int)memoryMappedViewStream.Length - 1);
            memoryMappedViewStream.Seek(0, SeekOrigin.Begin);
            bf.Serialize(memoryMappedViewStream, pid);
            memoryMappedViewStream.Flush();
         }

         memoryMappedViewStream.Close();

         mutex.ReleaseMutex();
      }

      /// <summary>
      /// Try Sign Out.
      /// </summary>
      /// <param name="maxNumberOfApp">Max number of app.</param>
      /// <param name="status">The status of support.</param>
      /// <returns>Result of check.</returns>
      internal static bool TryToSignOut(int maxNumberOfApp, ref StatusManager status)
      {
         bool check = false;
         
         // Runs only while the check is verified and not yet released by sign-out, so it succeeds
         // at most once until the flags change.
         if (status != null && status.IsPackedVerified() && !status.IsPackedVerifiedFromSignOut())
         {
            bool createdNew;
            Mutex mutex = new System.Threading.Mutex(false, GetIdeaVerifyRunningMutexName(), out createdNew);
            var m = mutex.WaitOne();

            if (memoryMappedFile == null)
            {
               memoryMappedFile = MemoryMappedFile.CreateOrOpen(GetIdeaVerifyRunningName(), 1024 * 20);
            }

            MemoryMappedViewStream memoryMappedViewStream = memoryMappedFile.CreateViewStream();
            var bf = new BinaryFormatter();
            bf.Binder = new PidListBinder();

            object o = null;
            if (!IsEmptyStream(memoryMappedViewStream))
            {
               try
               {
                  o = bf.Deserialize(memoryMappedViewStream);
               }
               catch
               {
               }
            }
            
            int[] pid = o == null ? Array.Empty<int>() : (int[])o;

            // the first item holds the next licence check, the rest are running applications
            var runningApps = new List<int>(pid).Count - 1;

            memoryMappedViewStream.Close();

            // The count includes the calling process if it registered itself, so a limit of 1
            // releases when only the caller remains.
            if (runningApps <= maxNumberOfApp)
            {
               // Setting the sign-out flag makes later calls return false.
               status.ResetPackedVerified();
               status.SetPackedVerifiedFromSignOut();
               check = true;
            }

            mutex.ReleaseMutex();
         }

         return check;
      }

      /// <summary>
      /// Returns the time of the next licence check stored in shared memory.
      /// </summary>
      /// <returns>Time of the next check.</returns>
      internal static DateTime GetNextLicenceCheck()
      {
         // Returned unchanged when the list is empty.
         DateTime nextCheck = DateTime.Now;

         bool createdNew;
         Mutex mutex = new System.Threading.Mutex(false, GetIdeaVerifyRunningMutexName(), out createdNew);
         var m = mutex.WaitOne();

         if (memoryMappedFile == null)
         {
            memoryMappedFile = MemoryMappedFile.CreateOrOpen(GetIdeaVerifyRunningName(), 1024 * 20);
         }

         MemoryMappedViewStream memoryMappedViewStream = memoryMappedFile.CreateViewStream();
         var bf = new BinaryFormatter();
         bf.Binder = new PidListBinder();

         object o = null;
         if (!IsEmptyStream(memoryMappedViewStream))
         {
            try
            {
               o = bf.Deserialize(memoryMappedViewStream);
            }
            catch
            {
            }
         }

         int[] pid = o == null ? Array.Empty<int>() : (int[])o;
         var pids = new List<int>(pid);

         if (pids.Count > 0)
         {
            // seconds since 1.1.2000
            long ticks = pids[0];
            // One second is 10,000,000 ticks, so 86400 gives one day after the start. The
            // placeholder 0 gives the start itself, which is earlier than now.
            ticks *= 10000000L;
            var start = new DateTime(2000, 1, 1);
            // The result has an unspecified kind, and no time-zone conversion happens in either
            // direction.
            nextCheck = new DateTime(start.Ticks + ticks);
         }

         memoryMappedViewStream.Close();

         mutex.ReleaseMutex();

         return nextCheck;
      }

      /// <summary>
      /// Stores the time of the next licence check to shared memory.
      /// </summary>
      /// <param name="dt">Time of the next check.</param>
      internal static void SetNextLicenceCheck(DateTime dt)
      {
         bool createdNew;
         Mutex mutex = new System.Threading.Mutex(false, GetIdeaVerifyRunningMutexName(), out createdNew);
         var m = mutex.WaitOne();

         if (memoryMappedFile == null)
         {
            memoryMappedFile = MemoryMappedFile.CreateOrOpen(GetIdeaVerifyRunningName(), 1024 * 20);
         }

         MemoryMappedViewStream memoryMappedViewStream = memoryMappedFile.CreateViewStream();
         var bf = new BinaryFormatter();
         bf.Binder = new PidListBinder();

         object o = null;
         if (!IsEmptyStream(memoryMappedViewStream))
         {
            try
            {
               o = bf.Deserialize(memoryMappedViewStream);
            }
            catch
            {
            }
         }

         int[] pid = o == null ? Array.Empty<int>() : (int[])o;

         // seconds since 1.1.2000
         var start = new DateTime(2000, 1, 1);
         // Integer division drops fractions of a second: 1.5 s after the start is stored as 1.
         long seconds = dt.Ticks - start.Ticks;
         seconds /= 10000000L;

         var pids = new List<int>(pid);
         if (pids.Count > 0)
         {
            // An int of seconds spans about 68 years after the start. Earlier times give negative
            // values.
            pids[0] = (int)seconds;
         }
         else
         {
            // An empty list takes the time as slot 0, and ids added later follow it.
            pids.Add((int)seconds);
         }

         pid = pids.ToArray();

         memoryMappedViewStream.Seek(0, SeekOrigin.Begin);
         memoryMappedViewStream.Write(new byte[1024 * 20], 0, (int)memoryMappedViewStream.Length - 1);
         memoryMappedViewStream.Seek(0, SeekOrigin.Begin);
         bf.Serialize(memoryMappedViewStream, pid);
         memoryMappedViewStream.Flush();

         memoryMappedViewStream.Close();

         mutex.ReleaseMutex();
      }

      /// <summary>
      /// Checks whether the stream contains only zero bytes. The position of the stream is kept.
      /// </summary>
      /// <param name="stream">The stream.</param>
      /// <returns>True if the stream is empty.</returns>
      private static bool IsEmptyStream(Stream stream)
      {
         long position = stream.Position;

         // Reads up to the end of the view, so every byte is checked on each call.
         int value = stream.ReadByte();
         while (value != -1)
         {
            if (value != 0)
            {
               stream.Seek(position, SeekOrigin.Begin);
               return false;
            }

            value = stream.ReadByte();
         }

         stream.Seek(position, SeekOrigin.Begin);
         return true;
      }

      /// <summary>
      /// Allows only the list of process ids to be read from shared memory.
      /// </summary>
      private sealed class PidListBinder : SerializationBinder
      {
         public override Type BindToType(string assemblyName, string typeName)
         {
            // The assembly name is ignored. Only an int array is accepted.
            if (typeName == typeof(int[]).FullName)
            {
               return typeof(int[]);
            }

            throw new SerializationException("Unexpected type in shared memory.");
         }
      }
   }
}
