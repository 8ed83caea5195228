/*
 * Declares a set of nonconformity issue types for steel checks. Each is a small subclass of
 * NonConformityIssue that fixes a severity in its constructor, takes its description from the
 * SteelSetup Resources class, and reports its identity through GetMyGuid from its own Guid
 * attribute. The classes hold no fields of their own and need no order of calls; a caller creates
 * one and reads Severity, Description and the identifier. Three of them fill one shared resource
 * template with a coefficient name instead of returning a fixed string.
 */
namespace GALVENO.Services.SteelSetup.NonConformityECSteel
{
   using System;
   using System.Runtime.InteropServices;
   using GALVENO.Services.NonConformity;
   using GALVENO.Services.SteelSetup.Properties;

   /// <summary>
   /// Warning-level issue whose text is the NCCriticalTemperatureIssue resource; GetMyGuid returns
   /// this Guid attribute, so two issue types sharing a value would report one identifier.
   /// </summary>
   [Guid("51C915D4-EF53-4C08-BA12-87C212AA07A0")]
   public class NCCriticalTemperatureIssue : NonConformityIssue
   {
      public NCCriticalTemperatureIssue()
      {
         this.Severity = NonConformitySeverity.Warning;
      }

      public override string Description
      {
         get
         {
            return Resources.NCCriticalTemperatureIssue;
         }
      }

      protected override Guid GetMyGuid()
      {
         return typeof(NCCriticalTemperatureIssue).GUID;
      }
   }

   /// <summary>
   /// Warning for the kLT coefficient; it shares its message template with the ky and kz types
   /// below, and only its Guid and the inserted name tell it apart.
   /// </summary>
   [Guid("1CF4C480-5D23-4CF9-8768-4F51D24871B7")]
   public class NCInteractCoeffKltIssue : NonConformityIssue
   {
      public NCInteractCoeffKltIssue()
      {
         this.Severity = NonConformitySeverity.Warning;
      }

      public override string Description
      {
         get
         {
            // The literal kLT fills index 0 of the NCIssueFDInteractionCoeff template, so any
            // placeholder in that template may use only {0}; a higher index makes string.Format
            // throw a FormatException.
            return string.Format(Resources.NCIssueFDInteractionCoeff, "kLT");
         }
      }

      protected override Guid GetMyGuid()
      {
         return typeof(NCInteractCoeffKltIssue).GUID;
      }
   }

   /// <summary>
   /// Warning for the ky coefficient, built on the same template as the kLT and kz types but with
   /// its own Guid attribute.
   /// </summary>
   [Guid("1CF4C480-5D23-4CF9-8768-4F51D24871B8")]
   public class NCInteractCoeffKyIssue : NonConformityIssue
   {
      public NCInteractCoeffKyIssue()
      {
         this.Severity = NonConformitySeverity.Warning;
      }

      public override string Description
      {
         get
         {
            // The text is rebuilt on each read by inserting ky at index 0 of the shared template.
            return string.Format(Resources.NCIssueFDInteractionCoeff, "ky");
         }
      }

      protected override Guid GetMyGuid()
      {
         return typeof(NCInteractCoeffKyIssue).GUID;
      }
   }

   /// <summary>
   /// Warning for the kz coefficient; like its two siblings, it differs from them only in the name
   /// passed to the template and in its Guid.
   /// </summary>
   [Guid("1CF4C480-5D23-4CF9-8768-4F51D24871B9")]
   public class NCInteractCoeffKzIssue : NonConformityIssue
   {
      public NCInteractCoeffKzIssue()
      {
         this.Severity = NonConformitySeverity.Warning;
      }

      public override string Description
      {
         get
         {
            // Inserts kz at index 0; a change to the shared template changes all three coefficient
            // messages at once.
            return string.Format(Resources.NCIssueFDInteractionCoeff, "kz");
         }
      }

