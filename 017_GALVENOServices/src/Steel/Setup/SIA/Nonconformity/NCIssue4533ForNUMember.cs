/*
 * Defines one warning-level nonconformity issue whose description is read from the SteelSetup
 * resources.
 */
namespace GALVENO.Services.Steel.Setup.SIA.Nonconformity
{
   using System;
   using System.Runtime.InteropServices;
   using GALVENO.Services.NonConformity;
   using GALVENO.Services.SteelSetup.Properties;

   [Guid("da21e56c-6834-4192-8557-2604f86ac674")]
   public class NCIssue4533ForNUMember : NonConformityIssue
   {
      public NCIssue4533ForNUMember()
      {
         this.Severity = NonConformitySeverity.Warning;
      }

      public override string Description
      {
         get
         {
            return Resources.NCIssue4533ForNUMember;
         }
      }

      /// <summary>
      /// typeof(...).GUID returns the value of the Guid attribute above, so that attribute alone
      /// fixes the identifier reported here.
      /// </summary>
      protected override Guid GetMyGuid()
      {
         return typeof(NCIssue4533ForNUMember).GUID;
      }
   }
}
