namespace PrideZa.SettingsUI.Properties {
    using System;
    
    
    /// <summary>
    ///   Trida zdrojovych prostredku se jmennymi odkazy typu apod.
    /// </summary>
    // Trida byla vygenerovana automaticky kvuli navrhovemu systemu ve verzi 16.0.0.0.
    // Zmena tridy provedena pomoci generatoru StronglyTypedResourceBuilder
    // za pomoci nastroje ResGen nebo Visual Studia.
    // Pokud chcete trida znovu vygenerovat, zmente soubor .ResX
    // s rozsirenim ResGen nebo znovu vytvorte projekt Visual Studia.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Vraci ukladaci tridu ResourceManager pouzivanou touto tridou.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::PrideZa.Translation.KeyResourceManager("PrideZa.SettingsUI.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Preklada vlastnost CurrentUICulture aktualniho vlakna
        ///   pro vsechna vyhledani prostredku pomoci teto tridy zdrojoveho obsahu.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AssumeDoubleBevelWeld {
            get {
                return ResourceManager.GetString("AssumeDoubleBevelWeld", resourceCulture);
            }
        }
        
        public static string BeamResistancePercentage {
            get {
                return ResourceManager.GetString("BeamResistancePercentage", resourceCulture);
            }
        }
        
        public static string BoltAssemblies {
            get {
                return ResourceManager.GetString("BoltAssemblies", resourceCulture);
            }
        }
        
        public static string BoltDiameter {
            get {
                return ResourceManager.GetString("BoltDiameter", resourceCulture);
            }
        }
        
        public static string Bolted {
            get {
                return ResourceManager.GetString("Bolted", resourceCulture);
            }
        }
        
        public static string BoltGrade {
            get {
                return ResourceManager.GetString("BoltGrade", resourceCulture);
            }
        }
        
        public static string BoltSpacing {
            get {
                return ResourceManager.GetString("BoltSpacing", resourceCulture);
            }
        }
        
        public static string ButtWelds {
            get {
                return ResourceManager.GetString("ButtWelds", resourceCulture);
            }
        }
        
        public static string CalculateCost {
            get {
                return ResourceManager.GetString("CalculateCost", resourceCulture);
            }
        }
        
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        public static string Chapter2 {
            get {
                return ResourceManager.GetString("Chapter2", resourceCulture);
            }
        }
        
        public static string Chapter3 {
            get {
                return ResourceManager.GetString("Chapter3", resourceCulture);
            }
        }
        
        public static string Chapter7 {
            get {
                return ResourceManager.GetString("Chapter7", resourceCulture);
            }
        }
        
        public static string CleatSectionLibrary {
            get {
                return ResourceManager.GetString("CleatSectionLibrary", resourceCulture);
            }
        }
        
        public static string Common {
            get {
                return ResourceManager.GetString("Common", resourceCulture);
            }
        }
        
        public static string Concrete {
            get {
                return ResourceManager.GetString("Concrete", resourceCulture);
            }
        }
        
        public static string ConcreteSetup {
            get {
                return ResourceManager.GetString("ConcreteSetup", resourceCulture);
            }
        }
        
        public static string Cost {
            get {
                return ResourceManager.GetString("Cost", resourceCulture);
            }
        }
        
        public static string CurrencyCantBeEmtyMsg {
            get {
                return ResourceManager.GetString("CurrencyCantBeEmtyMsg", resourceCulture);
            }
        }
        
        public static string CurrencyCantBeNum {
            get {
                return ResourceManager.GetString("CurrencyCantBeNum", resourceCulture);
            }
        }
        
        public static string CurrencyUnitSymbol {
            get {
                return ResourceManager.GetString("CurrencyUnitSymbol", resourceCulture);
            }
        }
        
        public static string Default {
            get {
                return ResourceManager.GetString("Default", resourceCulture);
            }
        }
        
        public static string DefaultValueHeader {
            get {
                return ResourceManager.GetString("DefaultValueHeader", resourceCulture);
            }
        }
        
        public static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }
        
        public static string DeleteTemplate {
            get {
                return ResourceManager.GetString("DeleteTemplate", resourceCulture);
            }
        }
        
        public static string DeleteTemplateMsg {
            get {
                return ResourceManager.GetString("DeleteTemplateMsg", resourceCulture);
            }
        }
        
        public static string DetailingBoltDiameterMultiple {
            get {
                return ResourceManager.GetString("DetailingBoltDiameterMultiple", resourceCulture);
            }
        }
        
        public static string DimensionsOfNewEntities {
            get {
                return ResourceManager.GetString("DimensionsOfNewEntities", resourceCulture);
            }
        }
        
        public static string EdgeDistance {
            get {
                return ResourceManager.GetString("EdgeDistance", resourceCulture);
            }
        }
        
        public static string EndDistance {
            get {
                return ResourceManager.GetString("EndDistance", resourceCulture);
            }
        }
        
        public static string EntityDimensionPreference {
            get {
                return ResourceManager.GetString("EntityDimensionPreference", resourceCulture);
            }
        }
        
        public static string EstimatedCost {
            get {
                return ResourceManager.GetString("EstimatedCost", resourceCulture);
            }
        }
        
        public static string FilletWelds {
            get {
                return ResourceManager.GetString("FilletWelds", resourceCulture);
            }
        }
        
        public static string General {
            get {
                return ResourceManager.GetString("General", resourceCulture);
            }
        }
        
        public static string GMNA {
            get {
                return ResourceManager.GetString("GMNA", resourceCulture);
            }
        }
        
        public static string HoleDrilling {
            get {
                return ResourceManager.GetString("HoleDrilling", resourceCulture);
            }
        }
        
        public static string Imperial {
            get {
                return ResourceManager.GetString("Imperial", resourceCulture);
            }
        }
        
        public static string InvalidTemplateName {
            get {
                return ResourceManager.GetString("InvalidTemplateName", resourceCulture);
            }
        }
        
        public static string LegSize {
            get {
                return ResourceManager.GetString("LegSize", resourceCulture);
            }
        }
        
        public static string Load {
            get {
                return ResourceManager.GetString("Load", resourceCulture);
            }
        }
        
        public static string LoadIncremNum {
            get {
                return ResourceManager.GetString("LoadIncremNum", resourceCulture);
            }
        }
        
        public static string LoadingSettingsCorrupted {
            get {
                return ResourceManager.GetString("LoadingSettingsCorrupted", resourceCulture);
            }
        }
        
        public static string LoadingSettingsDeleted {
            get {
                return ResourceManager.GetString("LoadingSettingsDeleted", resourceCulture);
            }
        }
        
        public static string LoadingTemplatesFailed {
            get {
                return ResourceManager.GetString("LoadingTemplatesFailed", resourceCulture);
            }
        }
        
        public static string LoadLevel {
            get {
                return ResourceManager.GetString("LoadLevel", resourceCulture);
            }
        }
        
        public static string LoadNewTemplate {
            get {
                return ResourceManager.GetString("LoadNewTemplate", resourceCulture);
            }
        }
        
        public static string LoadNewTemplateMsg {
            get {
                return ResourceManager.GetString("LoadNewTemplateMsg", resourceCulture);
            }
        }
        
        public static string LoadSubsteps {
            get {
                return ResourceManager.GetString("LoadSubsteps", resourceCulture);
            }
        }
        
        public static string LongDirSectDist {
            get {
                return ResourceManager.GetString("LongDirSectDist", resourceCulture);
            }
        }
        
        public static string ManufacturingPreference {
            get {
                return ResourceManager.GetString("ManufacturingPreference", resourceCulture);
            }
        }
        
        public static string Material {
            get {
                return ResourceManager.GetString("Material", resourceCulture);
            }
        }
        
        public static string MaxChar4Msg {
            get {
                return ResourceManager.GetString("MaxChar4Msg", resourceCulture);
            }
        }
        
        public static string MaxElemSize {
            get {
                return ResourceManager.GetString("MaxElemSize", resourceCulture);
            }
        }
        
        public static string MaxNumberOfFinplateBoltRows {
            get {
                return ResourceManager.GetString("MaxNumberOfFinplateBoltRows", resourceCulture);
            }
        }
        
        public static string MaxSectDist {
            get {
                return ResourceManager.GetString("MaxSectDist", resourceCulture);
            }
        }
        
        public static string Metric {
            get {
                return ResourceManager.GetString("Metric", resourceCulture);
            }
        }
        
        public static string MinElemNum {
            get {
                return ResourceManager.GetString("MinElemNum", resourceCulture);
            }
        }
        
        public static string MinSectNum {
            get {
                return ResourceManager.GetString("MinSectNum", resourceCulture);
            }
        }
        
        public static string NewManafacturingOperations {
            get {
                return ResourceManager.GetString("NewManafacturingOperations", resourceCulture);
            }
        }
        
        public static string NewTemplateName {
            get {
                return ResourceManager.GetString("NewTemplateName", resourceCulture);
            }
        }
        
        public static string Operations {
            get {
                return ResourceManager.GetString("Operations", resourceCulture);
            }
        }
        
        public static string OperationSpecificOptions {
            get {
                return ResourceManager.GetString("OperationSpecificOptions", resourceCulture);
            }
        }
        
        public static string PercOfBoltAssemblyPrice {
            get {
                return ResourceManager.GetString("PercOfBoltAssemblyPrice", resourceCulture);
            }
        }
        
        public static string PlateDimensions {
            get {
                return ResourceManager.GetString("PlateDimensions", resourceCulture);
            }
        }
        
        public static string PlateThickness {
            get {
                return ResourceManager.GetString("PlateThickness", resourceCulture);
            }
        }
        
        public static string PosNumValueRequiredMsg {
            get {
                return ResourceManager.GetString("PosNumValueRequiredMsg", resourceCulture);
            }
        }
        
        public static string Pre_design {
            get {
                return ResourceManager.GetString("Pre-design", resourceCulture);
            }
        }
        
        public static string PreDesign {
            get {
                return ResourceManager.GetString("PreDesign", resourceCulture);
            }
        }
        
        public static string Rename {
            get {
                return ResourceManager.GetString("Rename", resourceCulture);
            }
        }
        
        public static string RenameTemplate {
            get {
                return ResourceManager.GetString("RenameTemplate", resourceCulture);
            }
        }
        
        public static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }
        
        public static string SaveAs {
            get {
                return ResourceManager.GetString("SaveAs", resourceCulture);
            }
        }
        
        public static string SectionalMeshCrtElems {
            get {
                return ResourceManager.GetString("SectionalMeshCrtElems", resourceCulture);
            }
        }
        
        public static string SectionalMeshSteelElems {
            get {
                return ResourceManager.GetString("SectionalMeshSteelElems", resourceCulture);
            }
        }
        
        public static string SetDefault {
            get {
                return ResourceManager.GetString("SetDefault", resourceCulture);
            }
        }
        
        public static string Settings {
            get {
                return ResourceManager.GetString("Settings", resourceCulture);
            }
        }
        
        public static string Solver {
            get {
                return ResourceManager.GetString("Solver", resourceCulture);
            }
        }
        
        public static string Spacing {
            get {
                return ResourceManager.GetString("Spacing", resourceCulture);
            }
        }
        
        public static string SteelGrade {
            get {
                return ResourceManager.GetString("SteelGrade", resourceCulture);
            }
        }
        
        public static string SteelParts {
            get {
                return ResourceManager.GetString("SteelParts", resourceCulture);
            }
        }
        
        public static string SteelSectMeshMaxElemSize {
            get {
                return ResourceManager.GetString("SteelSectMeshMaxElemSize", resourceCulture);
            }
        }
        
        public static string SteelSectMeshMinElemNum {
            get {
                return ResourceManager.GetString("SteelSectMeshMinElemNum", resourceCulture);
            }
        }
        
        public static string TemplateExistsMgs {
            get {
                return ResourceManager.GetString("TemplateExistsMgs", resourceCulture);
            }
        }
        
        public static string Templates {
            get {
                return ResourceManager.GetString("Templates", resourceCulture);
            }
        }
        
        public static string TemplatesRecovery {
            get {
                return ResourceManager.GetString("TemplatesRecovery", resourceCulture);
            }
        }
        
        public static string Thickness {
            get {
                return ResourceManager.GetString("Thickness", resourceCulture);
            }
        }
        
        public static string ThicknessLowerLimit {
            get {
                return ResourceManager.GetString("ThicknessLowerLimit", resourceCulture);
            }
        }
        
        public static string ThickPlatesSettings {
            get {
                return ResourceManager.GetString("ThickPlatesSettings", resourceCulture);
            }
        }
        
        public static string ThroatThickness {
            get {
                return ResourceManager.GetString("ThroatThickness", resourceCulture);
            }
        }
        
        public static string Type {
            get {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }
        
        public static string UnitCostDefinedMsg {
            get {
                return ResourceManager.GetString("UnitCostDefinedMsg", resourceCulture);
            }
        }
        
        public static string UserPreferences {
            get {
                return ResourceManager.GetString("UserPreferences", resourceCulture);
            }
        }
        
        public static string ValueMustBePositiveMgs {
            get {
                return ResourceManager.GetString("ValueMustBePositiveMgs", resourceCulture);
            }
        }
        
        public static string ValueWithinPercentageRangeMsg {
            get {
                return ResourceManager.GetString("ValueWithinPercentageRangeMsg", resourceCulture);
            }
        }
        
        public static string WallDistance {
            get {
                return ResourceManager.GetString("WallDistance", resourceCulture);
            }
        }
        
        public static string Welded {
            get {
                return ResourceManager.GetString("Welded", resourceCulture);
            }
        }
        
        public static string WeldedPlateThickness {
            get {
                return ResourceManager.GetString("WeldedPlateThickness", resourceCulture);
            }
        }
        
        public static string WeldSize {
            get {
                return ResourceManager.GetString("WeldSize", resourceCulture);
            }
        }
    }
}
