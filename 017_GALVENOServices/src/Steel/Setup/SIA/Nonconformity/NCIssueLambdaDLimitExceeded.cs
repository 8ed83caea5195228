/*
 * Defines an error-level nonconformity issue with the NCIssueLambdaDLimitExceeded resource as its
 * text and the class's Guid attribute as its identity.
 */
namespace GALVENO.Services.Steel.Setup.SIA.Nonconformity
{
   using System;
   using System.Runtime.InteropServices;
   using GALVENO.Services.NonConformity;
   using GALVENO.Services.SteelSetup.Properties;

   [Guid("eb5195c2-a69a-4376-a3e7-12452fc4eb8d")]
   public class NCIssueLambdaDLimitExceeded : NonConformityIssue
   {
      public NCIssueLambdaDLimitExceeded()
      {
         this.Severity = NonConformitySeverity.Error;
      }

      public override string Description
      {
         get
         {
            return Resources.NCIssueLambdaDLimitExceeded;
         }
      }

      /// <summary>
      /// The returned value is the attribute above, so two issue types given the same attribute
      /// would report the same identifier.
      /// </summary>
      protected override Guid GetMyGuid()
      {
         return typeof(NCIssueLambdaDLimitExceeded).GUID;
      }
   }
}
