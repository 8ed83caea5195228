/*
 * Defines an error-level nonconformity issue whose message is read from the NCIssueUsed634
 * resource each time Description is read.
 */
namespace GALVENO.Services.Steel.Setup.SIA.Nonconformity
{
   using System;
   using System.Runtime.InteropServices;
   using GALVENO.Services.NonConformity;
   using GALVENO.Services.SteelSetup.Properties;

   [Guid("8b5cb115-4de1-4e36-ba0a-9aa1d4c3451c")]
   public class NCIssueUsed634 : NonConformityIssue
   {
      public NCIssueUsed634()
      {
         this.Severity = NonConformitySeverity.Error;
      }

      public override string Description
      {
         get
         {
            return Resources.NCIssueUsed634;
         }
      }

      /// <summary>
      /// Reports the Guid attribute's value, so a rename of the class keeps the same identifier.
      /// </summary>
      protected override Guid GetMyGuid()
      {
         return typeof(NCIssueUsed634).GUID;
      }
   }
}
