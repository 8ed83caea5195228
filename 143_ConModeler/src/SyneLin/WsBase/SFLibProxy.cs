/*
 * Calls into a separately loaded library through reflection. On the first call it finds the
 * directory of the executing assembly, loads the 32-bit or 64-bit file according to the process
 * bitness, creates an instance of a named type and caches it. Every public wrapper passes its
 * arguments to a public static method of the same name and unboxes the result as int.
 */
using System;
using CI.WSTransmitter;
using System.Reflection;
using System.IO;
using System.Xml.Serialization;

namespace SyneLin.WsBase
{
  internal static class SFLibProxy
  {
    private static readonly object padlock = new object();
    /// <summary>
    /// Null until the first InvokeMethod call; after that it holds the instance for the life of the
    /// process.
    /// </summary>
    private static object mySubject = null;
    private static object InvokeMethod(string method, object[] args)
    {
      // Double-checked locking: the outer test skips the lock once loading is done, and the inner
      // test stops a thread that waited on the lock from loading the assembly a second time.
      if (mySubject == null)
      {
        lock (padlock)
        {
          if (mySubject == null)
          {
            var codeBase = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
            // UriBuilder splits a '#' in the path off into Fragment, so joining Path and Fragment
            // and unescaping the result restores directory names that contain '#' or escaped
            // characters.
            var assemblyPath = Path.GetDirectoryName(Uri.UnescapeDataString(codeBase.Path + codeBase.Fragment));
            string dllName = GetStr(() => "Lib.dll");
            string lib = GetStr(() => ".SF");
            string dllName_x64 = GetStr(() => "Lib_x64.dll");

            Assembly assembly;
            // The 64-bit file name differs from the 32-bit one only by its _x64 suffix; the rest
            // of the path is built the same way.
            if (Environment.Is64BitProcess)
              assembly = Assembly.LoadFrom(assemblyPath + GetStr(() => "\\SyneLin") + lib + dllName_x64);
            else
              assembly = Assembly.LoadFrom(assemblyPath + GetStr(() => "\\SyneLin") + lib + dllName);

            mySubject = assembly.CreateInstance(GetStr(() => "SyneLin") + lib + GetStr(() => "Lib"));
          }
        }
      }

      // The methods are looked up as public static, so reflection ignores the instance passed as
      // the target.
      return mySubject.GetType()
                      .GetMethod(method, BindingFlags.Static | BindingFlags.Public)
                      .Invoke(mySubject, args);
    }

    public static int DoInitialize(string product, string ver, string storage)
    {
      // The result is unboxed as int, so a method that returns any other type throws
      // InvalidCastException.
      return (int)InvokeMethod(GetStr(() => "DoInitialize"), new object[] { product, ver, storage });
    }

    public static int DoPhdl_SAC(int arg)
    {
      return (int)InvokeMethod(GetStr(() => "DoPhdl_SAC"), new object[] { arg });
    }

    public static int DoPhdl_StaCS()
    {
      return (int)InvokeMethod(GetStr(() => "DoPhdl_StaCS"), null);
    }

    public static int DoPhdl_StoCS()
    {
      return (int)InvokeMethod(GetStr(() => "DoPhdl_StoCS"), null);
    }

    public static int DoPhdl_SDOTF()
    {
      return (int)InvokeMethod(GetStr(() => "DoPhdl_SDOTF"), null);
    }

    public static int DoPhdl_SDOTFA()
    {
      return (int)InvokeMethod(GetStr(() => "DoPhdl_SDOTFA"), null);
    }

    public static int DoPhdl_RAIW(string msg, bool overwrite)
    {
      return (int)InvokeMethod(GetStr(() => "DoPhdl_RAIW"), new object[] { msg, overwrite });
    }

    public static int DoPhdl_RVLIW(string msg, bool overwrite)
    {
      return (int)InvokeMethod(GetStr(() => "DoPhdl_RVLIW"), new object[] { msg, overwrite });
    }

    public static int DoPhdl_RPLIW(string msg, string name, bool overwrite)
    {
      return (int)InvokeMethod(GetStr(() => "DoPhdl_RPLIW"), new object[] { msg, name, overwrite });
    }

    /// <summary>
    /// Just invokes the delegate and returns its string.
    /// </summary>
    private static string GetStr(Func<string> source)
    {
      return source();
    }
  }
}
