/*
 * Defines an error-level nonconformity issue whose message is read from the NCIssue634Skipped
 * resource each time Description is read.
 */
namespace GALVENO.Services.Steel.Setup.SIA.Nonconformity
{
   using System;
   using System.Runtime.InteropServices;
   using GALVENO.Services.NonConformity;
   using GALVENO.Services.SteelSetup.Properties;

   [Guid("0D6A8AE8-7832-4C17-A5D3-63BA9869C933")]
   public class NCIssue634Skipped : NonConformityIssue
   {
      public NCIssue634Skipped()
      {
         this.Severity = NonConformitySeverity.Error;
      }

      public override string Description
      {
         get
         {
            return Resources.NCIssue634Skipped;
         }
      }

      /// <summary>
      /// Reports the Guid attribute's value through typeof, so renaming the class leaves the
      /// reported identifier unchanged.
      /// </summary>
      protected override Guid GetMyGuid()
      {
         return typeof(NCIssue634Skipped).GUID;
      }
   }
}
