/*
 * Defines an error-level nonconformity issue whose description comes from the
 * NCIssueMzLimitNotExceeded resource and whose identity is its Guid attribute.
 */
namespace GALVENO.Services.Steel.Setup.SIA.Nonconformity
{
   using System;
   using System.Runtime.InteropServices;
   using GALVENO.Services.NonConformity;
   using GALVENO.Services.SteelSetup.Properties;

   [Guid("5DDBD918-87C9-4B8D-990B-C618299AB379")]
   public class NCIssueMzLimitNotExceeded : NonConformityIssue
   {
      public NCIssueMzLimitNotExceeded()
      {
         this.Severity = NonConformitySeverity.Error;
      }

      public override string Description
      {
         get
         {
            return Resources.NCIssueMzLimitNotExceeded;
         }
      }

      /// <summary>
      /// Because the value comes from the attribute, editing that attribute changes the identifier
      /// this method reports.
      /// </summary>
      protected override Guid GetMyGuid()
      {
         return typeof(NCIssueMzLimitNotExceeded).GUID;
      }
   }
}
