namespace GALVENO.UI.StructModel.Libraries.Properties {
    using System;
    
    
    /// <summary>
    ///   Třída pro vyhledávání prostředků s konkrétními jazykovými nastaveními atd.
    ///   pro looking up localized strings etc.
    /// </summary>
    // Tato třída byla automaticky vygenerována třídou StronglyTypedResourceBuilder
    // pomocí nástroje, jako je ResGen nebo Visual Studio.
    // Chcete-li přidat nebo odebrat člena, upravte prosím soubor .ResX a potom spusťte nástroj ResGen
    // s možností /str nebo znovu sestavte svůj projekt VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Vrátí vyhledávanou mezipaměť ResourceManager, kterou používá tato třída.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::PrideZa.Translation.KeyResourceManager("GALVENO.UI.StructModel.Libraries.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Umožňuje pro vše použití prostředků aktuálního vlákna přepsat vlastnost
        ///   aktuálního vlákna CurrentUICulture. 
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
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Agt,exp.
        /// </summary>
        public static string AgtExp {
            get {
                return ResourceManager.GetString("AgtExp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Aplavial grafel.
        /// </summary>
        public static string AlluvialGravel {
            get {
                return ResourceManager.GetString("AlluvialGravel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Area.
        /// </summary>
        public static string Area {
            get {
                return ResourceManager.GetString("Area", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Area.
        /// </summary>
        public static string AreaExp {
            get {
                return ResourceManager.GetString("AreaExp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Bar.
        /// </summary>
        public static string Bar {
            get {
                return ResourceManager.GetString("Bar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Bars.
        /// </summary>
        public static string Bars {
            get {
                return ResourceManager.GetString("Bars", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Bars &gt; 15mm.
        /// </summary>
        public static string BarsUp15 {
            get {
                return ResourceManager.GetString("BarsUp15", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Bars &lt;= 15mm.
        /// </summary>
        public static string BarsUpTo15 {
            get {
                return ResourceManager.GetString("BarsUpTo15", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Bar surface.
        /// </summary>
        public static string BarSurface {
            get {
                return ResourceManager.GetString("BarSurface", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Basalt.
        /// </summary>
        public static string Basalt {
            get {
                return ResourceManager.GetString("Basalt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Bilinear.
        /// </summary>
        public static string Bilinear {
            get {
                return ResourceManager.GetString("Bilinear", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Bilinear with an Inclined Top Branch.
        /// </summary>
        public static string BilinerWithAnInclinedTopBranch {
            get {
                return ResourceManager.GetString("BilinerWithAnInclinedTopBranch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Bilinear without an Inclined Top Branch.
        /// </summary>
        public static string BilinerWithOutAnInclinedTopBranch {
            get {
                return ResourceManager.GetString("BilinerWithOutAnInclinedTopBranch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Box2I.
        /// </summary>
        public static string Box2I {
            get {
                return ResourceManager.GetString("Box2I", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Box2L.
        /// </summary>
        public static string Box2L {
            get {
                return ResourceManager.GetString("Box2L", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Box2U.
        /// </summary>
        public static string Box2U {
            get {
                return ResourceManager.GetString("Box2U", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Box2U 2PI.
        /// </summary>
        public static string Box2U2PI {
            get {
                return ResourceManager.GetString("Box2U2PI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Box4L.
        /// </summary>
        public static string Box4L {
            get {
                return ResourceManager.GetString("Box4L", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Box fl.
        /// </summary>
        public static string BoxFl {
            get {
                return ResourceManager.GetString("BoxFl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Box Web.
        /// </summary>
        public static string BoxWeb {
            get {
                return ResourceManager.GetString("BoxWeb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci By Code.
        /// </summary>
        public static string ByCode {
            get {
                return ResourceManager.GetString("ByCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci By Code with Automatic temperature.
        /// </summary>
        public static string ByCodeWithAutomaticTemperature {
            get {
                return ResourceManager.GetString("ByCodeWithAutomaticTemperature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci By Code With Fixed Temperature.
        /// </summary>
        public static string ByCodeWithFixedTemperature {
            get {
                return ResourceManager.GetString("ByCodeWithFixedTemperature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci By group.
        /// </summary>
        public static string ByGroup {
            get {
                return ResourceManager.GetString("ByGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci By Strand.
        /// </summary>
        public static string ByStrand {
            get {
                return ResourceManager.GetString("ByStrand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci By time.
        /// </summary>
        public static string ByTime {
            get {
                return ResourceManager.GetString("ByTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci By user.
        /// </summary>
        public static string ByUser {
            get {
                return ResourceManager.GetString("ByUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Calculated.
        /// </summary>
        public static string Calculated {
            get {
                return ResourceManager.GetString("Calculated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci CHSg.
        /// </summary>
        public static string CHSg {
            get {
                return ResourceManager.GetString("CHSg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Class.
        /// </summary>
        public static string Class {
            get {
                return ResourceManager.GetString("Class", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Class 1.
        /// </summary>
        public static string Class1 {
            get {
                return ResourceManager.GetString("Class1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Class 2.
        /// </summary>
        public static string Class2 {
            get {
                return ResourceManager.GetString("Class2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Class 3.
        /// </summary>
        public static string Class3 {
            get {
                return ResourceManager.GetString("Class3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Coeff..
        /// </summary>
        public static string Coeff {
            get {
                return ResourceManager.GetString("Coeff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Cold drawn.
        /// </summary>
        public static string ColdDrawn {
            get {
                return ResourceManager.GetString("ColdDrawn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Cold worked.
        /// </summary>
        public static string ColdWorked {
            get {
                return ResourceManager.GetString("ColdWorked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Compacted strand.
        /// </summary>
        public static string CompactedStrand {
            get {
                return ResourceManager.GetString("CompactedStrand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Crosssection.
        /// </summary>
        public static string Crosssection {
            get {
                return ResourceManager.GetString("Crosssection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Cross-section characteristics .
        /// </summary>
        public static string CrossSectionCharacteristics {
            get {
                return ResourceManager.GetString("CrossSectionCharacteristics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Crushed limestone.
        /// </summary>
        public static string CrushedLimestone {
            get {
                return ResourceManager.GetString("CrushedLimestone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Hodnota musí být ve formátu such as: label_105400, remp_164001.
        /// </summary>
        public static string CssNameMsg {
            get {
                return ResourceManager.GetString("CssNameMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci CrossSection not found in MPRL library..
        /// </summary>
        public static string CssNotFoundInMPRL {
            get {
                return ResourceManager.GetString("CssNotFoundInMPRL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Decoiled rods.
        /// </summary>
        public static string DecoiledRods {
            get {
                return ResourceManager.GetString("DecoiledRods", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Defy.
        /// </summary>
        public static string Defy {
            get {
                return ResourceManager.GetString("Defy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Defy,T.
        /// </summary>
        public static string DefyT {
            get {
                return ResourceManager.GetString("DefyT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Defz.
        /// </summary>
        public static string Defz {
            get {
                return ResourceManager.GetString("Defz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Defz,T.
        /// </summary>
        public static string DefzT {
            get {
                return ResourceManager.GetString("DefzT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci First value of relative decrease is zero!.
        /// </summary>
        public static string DeltaValsRelativeDecreaseAscending {
            get {
                return ResourceManager.GetString("DeltaValsRelativeDecreaseAscending", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Diagram type.
        /// </summary>
        public static string DiagramType {
            get {
                return ResourceManager.GetString("DiagramType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci  .
        /// </summary>
        public static string DiagramTypeExp {
            get {
                return ResourceManager.GetString("DiagramTypeExp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Diameter.
        /// </summary>
        public static string Diameter {
            get {
                return ResourceManager.GetString("Diameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Diameter.
        /// </summary>
        public static string DiameterExp {
            get {
                return ResourceManager.GetString("DiameterExp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci kLTB for the bottom flange.
        /// </summary>
        public static string DimensionLineTitleLTBBottom {
            get {
                return ResourceManager.GetString("DimensionLineTitleLTBBottom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci kLTB for the upper flange.
        /// </summary>
        public static string DimensionLineTitleLTBUpper {
            get {
                return ResourceManager.GetString("DimensionLineTitleLTBUpper", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Dimension LTB.
        /// </summary>
        public static string DimLineLTBRestrainsInside {
            get {
                return ResourceManager.GetString("DimLineLTBRestrainsInside", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Duct characteristics .
        /// </summary>
        public static string DuctCharacteristics {
            get {
                return ResourceManager.GetString("DuctCharacteristics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Δεpud,exp.
        /// </summary>
        public static string EpsudExp {
            get {
                return ResourceManager.GetString("EpsudExp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Δεpuk,exp.
        /// </summary>
        public static string EpsukExp {
            get {
                return ResourceManager.GetString("EpsukExp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Factor.
        /// </summary>
        public static string factorT {
            get {
                return ResourceManager.GetString("factorT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Bilinear With An Inclined Top Branch.
        /// </summary>
        public static string FireBilinerWithAnInclinedTopBranch {
            get {
                return ResourceManager.GetString("FireBilinerWithAnInclinedTopBranch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Bilinear Without An Inclined Top Branch.
        /// </summary>
        public static string FireBilinerWithOutAnInclinedTopBranch {
            get {
                return ResourceManager.GetString("FireBilinerWithOutAnInclinedTopBranch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Final value of final relaxation is not 1!.
        /// </summary>
        public static string FirstValFinalRelaxationZero {
            get {
                return ResourceManager.GetString("FirstValFinalRelaxationZero", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci fm,exp.
        /// </summary>
        public static string FmExp {
            get {
                return ResourceManager.GetString("FmExp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci fp0.1,exp.
        /// </summary>
        public static string Fp01Exp {
            get {
                return ResourceManager.GetString("Fp01Exp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci fp0.1k,exp.
        /// </summary>
        public static string Fp01kExp {
            get {
                return ResourceManager.GetString("Fp01kExp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci fpd,exp.
        /// </summary>
        public static string FpdExp {
            get {
                return ResourceManager.GetString("FpdExp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci fpk,exp.
        /// </summary>
        public static string FpkExp {
            get {
                return ResourceManager.GetString("FpkExp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci fr,exp.
        /// </summary>
        public static string FrExp {
            get {
                return ResourceManager.GetString("FrExp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci General.
        /// </summary>
        public static string General {
            get {
                return ResourceManager.GetString("General", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Gradual.
        /// </summary>
        public static string Gradual {
            get {
                return ResourceManager.GetString("Gradual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Hot rolled.
        /// </summary>
        public static string HotRolled {
            get {
                return ResourceManager.GetString("HotRolled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Hot rolled and processed.
        /// </summary>
        public static string HotRolledAndProcessed {
            get {
                return ResourceManager.GetString("HotRolledAndProcessed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Igh.
        /// </summary>
        public static string Igh {
            get {
                return ResourceManager.GetString("Igh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Ign.
        /// </summary>
        public static string Ign {
            get {
                return ResourceManager.GetString("Ign", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Indented.
        /// </summary>
        public static string Indented {
            get {
                return ResourceManager.GetString("Indented", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Indented wire.
        /// </summary>
        public static string IndentedWire {
            get {
                return ResourceManager.GetString("IndentedWire", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Iw.
        /// </summary>
        public static string Iw {
            get {
                return ResourceManager.GetString("Iw", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Iwn.
        /// </summary>
        public static string Iwn {
            get {
                return ResourceManager.GetString("Iwn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci kw,T.
        /// </summary>
        public static string kwT {
            get {
                return ResourceManager.GetString("kwT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci ky,T.
        /// </summary>
        public static string kyT {
            get {
                return ResourceManager.GetString("kyT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci kz,T.
        /// </summary>
        public static string kzT {
            get {
                return ResourceManager.GetString("kzT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Last value of final relaxation isn&apos;t 1!.
        /// </summary>
        public static string LastValFinalRelaxationOne {
            get {
                return ResourceManager.GetString("LastValFinalRelaxationOne", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Lattice girders.
        /// </summary>
        public static string LatticeGirders {
            get {
                return ResourceManager.GetString("LatticeGirders", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Length.
        /// </summary>
        public static string Length {
            get {
                return ResourceManager.GetString("Length", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Length,yT.
        /// </summary>
        public static string LengthyT {
            get {
                return ResourceManager.GetString("LengthyT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Length,zT.
        /// </summary>
        public static string LengthzT {
            get {
                return ResourceManager.GetString("LengthzT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Lg.
        /// </summary>
        public static string Lg {
            get {
                return ResourceManager.GetString("Lg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Lgm.
        /// </summary>
        public static string LgMirrored {
            get {
                return ResourceManager.GetString("LgMirrored", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Limestone.
        /// </summary>
        public static string Limestone {
            get {
                return ResourceManager.GetString("Limestone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Low relaxation.
        /// </summary>
        public static string LowRelaxation {
            get {
                return ResourceManager.GetString("LowRelaxation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci KLTb.
        /// </summary>
        public static string LtbB {
            get {
                return ResourceManager.GetString("LtbB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci KLTbT.
        /// </summary>
        public static string LtbBT {
            get {
                return ResourceManager.GetString("LtbBT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci KLTu.
        /// </summary>
        public static string LtbU {
            get {
                return ResourceManager.GetString("LtbU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci KLTuT.
        /// </summary>
        public static string LtbUT {
            get {
                return ResourceManager.GetString("LtbUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Concrete material models.
        /// </summary>
        public static string MatConcreteTableTitle {
            get {
                return ResourceManager.GetString("MatConcreteTableTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Material can&apos;t be set. Please correct it by a new job RefSt_WPF! if you don&apos;t have, contact your technical support for help!.
        /// </summary>
        public static string MaterialCanotBeSet {
            get {
                return ResourceManager.GetString("MaterialCanotBeSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Counry code.
        /// </summary>
        public static string MaterialChangeCode {
            get {
                return ResourceManager.GetString("MaterialChangeCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Exposure class index (related to EN 1992-1-1).
        /// </summary>
        public static string MaterialChangeExpClass {
            get {
                return ResourceManager.GetString("MaterialChangeExpClass", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Exposure class (related to  SIA 262:2013).
        /// </summary>
        public static string MaterialChangeExpClassSIA {
            get {
                return ResourceManager.GetString("MaterialChangeExpClassSIA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Change material models.
        /// </summary>
        public static string MaterialChangeTitle {
            get {
                return ResourceManager.GetString("MaterialChangeTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Material is not set!.
        /// </summary>
        public static string MaterialIsNotSet {
            get {
                return ResourceManager.GetString("MaterialIsNotSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Member material models.
        /// </summary>
        public static string MaterialTableTitle {
            get {
                return ResourceManager.GetString("MaterialTableTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci General material models.
        /// </summary>
        public static string MatGeneralTableTitle {
            get {
                return ResourceManager.GetString("MatGeneralTableTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Prestress steel material models.
        /// </summary>
        public static string MatPrestressSteelTableTitle {
            get {
                return ResourceManager.GetString("MatPrestressSteelTableTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Reinforcement material models.
        /// </summary>
        public static string MatReinforcementTableTitle {
            get {
                return ResourceManager.GetString("MatReinforcementTableTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Steel material models.
        /// </summary>
        public static string MatSteelTableTitle {
            get {
                return ResourceManager.GetString("MatSteelTableTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Timber material models.
        /// </summary>
        public static string MatTimberTableTitle {
            get {
                return ResourceManager.GetString("MatTimberTableTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Automatic calculation.
        /// </summary>
        public static string McrCalc {
            get {
                return ResourceManager.GetString("McrCalc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Mcr,T.
        /// </summary>
        public static string McrT {
            get {
                return ResourceManager.GetString("McrT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Micaceous.
        /// </summary>
        public static string Micaceous {
            get {
                return ResourceManager.GetString("Micaceous", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Final relaxation curve has wrong number of rows!.
        /// </summary>
        public static string MinNumberRowsFinalRelaxation {
            get {
                return ResourceManager.GetString("MinNumberRowsFinalRelaxation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Relative decrease curve has wrong number of rows!.
        /// </summary>
        public static string MinNumberRowsRelativeDecrease {
            get {
                return ResourceManager.GetString("MinNumberRowsRelativeDecrease", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Name.
        /// </summary>
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci No.
        /// </summary>
        public static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Cross-section is not selected.
        /// </summary>
        public static string NoSelected {
            get {
                return ResourceManager.GetString("NoSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Number of wires.
        /// </summary>
        public static string NumberOfWires {
            get {
                return ResourceManager.GetString("NumberOfWires", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci .
        /// </summary>
        public static string NumberOfWiresExp {
            get {
                return ResourceManager.GetString("NumberOfWiresExp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci O.
        /// </summary>
        public static string O {
            get {
                return ResourceManager.GetString("O", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Component has wrong Cs number! Please, check or recalculate component..
        /// </summary>
        public static string OneComponentCss {
            get {
                return ResourceManager.GetString("OneComponentCss", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Other.
        /// </summary>
        public static string Other {
            get {
                return ResourceManager.GetString("Other", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Oval.
        /// </summary>
        public static string Oval {
            get {
                return ResourceManager.GetString("Oval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Parabolic.
        /// </summary>
        public static string Parabolic {
            get {
                return ResourceManager.GetString("Parabolic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Patented.
        /// </summary>
        public static string Patented {
            get {
                return ResourceManager.GetString("Patented", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Percentage.
        /// </summary>
        public static string Percentage {
            get {
                return ResourceManager.GetString("Percentage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Plain.
        /// </summary>
        public static string Plain {
            get {
                return ResourceManager.GetString("Plain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Plain round bar.
        /// </summary>
        public static string PlainRoundBar {
            get {
                return ResourceManager.GetString("PlainRoundBar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Plain round wire.
        /// </summary>
        public static string PlainRoundWire {
            get {
                return ResourceManager.GetString("PlainRoundWire", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Production.
        /// </summary>
        public static string Production {
            get {
                return ResourceManager.GetString("Production", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Production method.
        /// </summary>
        public static string ProductionExp {
            get {
                return ResourceManager.GetString("ProductionExp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Quartzite.
        /// </summary>
        public static string Quartzite {
            get {
                return ResourceManager.GetString("Quartzite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Ratio.
        /// </summary>
        public static string Ratio {
            get {
                return ResourceManager.GetString("Ratio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Ratio value of final relaxation is zero or negative!.
        /// </summary>
        public static string RatioValsFinalRelaxationAscending {
            get {
                return ResourceManager.GetString("RatioValsFinalRelaxationAscending", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Rect.
        /// </summary>
        public static string Rect {
            get {
                return ResourceManager.GetString("Rect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Reinforcement characteristics .
        /// </summary>
        public static string ReinforcementCharacteristics {
            get {
                return ResourceManager.GetString("ReinforcementCharacteristics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Relaxation class.
        /// </summary>
        public static string RelaxationClass {
            get {
                return ResourceManager.GetString("RelaxationClass", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Relaxation class.
        /// </summary>
        public static string RelaxationClassExp {
            get {
                return ResourceManager.GetString("RelaxationClassExp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Relaxation definition.
        /// </summary>
        public static string RelaxationDefinition {
            get {
                return ResourceManager.GetString("RelaxationDefinition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Relaxation definition.
        /// </summary>
        public static string RelaxationDefinitionExp {
            get {
                return ResourceManager.GetString("RelaxationDefinitionExp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Relaxation table.
        /// </summary>
        public static string RelaxationTable {
            get {
                return ResourceManager.GetString("RelaxationTable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci RHSg.
        /// </summary>
        public static string RHSg {
            get {
                return ResourceManager.GetString("RHSg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Ribbed.
        /// </summary>
        public static string Ribbed {
            get {
                return ResourceManager.GetString("Ribbed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Ribbed bar.
        /// </summary>
        public static string RibbedBar {
            get {
                return ResourceManager.GetString("RibbedBar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci ρ1000,exp.
        /// </summary>
        public static string Ro1000Exp {
            get {
                return ResourceManager.GetString("Ro1000Exp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci ρ∞,exp.
        /// </summary>
        public static string RoInfinityExp {
            get {
                return ResourceManager.GetString("RoInfinityExp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Rolled 2I.
        /// </summary>
        public static string Rolled2I {
            get {
                return ResourceManager.GetString("Rolled2I", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Rolled 2Lt.
        /// </summary>
        public static string Rolled2Lt {
            get {
                return ResourceManager.GetString("Rolled2Lt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Rolled 2Lu.
        /// </summary>
        public static string Rolled2Lu {
            get {
                return ResourceManager.GetString("Rolled2Lu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Rolled 2Uc.
        /// </summary>
        public static string Rolled2Uc {
            get {
                return ResourceManager.GetString("Rolled2Uc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Rolled 2Uo.
        /// </summary>
        public static string Rolled2Uo {
            get {
                return ResourceManager.GetString("Rolled2Uo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Rolled angle.
        /// </summary>
        public static string RolledAngle {
            get {
                return ResourceManager.GetString("RolledAngle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Rolled CHS.
        /// </summary>
        public static string RolledCHS {
            get {
                return ResourceManager.GetString("RolledCHS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Rolled I.
        /// </summary>
        public static string RolledI {
            get {
                return ResourceManager.GetString("RolledI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Rolled RHS.
        /// </summary>
        public static string RolledRHS {
            get {
                return ResourceManager.GetString("RolledRHS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Rolled T.
        /// </summary>
        public static string RolledT {
            get {
                return ResourceManager.GetString("RolledT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Rolled U.
        /// </summary>
        public static string RolledU {
            get {
                return ResourceManager.GetString("RolledU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Sandstone.
        /// </summary>
        public static string Sandstone {
            get {
                return ResourceManager.GetString("Sandstone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Mcr,T small con be used only if the structure do not have members. In any other case it will be overridden by automatic calculation.
        /// </summary>
        public static string setMcrT {
            get {
                return ResourceManager.GetString("setMcrT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Smooth.
        /// </summary>
        public static string Smooth {
            get {
                return ResourceManager.GetString("Smooth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Strand.
        /// </summary>
        public static string Strand {
            get {
                return ResourceManager.GetString("Strand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Strands&amp;wires.
        /// </summary>
        public static string StrandsWires {
            get {
                return ResourceManager.GetString("StrandsWires", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Stress relieved.
        /// </summary>
        public static string StressRelieved {
            get {
                return ResourceManager.GetString("StressRelieved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Sudden.
        /// </summary>
        public static string Sudden {
            get {
                return ResourceManager.GetString("Sudden", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Surface characteristic.
        /// </summary>
        public static string SurfaceCharacteristic {
            get {
                return ResourceManager.GetString("SurfaceCharacteristic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Surface characteristic.
        /// </summary>
        public static string SurfaceCharacteristicExp {
            get {
                return ResourceManager.GetString("SurfaceCharacteristicExp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Tendon characteristics .
        /// </summary>
        public static string TendonCharacteristics {
            get {
                return ResourceManager.GetString("TendonCharacteristics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Tg.
        /// </summary>
        public static string Tg {
            get {
                return ResourceManager.GetString("Tg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Tw.
        /// </summary>
        public static string Tw {
            get {
                return ResourceManager.GetString("Tw", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Type.
        /// </summary>
        public static string Type {
            get {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Type of cross-section.
        /// </summary>
        public static string TypeExp {
            get {
                return ResourceManager.GetString("TypeExp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Ug.
        /// </summary>
        public static string Ug {
            get {
                return ResourceManager.GetString("Ug", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Unit mass.
        /// </summary>
        public static string UnitMass {
            get {
                return ResourceManager.GetString("UnitMass", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Unknown.
        /// </summary>
        public static string Unknown {
            get {
                return ResourceManager.GetString("Unknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci User defined.
        /// </summary>
        public static string UserDefined {
            get {
                return ResourceManager.GetString("UserDefined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Userinput factor.
        /// </summary>
        public static string Userinputfactor {
            get {
                return ResourceManager.GetString("Userinputfactor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Userinput length.
        /// </summary>
        public static string Userinputlength {
            get {
                return ResourceManager.GetString("Userinputlength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Mcr,T.
        /// </summary>
        public static string UserinputMcr {
            get {
                return ResourceManager.GetString("UserinputMcr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Weakened cross-section characteristics .
        /// </summary>
        public static string WeakenedCrossSectionCharacteristics {
            get {
                return ResourceManager.GetString("WeakenedCrossSectionCharacteristics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Wire.
        /// </summary>
        public static string Wire {
            get {
                return ResourceManager.GetString("Wire", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Wire fabrics.
        /// </summary>
        public static string WireFabrics {
            get {
                return ResourceManager.GetString("WireFabrics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Yes.
        /// </summary>
        public static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci ψy,T.
        /// </summary>
        public static string yyT {
            get {
                return ResourceManager.GetString("yyT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Zg.
        /// </summary>
        public static string Zg {
            get {
                return ResourceManager.GetString("Zg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá lokalizovaný řetězec, podobný řetězci Ψz,T.
        /// </summary>
        public static string zzT {
            get {
                return ResourceManager.GetString("zzT", resourceCulture);
            }
        }
    }
}