      protected override Guid GetMyGuid()
      {
         return typeof(NCInteractCoeffKzIssue).GUID;
      }
   }
   /// <summary>
   /// Error-level issue whose text is the CheckCompressNC resource.
   /// </summary>
   [Guid("a78314c7-4ac0-42b3-9138-b24f1bf6c835")]
   public class NonConformityCompress : NonConformityIssue
   {
      public NonConformityCompress()
      {
         this.Severity = NonConformitySeverity.Error;
      }

      public override string Description
      {
         get
         {
            return Resources.CheckCompressNC;
         }
      }

      protected override Guid GetMyGuid()
      {
         return typeof(NonConformityCompress).GUID;
      }
   }

   /// <summary>
   /// Error-level issue reading the CheckFlexNC resource.
   /// </summary>
   [Guid("70218242-7575-4dde-92c5-390883412829")]
   public class NonConformityFlex : NonConformityIssue
   {
      public NonConformityFlex()
      {
         this.Severity = NonConformitySeverity.Error;
      }

      public override string Description
      {
         get
         {
            return Resources.CheckFlexNC;
         }
      }

      protected override Guid GetMyGuid()
      {
         return typeof(NonConformityFlex).GUID;
      }
   }

   /// <summary>
   /// Error-level issue whose description is the CheckInteractionStabilityNC resource.
   /// </summary>
   [Guid("2ffb9e7c-5759-447f-b25f-4b16f1b097c4")]
   public class NonConformityInteractionStability : NonConformityIssue
   {
      public NonConformityInteractionStability()
      {
         this.Severity = NonConformitySeverity.Error;
      }

      public override string Description
      {
         get
         {
            return Resources.CheckInteractionStabilityNC;
         }
      }

      protected override Guid GetMyGuid()
      {
         return typeof(NonConformityInteractionStability).GUID;
      }
   }

   /// <summary>
   /// Error-level issue for the Y variant, with text from Condition62914YNC; its Z counterpart
   /// below has its own Guid and resource.
   /// </summary>
   [Guid("b502677a-f6a4-49f6-b393-650010421fcf")]
   public class NonConformityIssue62914Y : NonConformityIssue
   {
      public NonConformityIssue62914Y()
      {
         this.Severity = NonConformitySeverity.Error;
      }

      public override string Description
      {
         get
         {
            return Resources.Condition62914YNC;
         }
      }

      protected override Guid GetMyGuid()
      {
         return typeof(NonConformityIssue62914Y).GUID;
      }
   }

   /// <summary>
   /// Error-level issue for the Z variant, reading Condition62914ZNC.
   /// </summary>
   [Guid("b3e5b1bc-c2c0-4ed6-9e95-3413612371ea")]
   public class NonConformityIssue62914Z : NonConformityIssue
   {
      public NonConformityIssue62914Z()
      {
         this.Severity = NonConformitySeverity.Error;
      }

      public override string Description
      {
         get
         {
            return Resources.Condition62914ZNC;
         }
      }

      protected override Guid GetMyGuid()
      {
         return typeof(NonConformityIssue62914Z).GUID;
      }
   }

   /// <summary>
   /// Warning-level issue reading B3BigDiffLTNC; declared internal, so only code in this assembly
   /// can create it.
   /// </summary>
   [Guid("3a329e91-72ba-42d9-8d90-10306a95e307")]
   internal class NonConformityIssue633B3BigDiffLT : NonConformityIssue
   {
      public NonConformityIssue633B3BigDiffLT()
      {
         this.Severity = NonConformitySeverity.Warning;
      }

      public override string Description
      {
         get
         {
            return Resources.B3BigDiffLTNC;
         }
      }

      protected override Guid GetMyGuid()
      {
         return typeof(NonConformityIssue633B3BigDiffLT).GUID;
      }
   }

   /// <summary>
   /// Internal warning-level issue whose text is the B3BigDiffYNC resource.
   /// </summary>
   [Guid("e31d4018-cbfe-4ced-8b9e-51671ddaa93d")]
   internal class NonConformityIssue633B3BigDiffY : NonConformityIssue
   {
      public NonConformityIssue633B3BigDiffY()
      {
         this.Severity = NonConformitySeverity.Warning;
      }

