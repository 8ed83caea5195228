namespace ConModeler.Properties {

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public partial class Resources {

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Diss_StrainHardeningFactor {
            get {
                return ResourceManager.GetString("Diss_StrainHardeningFactor", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Diss_CprUserDefined {
            get {
                return ResourceManager.GetString("Diss_CprUserDefined", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string CfgApplyStrainHardeningTT {
            get {
                return ResourceManager.GetString("CfgApplyStrainHardeningTT", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Diss_ApplyStrainHardening {
            get {
                return ResourceManager.GetString("Diss_ApplyStrainHardening", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Diss_ApplyStrainHardeningTT {
            get {
                return ResourceManager.GetString("Diss_ApplyStrainHardeningTT", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Diss_ConnectionCoeff {
            get {
                return ResourceManager.GetString("Diss_ConnectionCoeff", resourceCulture);
            }
        }
    }
}
