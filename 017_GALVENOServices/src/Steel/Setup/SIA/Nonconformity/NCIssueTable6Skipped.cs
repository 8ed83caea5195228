/*
 * Defines an error-level nonconformity issue whose message is the NCIssueTable6Skipped resource
 * string.
 */
namespace GALVENO.Services.Steel.Setup.SIA.Nonconformity
{
   using System;
   using System.Runtime.InteropServices;
   using GALVENO.Services.NonConformity;
   using GALVENO.Services.SteelSetup.Properties;

   [Guid("F8F0749A-937E-413C-B249-B1566E96C17D")]
   public class NCIssueTable6Skipped : NonConformityIssue
   {
      public NCIssueTable6Skipped()
      {
         this.Severity = NonConformitySeverity.Error;
      }

      public override string Description
      {
         get
         {
            return Resources.NCIssueTable6Skipped;
         }
      }

      /// <summary>
      /// typeof(...).GUID returns the Guid attribute above, so that attribute is the only source of
      /// this identifier.
      /// </summary>
      protected override Guid GetMyGuid()
      {
         return typeof(NCIssueTable6Skipped).GUID;
      }
   }
}