      public override string Description
      {
         get
         {
            return Resources.B3BigDiffYNC;
         }
      }

      protected override Guid GetMyGuid()
      {
         return typeof(NonConformityIssue633B3BigDiffY).GUID;
      }
   }

   /// <summary>
   /// Internal warning-level issue whose text is the B3BigDiffZNC resource.
   /// </summary>
   [Guid("699b0610-cc83-47ce-8d25-93ed64942512")]
   internal class NonConformityIssue633B3BigDiffZ : NonConformityIssue
   {
      public NonConformityIssue633B3BigDiffZ()
      {
         this.Severity = NonConformitySeverity.Warning;
      }

      public override string Description
      {
         get
         {
            return Resources.B3BigDiffZNC;
         }
      }

      protected override Guid GetMyGuid()
      {
         return typeof(NonConformityIssue633B3BigDiffZ).GUID;
      }
   }

   /// <summary>
   /// Internal warning-level issue reading the AsymmetricalCss633NC resource.
   /// </summary>
   [Guid("da79583e-cf9a-4a53-99be-a1dc75ae112c")]
   internal class NonConformityIssue633UnsymmetricalCss : NonConformityIssue
   {
      public NonConformityIssue633UnsymmetricalCss()
      {
         this.Severity = NonConformitySeverity.Warning;
      }

      public override string Description
      {
         get
         {
            return Resources.AsymmetricalCss633NC;
         }
      }

      protected override Guid GetMyGuid()
      {
         return typeof(NonConformityIssue633UnsymmetricalCss).GUID;
      }
   }

   /// <summary>
   /// Internal issue at Error severity, unlike the warning-level internal types around it; its text
   /// is the BigDiff633 resource.
   /// </summary>
   [Guid("82602e1f-af65-4379-b55f-3a1f343f78db")]
   internal class NonConformityIssue634BigDiff : NonConformityIssue
   {
      public NonConformityIssue634BigDiff()
      {
         this.Severity = NonConformitySeverity.Error;
      }

      public override string Description
      {
         get
         {
            return Resources.BigDiff633;
         }
      }

      protected override Guid GetMyGuid()
      {
         return typeof(NonConformityIssue634BigDiff).GUID;
      }
   }

   /// <summary>
   /// Internal issue set to Fatal in its constructor, with text from Interaction634FailedNC.
   /// </summary>
   [Guid("7980245c-1d07-4619-907b-d5bae150ca25")]
   internal class NonConformityIssue634Failed : NonConformityIssue
   {
      public NonConformityIssue634Failed()
      {
         this.Severity = NonConformitySeverity.Fatal;
      }

      public override string Description
      {
         get
         {
            return Resources.Interaction634FailedNC;
         }
      }

      protected override Guid GetMyGuid()
      {
         return typeof(NonConformityIssue634Failed).GUID;
      }
   }

   /// <summary>
   /// Internal warning-level issue whose description is the Interaction634MzIgnoredNC resource.
   /// </summary>
   [Guid("2c72c422-c1fb-4f00-a385-d520bdb432ac")]
   internal class NonConformityIssue634MzIgnored : NonConformityIssue
   {
      public NonConformityIssue634MzIgnored()
      {
         this.Severity = NonConformitySeverity.Warning;
      }

      public override string Description
      {
         get
         {
            return Resources.Interaction634MzIgnoredNC;
         }
      }

      protected override Guid GetMyGuid()
      {
         return typeof(NonConformityIssue634MzIgnored).GUID;
      }
   }

   /// <summary>
   /// Public error-level issue for the Y direction, reading BigShearYNC.
   /// </summary>
   [Guid("ef8aa132-401d-41e3-bc2f-76e7ece90d21")]
   public class NonConformityIssueBigShearY : NonConformityIssue
   {
      public NonConformityIssueBigShearY()
      {
         this.Severity = NonConformitySeverity.Error;
      }

