using System;
using System.Collections.Generic;

namespace PrideZa.Protection.Nalpeiron
{
   /// <summary>
   /// Helper class for converting status codes to user friendly messages.
   /// </summary>
   internal static class ErrorMessageHelper
   {
      /// <summary>
      /// A severity of supported errors codes.
      /// </summary>
      internal enum Severity
      {
         /// <summary>
         /// Critical.
         /// </summary>
         Critical,

         /// <summary>
         /// Error.
         /// </summary>
         Error,

         /// <summary>
         /// Warning.
         /// </summary>
         Warning,

         /// <summary>
         /// Information.
         /// </summary>
         Information,

         /// <summary>
         /// Debug.
         /// </summary>
         Debug,

         /// <summary>
         /// Trace.
         /// </summary>
         Trace,
      }

      /// <summary>
      /// Dictionary of user friendly messages.
      /// </summary>
      private static Dictionary<int, Tuple<Severity, string>> messages;

      internal static int GetHashCode(string errorMessage)
      {
         // string.GetHashCode is not guaranteed stable across runtimes or process bitness, so its
         // result should not be stored or compared between processes. A null argument throws.
         return errorMessage.GetHashCode();
      }

      /// <summary>
      /// Returns a user friendly message for the given status code.
      /// </summary>
      /// <param name="exitCode">The error code.</param>
      /// <returns>A user friendly message.</returns>
      internal static string GetUserMessage(int exitCode)
      {
         // Lazy and unsynchronised: two threads may both build the dictionary, but each builds the
         // same contents.
         InitMessages();
         Tuple<Severity, string> tuple;
         if (messages.TryGetValue(exitCode, out tuple))
         {
            var formatter = new MessageFormatter();
            // Only known codes get the resource prefix.
            return string.Concat(Resources.SupportLicenceErrorPrefix, formatter.Format(tuple.Item2, 25, '\0'));
         }

         // Unknown codes get this fixed text with no prefix.
         return "Support licence error";
      }

      /// <summary>
      /// Returns a severity for the given exit code.
      /// </summary>
      /// <param name="exitCode">The error code.</param>
      /// <returns>Severity message.</returns>
      internal static Severity? GetSeverityMessage(int exitCode)
      {
         InitMessages();
         Tuple<Severity, string> tuple;
         if (messages.TryGetValue(exitCode, out tuple))
         {
            return tuple.Item1;
         }

         // Null means the code is unknown. Known codes include successes marked Information, so a
         // non-null result does not mean a failure.
         return null;
      }

      /// <summary>
      /// Initialize dictionary of messages.
      /// </summary>
      private static void InitMessages()
      {
         if (messages != null)
         {
            return;
         }

         // A repeated key here would throw on first use, so each code must appear once. Several
         // codes may share a text.
         var dic = new Dictionary<int, Tuple<Severity, string>>
         {
            { -260007551, Tuple.Create(Severity.Error, "A problem was encountered in a property value in a call to one of the other Nalpeiron library functions.") },
            { 269678038, Tuple.Create(Severity.Information, "The activation process was successful.") },
            { 1685651705, Tuple.Create(Severity.Error, "There is a problem with the encoding of the Date/Time value in the license file. This could be caused by a Date/Time value specified in an unsupported format in the license file.") },
            { -1000616430, Tuple.Create(Severity.Information, "Everything is OK. No errors were detected.") },
            { -1609701163, Tuple.Create(Severity.Information, "The activation file supplied to NALPEIRON_ImportActivationFile has expired.") },
            { 915063231, Tuple.Create(Severity.Information, "The status code is OK; however, the library produced a warning message.") },
            { 1762439850, Tuple.Create(Severity.Information, "The status code is OK; however, the library produced a warning message.") },
            { 1267698466, Tuple.Create(Severity.Error, "The running application was not found in the application definitions file, licdef.xml.") },
            { -767493959, Tuple.Create(Severity.Error, "The status code is OK; however, the library produced an error message.") },
            { 991363074, Tuple.Create(Severity.Error, "The status code is OK; however, the library produced an error message.") },
            { 1395555978, Tuple.Create(Severity.Information, "The node-locked license was removed from the system by calling the NALPEIRON_RemoveProductKey() function. In this case, the call to NALPEIRON_RemoveProductKey() removed licenses installed both locally and in the NALPEIRON License Server, if applicable.") },
         };

         // Assigned only after the dictionary is fully built, so callers never see it partly
         // filled.
         messages = dic;
      }
   }
}
