/*
 * Defines a fatal-level nonconformity issue whose description is the NCIssueCheckOfNUMember
 * resource string.
 */
namespace GALVENO.Services.Steel.Setup.SIA.Nonconformity
{
   using System;
   using System.Runtime.InteropServices;
   using GALVENO.Services.NonConformity;
   using GALVENO.Services.SteelSetup.Properties;

   [Guid("ae461dc1-9919-4090-b10e-fbbe96eed49f")]
   public class NCIssueCheckOfNUMember : NonConformityIssue
   {
      public NCIssueCheckOfNUMember()
      {
         // The constructor is the only place this class assigns Severity, so every new instance
         // starts as Fatal.
         this.Severity = NonConformitySeverity.Fatal;
      }

      public override string Description
      {
         get
         {
            return Resources.NCIssueCheckOfNUMember;
         }
      }

      protected override Guid GetMyGuid()
      {
         return typeof(NCIssueCheckOfNUMember).GUID;
      }
   }
}
