namespace GALVENO.LibrariesPresentationControler.Properties {
    /// <summary>
    ///   Uma classe de recurso de tipo de alta segurança, para pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    // Essa classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para acrescentar ou remover um associado, edite o arquivo .ResX e execute ResGen novamente com a opção /str, ou
    // recrie o projeto do VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::PrideZa.Translation.KeyResourceManager("GALVENO.LibrariesPresentationControler.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Substitui a propriedade CurrentUICulture do thread atual para todas as
        ///   pesquisas de recursos que usam essa classe de recurso de tipo de alta segurança.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AddMaterialQuestion {
            get {
                return ResourceManager.GetString("AddMaterialQuestion", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap BoxFl {
            get {
                object obj = ResourceManager.GetObject("BoxFl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string BoxSections {
            get {
                return ResourceManager.GetString("BoxSections", resourceCulture);
            }
        }
        
        internal static string CanAddMaterial {
            get {
                return ResourceManager.GetString("CanAddMaterial", resourceCulture);
            }
        }
        
        internal static string CantDeleteCss {
            get {
                return ResourceManager.GetString("CantDeleteCss", resourceCulture);
            }
        }
        
        internal static string CantDeleteMat {
            get {
                return ResourceManager.GetString("CantDeleteMat", resourceCulture);
            }
        }
        
        internal static string CssLib {
            get {
                return ResourceManager.GetString("CssLib", resourceCulture);
            }
        }
        
        internal static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }
        
        internal static string DeleteCss {
            get {
                return ResourceManager.GetString("DeleteCss", resourceCulture);
            }
        }
        
        internal static string DeleteCssTitle {
            get {
                return ResourceManager.GetString("DeleteCssTitle", resourceCulture);
            }
        }
        
        internal static string DeleteMat {
            get {
                return ResourceManager.GetString("DeleteMat", resourceCulture);
            }
        }
        
        internal static string EditCssParam {
            get {
                return ResourceManager.GetString("EditCssParam", resourceCulture);
            }
        }
        
        internal static string General {
            get {
                return ResourceManager.GetString("General", resourceCulture);
            }
        }
        
        internal static string GeneralConcrete {
            get {
                return ResourceManager.GetString("GeneralConcrete", resourceCulture);
            }
        }
        
        internal static string GeneralSteel {
            get {
                return ResourceManager.GetString("GeneralSteel", resourceCulture);
            }
        }
        
        internal static string MatLib {
            get {
                return ResourceManager.GetString("MatLib", resourceCulture);
            }
        }
        
        internal static string NewCss {
            get {
                return ResourceManager.GetString("NewCss", resourceCulture);
            }
        }
        
        internal static string NewMaterial {
            get {
                return ResourceManager.GetString("NewMaterial", resourceCulture);
            }
        }
        
        internal static string NoName {
            get {
                return ResourceManager.GetString("NoName", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Pair2Uc {
            get {
                object obj = ResourceManager.GetObject("Pair2Uc", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Pair2Uo {
            get {
                object obj = ResourceManager.GetObject("Pair2Uo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string PairedSection {
            get {
                return ResourceManager.GetString("PairedSection", resourceCulture);
            }
        }
        
        internal static string Rectangle {
            get {
                return ResourceManager.GetString("Rectangle", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Rolled {
            get {
                object obj = ResourceManager.GetObject("Rolled", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string RolledSections {
            get {
                return ResourceManager.GetString("RolledSections", resourceCulture);
            }
        }
        
        internal static string Shapes {
            get {
                return ResourceManager.GetString("Shapes", resourceCulture);
            }
        }
        
        internal static string WeldedSections {
            get {
                return ResourceManager.GetString("WeldedSections", resourceCulture);
            }
        }
        
        public static string LibraryPairCssFilter {
            get {
                return ResourceManager.GetString("LibraryPairCssFilter", resourceCulture);
            }
        }
        
        public static string RolledCssButtonTxt {
            get {
                return ResourceManager.GetString("RolledCssButtonTxt", resourceCulture);
            }
        }
        
        public static string AxisHeight {
            get {
                return ResourceManager.GetString("AxisHeight", resourceCulture);
            }
        }
        
        public static string Boxs {
            get {
                return ResourceManager.GetString("Boxs", resourceCulture);
            }
        }
        
        public static string DistanceBetweenTwoInnerSidesOfTheWebs {
            get {
                return ResourceManager.GetString("DistanceBetweenTwoInnerSidesOfTheWebs", resourceCulture);
            }
        }
        
        public static string EqualLegsTwoWebsBox {
            get {
                return ResourceManager.GetString("EqualLegsTwoWebsBox", resourceCulture);
            }
        }
        
        public static string Flange {
            get {
                return ResourceManager.GetString("Flange", resourceCulture);
            }
        }
        
        public static string FourWebsBox {
            get {
                return ResourceManager.GetString("FourWebsBox", resourceCulture);
            }
        }
        
        public static string InitialTwoWebsBox {
            get {
                return ResourceManager.GetString("InitialTwoWebsBox", resourceCulture);
            }
        }
        
        public static string Steel {
            get {
                return ResourceManager.GetString("Steel", resourceCulture);
            }
        }
        
        public static string TopFlangeThickness {
            get {
                return ResourceManager.GetString("TopFlangeThickness", resourceCulture);
            }
        }
        
        public static string UnequalLegsTwoWebsBox {
            get {
                return ResourceManager.GetString("UnequalLegsTwoWebsBox", resourceCulture);
            }
        }
        
        public static string Web {
            get {
                return ResourceManager.GetString("Web", resourceCulture);
            }
        }
    }
}
