/*
 * Forwards a fixed set of integer-returning calls to one shared object that is built on first use.
 * CallMethod creates that object under a lock from an assembly located relative to the running
 * program, choosing between two file name parts by a boolean check. Every later call resolves a
 * public static method by name and invokes it with the given arguments. The public Do methods
 * differ only in the method name they look up and the arguments they pack, and each unboxes the
 * result as an int.
 */
using System;
using System.Windows;
using System.Reflection;

namespace CssModeler
{
    internal static class DatabaseInfo
    {
        /// <summary>
        /// Built once and then shared by every call; null means not yet created.
        /// </summary>
        private static object licenseInstance;
        /// <summary>
        /// Lock object that serialises the one-time creation of licenseInstance.
        /// </summary>
        private static readonly object syncRoot = ContextEventArgs.AllocateCommand();

        /// <summary>
        /// Creates licenseInstance on first use, then resolves methodName with public static
        /// binding flags and invokes it with licenseInstance and args; args is null for methods
        /// without parameters.
        /// </summary>
        private static object CallMethod(string methodName, object[] args)
        {
            // Unlocked check so calls after creation skip the lock.
            if (licenseInstance == null)
            {
                object lockObject = syncRoot;
                bool lockTaken = false;
                try
                {
                    // Sets lockTaken only once the lock is held, so the finally block releases it
                    // only when it was taken, even if acquiring throws.
                    CommandResolver.AllocateCommand(lockObject, ref lockTaken);
                    // Checked again inside the lock because another thread may have created the
                    // instance while this one waited, which would otherwise build it twice.
                    if (licenseInstance == null)
                    {
                        // The directory of the running program's location is computed first; the
                        // assembly path is built from it.
                        UriBuilder location = DiskResolver.AllocateCommand(OptionsLoader.AllocateCommand(WindowOptions.AllocateCommand()));
                        string directory = ProcessResolver.AllocateCommand(FormConverter.AllocateCommand(DriveSite.AllocateCommand(StreamProvider.AllocateCommand(location), MenuItemInvoker.AllocateCommand(location))));
                        string otherName = GetString(() => AssemblyManager.AllocateCommand(142));
                        string separator = GetString(() => AssemblyManager.AllocateCommand(157));
                        string preferredName = GetString(() => AssemblyManager.AllocateCommand(164));
                        Assembly assembly;
                        // Both branches build the same path except for the last name part:
                        // preferredName when the check is true, otherName otherwise.
                        if (DriveLayout.AllocateCommand())
                        {
                            assembly = GroupManager.AllocateCommand(MethodEditor.AllocateCommand(directory, GetString(() => AssemblyManager.AllocateCommand(187)),
                                                                    separator, preferredName));
                        }
                        else
                        {
                            assembly = GroupManager.AllocateCommand(MethodEditor.AllocateCommand(directory, GetString(() => AssemblyManager.AllocateCommand(187)),
                                                                    separator, otherName));
                        }

                        // Assigned last, so licenseInstance stays null if any earlier step throws,
                        // and the next call tries again.
                        licenseInstance = MenuItemResolver.AllocateCommand(assembly, StreamOptions.AllocateCommand(GetString(() => AssemblyManager.AllocateCommand(202)),
                                                                    separator, GetString(() => AssemblyManager.AllocateCommand(215))));
                    }
                }
                finally
                {
                    // Releases the lock only if it was acquired.
                    if (lockTaken)
                    {
                        ComponentService.AllocateCommand(lockObject);
                    }
                }
            }

            // A null or non-int result makes the (int) unboxing in the public callers throw.
            return OutlineList.AllocateCommand(PartitionConverter.AllocateCommand(BitmapTree.AllocateCommand(licenseInstance), methodName, BindingFlags.Static | BindingFlags.Public), licenseInstance, args);
        }

        /// <summary>
        /// Passes product, ver and storage in that order; the returned code is unboxed from the
        /// invoked method's result.
        /// </summary>
        public static int DoInitialize(string product, string ver, string storage)
        {
            return (int)CallMethod(GetString(() => AssemblyManager.AllocateCommand(222)), new object[] { product, ver, storage });
        }

        public static int DoPhdl_SAC(int arg)
        {
            return (int)CallMethod(GetString(() => AssemblyManager.AllocateCommand(247)), new object[] { arg });
        }

        public static int DoPhdl_StaCS()
        {
            return (int)CallMethod(GetString(() => AssemblyManager.AllocateCommand(268)), (object[])null);
        }

        public static int DoPhdl_StoCS()
        {
            return (int)CallMethod(GetString(() => AssemblyManager.AllocateCommand(293)), (object[])null);
        }

        public static int DoPhdl_SDOTF()
        {
            return (int)CallMethod(GetString(() => AssemblyManager.AllocateCommand(318)), (object[])null);
        }

        public static int DoPhdl_SDOTFA()
        {
            return (int)CallMethod(GetString(() => AssemblyManager.AllocateCommand(343)), (object[])null);
        }

        public static int DoPhdl_RAIW(string msg, bool overwrite)
        {
            return (int)CallMethod(GetString(() => AssemblyManager.AllocateCommand(370)), new object[] { msg, overwrite });
        }

        public static int DoPhdl_RVLIW(string msg, bool overwrite)
        {
            return (int)CallMethod(GetString(() => AssemblyManager.AllocateCommand(393)), new object[] { msg, overwrite });
        }

        public static int DoPhdl_RPLIW(string msg, string name, bool overwrite)
        {
            return (int)CallMethod(GetString(() => AssemblyManager.AllocateCommand(418)), new object[] { msg, name, overwrite });
        }

        /// <summary>
        /// Takes a delegate so the string is produced only when this wrapper evaluates it.
        /// </summary>
        private static string GetString(Func<string> getter)
        {
            return BuilderLoader.AllocateCommand(getter);
        }
    }
}