      public override string Description
      {
         get
         {
            return Resources.BigShearYNC;
         }
      }

      protected override Guid GetMyGuid()
      {
         return typeof(NonConformityIssueBigShearY).GUID;
      }
   }

   /// <summary>
   /// Public error-level issue for the Z direction, reading BigShearZNC.
   /// </summary>
   [Guid("47c90bf7-407b-44f8-ad7e-36bc0d8234ec")]
   public class NonConformityIssueBigShearZ : NonConformityIssue
   {
      public NonConformityIssueBigShearZ()
      {
         this.Severity = NonConformitySeverity.Error;
      }

      public override string Description
      {
         get
         {
            return Resources.BigShearZNC;
         }
      }

      protected override Guid GetMyGuid()
      {
         return typeof(NonConformityIssueBigShearZ).GUID;
      }
   }

   /// <summary>
   /// Internal warning-level issue reading CantileverMcrFailedNC.
   /// </summary>
   [Guid("e0a4858e-6d2d-4cc0-984a-0d3547060ebf")]
   internal class NonConformityIssueCantileverMcrFailed : NonConformityIssue
   {
      public NonConformityIssueCantileverMcrFailed()
      {
         this.Severity = NonConformitySeverity.Warning;
      }

      public override string Description
      {
         get
         {
            return Resources.CantileverMcrFailedNC;
         }
      }

      protected override Guid GetMyGuid()
      {
         return typeof(NonConformityIssueCantileverMcrFailed).GUID;
      }
   }

   /// <summary>
   /// Internal warning-level issue whose text is the GcssShearBckLimit resource.
   /// </summary>
   [Guid("afbebc7a-0614-4ed0-8b55-78d11d8440fb")]
   internal class NonConformityIssueGcssNoShearBck : NonConformityIssue
   {
      public NonConformityIssueGcssNoShearBck()
      {
         this.Severity = NonConformitySeverity.Warning;
      }

      public override string Description
      {
         get
         {
            return Resources.GcssShearBckLimit;
         }
      }

      protected override Guid GetMyGuid()
      {
         return typeof(NonConformityIssueGcssNoShearBck).GUID;
      }
   }

   /// <summary>
   /// Internal warning-level issue reading the McrInputNC resource.
   /// </summary>
   [Guid("f93f8bfd-2e75-476d-88fb-1efcf6622f91")]
   internal class NonConformityIssueMcrIncorectInputParam : NonConformityIssue
   {
      public NonConformityIssueMcrIncorectInputParam()
      {
         this.Severity = NonConformitySeverity.Warning;
      }

      public override string Description
      {
         get
         {
            return Resources.McrInputNC;
         }
      }

      protected override Guid GetMyGuid()
      {
         return typeof(NonConformityIssueMcrIncorectInputParam).GUID;
      }
   }

   /// <summary>
   /// Public issue set to Fatal, with text from the NCNoFibre resource.
   /// </summary>
   [Guid("f9ed9106-7fce-4bfb-bf53-3319ce0c178b")]
   public class NonConformityIssueNoFibre : NonConformityIssue
   {
      public NonConformityIssueNoFibre()
      {
         this.Severity = NonConformitySeverity.Fatal;
      }

      public override string Description
      {
         get
         {
            return Resources.NCNoFibre;
         }
      }

      protected override Guid GetMyGuid()
      {
         return typeof(NonConformityIssueNoFibre).GUID;
      }
   }

   /// <summary>
   /// Error-level issue for the Y direction, reading NoFlexBckYNC; the Z type below reads
   /// NoFlexBckZNC.
   /// </summary>
   [Guid("6af24eff-a0a0-40a3-a272-0257ed3d111e")]
   public class NonConformityIssueNoFlexBckY : NonConformityIssue
   {
      public NonConformityIssueNoFlexBckY()
      {
         this.Severity = NonConformitySeverity.Error;
      }

