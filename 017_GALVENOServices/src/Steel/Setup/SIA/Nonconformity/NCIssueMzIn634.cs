/*
 * Defines a warning-level nonconformity issue whose text is the NCIssueMzIn634 resource string,
 * read again on every access.
 */
namespace GALVENO.Services.Steel.Setup.SIA.Nonconformity
{
   using System;
   using System.Runtime.InteropServices;
   using GALVENO.Services.NonConformity;
   using GALVENO.Services.SteelSetup.Properties;

   [Guid("dd0f99fa-df02-4daa-8fa6-c3476df10a7a")]
   public class NCIssueMzIn634 : NonConformityIssue
   {
      public NCIssueMzIn634()
      {
         this.Severity = NonConformitySeverity.Warning;
      }

      public override string Description
      {
         get
         {
            return Resources.NCIssueMzIn634;
         }
      }

      /// <summary>
      /// typeof(...).GUID yields the Guid attribute's value, so this identifier survives a rename
      /// of the class.
      /// </summary>
      protected override Guid GetMyGuid()
      {
         return typeof(NCIssueMzIn634).GUID;
      }
   }
}