      public override string Description
      {
         get
         {
            return Resources.NoFlexBckYNC;
         }
      }

      protected override Guid GetMyGuid()
      {
         return typeof(NonConformityIssueNoFlexBckY).GUID;
      }
   }

   /// <summary>
   /// Error-level issue for the Z direction, reading NoFlexBckZNC.
   /// </summary>
   [Guid("02fd26aa-3935-4a50-a8d3-e5e6947c0c4f")]
   public class NonConformityIssueNoFlexBckZ : NonConformityIssue
   {
      public NonConformityIssueNoFlexBckZ()
      {
         this.Severity = NonConformitySeverity.Error;
      }

      public override string Description
      {
         get
         {
            return Resources.NoFlexBckZNC;
         }
      }

      protected override Guid GetMyGuid()
      {
         return typeof(NonConformityIssueNoFlexBckZ).GUID;
      }
   }

   /// <summary>
   /// Error-level issue whose description is the NoLTBNC resource.
   /// </summary>
   [Guid("b06611b4-7706-40c6-a502-e32ea0f24cd3")]
   public class NonConformityIssueNoLTB : NonConformityIssue
   {
      public NonConformityIssueNoLTB()
      {
         this.Severity = NonConformitySeverity.Error;
      }

      public override string Description
      {
         get
         {
            return Resources.NoLTBNC;
         }
      }

      protected override Guid GetMyGuid()
      {
         return typeof(NonConformityIssueNoLTB).GUID;
      }
   }

   /// <summary>
   /// Internal error-level issue whose text is read from the NoTFBckYNC resource.
   /// </summary>
   [Guid("2CADC694-A602-4920-BCF2-1DFCC1EB9EBA")]
   internal class NonConformityIssueNoTFBck : NonConformityIssue
   {
      public NonConformityIssueNoTFBck()
      {
         this.Severity = NonConformitySeverity.Error;
      }

      public override string Description
      {
         get
         {
            return Resources.NoTFBckYNC;
         }
      }

      protected override Guid GetMyGuid()
      {
         return typeof(NonConformityIssueNoTFBck).GUID;
      }
   }

   /// <summary>
   /// Public issue at Warning severity, reading the NoWarpingNC resource.
   /// </summary>
   [Guid("4bc50a41-e3da-408b-96a2-d9380d0546cc")]
   public class NonConformityIssueNoWarping : NonConformityIssue
   {
      public NonConformityIssueNoWarping()
      {
         this.Severity = NonConformitySeverity.Warning;
      }

      public override string Description
      {
         get
         {
            return Resources.NoWarpingNC;
         }
      }

      protected override Guid GetMyGuid()
      {
         return typeof(NonConformityIssueNoWarping).GUID;
      }
   }

   /// <summary>
   /// Error-level issue for the Y direction, reading SmallShearYNC; the Z type below has its own
   /// Guid and resource.
   /// </summary>
   [Guid("f8848c0d-09b0-453b-9470-afb823cde883")]
   public class NonConformityIssueSmallShearY : NonConformityIssue
   {
      public NonConformityIssueSmallShearY()
      {
         this.Severity = NonConformitySeverity.Error;
      }

      public override string Description
      {
         get
         {
            return Resources.SmallShearYNC;
         }
      }

      protected override Guid GetMyGuid()
      {
         return typeof(NonConformityIssueSmallShearY).GUID;
      }
   }

   /// <summary>
   /// Error-level issue for the Z direction, reading SmallShearZNC.
   /// </summary>
   [Guid("0cb9bca0-61d6-49bc-8873-25701eb1c394")]
   public class NonConformityIssueSmallShearZ : NonConformityIssue
   {
      public NonConformityIssueSmallShearZ()
      {
         this.Severity = NonConformitySeverity.Error;
      }

      public override string Description
      {
         get
         {
            return Resources.SmallShearZNC;
         }
      }

      protected override Guid GetMyGuid()
      {
         return typeof(NonConformityIssueSmallShearZ).GUID;
      }
   }
}
