namespace SyneLin.WsLibCssService.Properties {
    using Singletons;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class Resources {
        
        internal static string NoDesignData {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(1267), resourceCulture);
            }
        }

        internal static string NoDesignData1 {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(61453), resourceCulture);
            }
        }

        internal static string NotPosiibleDeleteStirrupVertex {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(61480), resourceCulture);
            }
        }
        
        internal static string NotPossibleChangeBarProperties {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(61541), resourceCulture);
            }
        }
        
        internal static string NotPossibleChangeNumberBar {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(61602), resourceCulture);
            }
        }
        
        internal static string NotPossibleChangeNumberTendon {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(61655), resourceCulture);
            }
        }
        
        internal static string NotPossibleChangeNumberTendonDucts {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(61714), resourceCulture);
            }
        }
        
        internal static string NotPossibleChangeTendonDuctsProperties {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(61783), resourceCulture);
            }
        }
        
        internal static string NotPossibleChangeTendonProperties {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(61860), resourceCulture);
            }
        }
        
        internal static string NotPossibleCreateLinks {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(61927), resourceCulture);
            }
        }
        
        internal static string NotPossibleCreateReinfLayer {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(61972), resourceCulture);
            }
        }
        
        internal static string NotPossibleCreateStirrup {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(62027), resourceCulture);
            }
        }
        
        internal static string NotPossibleCreateTendonDuctLayer {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(62076), resourceCulture);
            }
        }
        
        internal static string NotPossibleCreateTendonLayer {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(62141), resourceCulture);
            }
        }
        
        internal static string NotPossibleDeleteLinks {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(62198), resourceCulture);
            }
        }
        
        internal static string NotPossibleDeleteReinfLayer {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(62243), resourceCulture);
            }
        }
        
        internal static string NotPossibleDeleteStirrup {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(62298), resourceCulture);
            }
        }
        
        internal static string NotPossibleDeleteTendonDuctLayer {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(62347), resourceCulture);
            }
        }
        
        internal static string NotPossibleDeleteTendonLayer {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(62412), resourceCulture);
            }
        }
        
        internal static string NotPossibleToChangePrestressing {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(62469), resourceCulture);
            }
        }
        
        internal static string NotSetBarPosition {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(62532), resourceCulture);
            }
        }
        
        internal static string NotSetTendonDuctPosition {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(62567), resourceCulture);
            }
        }
        
        internal static string NotSetTendonPosition {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(62616), resourceCulture);
            }
        }
        
        internal static string NotSingleIntegralCss {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(62657), resourceCulture);
            }
        }
        
        internal static string NotSingleIntegralCss1 {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(62698), resourceCulture);
            }
        }
        
        internal static string NotTemplatesBecauseOfBent {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(62741), resourceCulture);
            }
        }
        
        internal static string Nut {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(62792), resourceCulture);
            }
        }
        
        internal static string NutDiameterLesser {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(62799), resourceCulture);
            }
        }
        
        internal static string nutGrade {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(62834), resourceCulture);
            }
        }
        
        internal static string OShape {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(62851), resourceCulture);
            }
        }
        
        internal static string Oval {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(62864), resourceCulture);
            }
        }
        
        internal static string Overlap {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(62873), resourceCulture);
            }
        }
        
        internal static string PaintingSurface {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(62888), resourceCulture);
            }
        }
        
        internal static string Phase {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(62919), resourceCulture);
            }
        }
        
        internal static string Plate {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(62930), resourceCulture);
            }
        }
        
        internal static string PoissonValidation {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(62941), resourceCulture);
            }
        }
        
        internal static string Prop {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(62976), resourceCulture);
            }
        }
        
        internal static string ResourceR {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(62985), resourceCulture);
            }
        }
        
        internal static string ResourceR1 {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(62988), resourceCulture);
            }
        }
        
        internal static string Radius {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(62993), resourceCulture);
            }
        }
        
        internal static string RangePhase {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(63006), resourceCulture);
            }
        }
        
        internal static string ReadFromNavFileError {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(63027), resourceCulture);
            }
        }
        
        internal static string ReadReinfSectFileFilter {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(63068), resourceCulture);
            }
        }
        
        internal static string ReadReinfSectFileTitle {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(63115), resourceCulture);
            }
        }
        
        internal static string Rectangle {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(63160), resourceCulture);
            }
        }
        
        internal static string ReinfLayersNotFound {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(63179), resourceCulture);
            }
        }
        
        internal static string ReinforcementTemplate {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(63218), resourceCulture);
            }
        }
        
        internal static string ReinfSecStirrupRoundedNotCreated {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(63261), resourceCulture);
            }
        }
        
        internal static string ReinfSection {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(63326), resourceCulture);
            }
        }
        
        internal static string ReinfTemplateDiffShape {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(63351), resourceCulture);
            }
        }
        
        internal static string ReinfTemplateReinfYZ {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(63396), resourceCulture);
            }
        }
        
        internal static string RelativePosition {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(63437), resourceCulture);
            }
        }
        
        internal static string Right {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(63470), resourceCulture);
            }
        }
        
        internal static string RightDeckThickness {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(63481), resourceCulture);
            }
        }
        
        internal static string RolledIPar {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(63518), resourceCulture);
            }
        }
        
        internal static string RolledLPar {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(63539), resourceCulture);
            }
        }
        
        internal static string RolledTI {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(63560), resourceCulture);
            }
        }
        
        internal static string RolledUPar {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(63577), resourceCulture);
            }
        }
        
        internal static string ROShape {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(63598), resourceCulture);
            }
        }
        
        internal static string ResourceRt {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(63613), resourceCulture);
            }
        }
        
        internal static string ResourceRy {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(63618), resourceCulture);
            }
        }
        
        internal static string SecondaryShearCalcError {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(63623), resourceCulture);
            }
        }
        
        internal static string selBolt {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(63670), resourceCulture);
            }
        }
        
        internal static string SelectReinfBars {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(63685), resourceCulture);
            }
        }
        
        internal static string SelectStirrupVertex {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(63716), resourceCulture);
            }
        }
        
        internal static string SelectNut {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(63755), resourceCulture);
            }
        }
        
        internal static string selWasher {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(63768), resourceCulture);
            }
        }
        
        internal static string Shape {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(63787), resourceCulture);
            }
        }
        
        internal static string ShapeCreatedSucces {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(63798), resourceCulture);
            }
        }

        internal static string SigMuSubtitle {
            get {
                return SingletonHolder236.GetString(IvoryVault.GetResourceManager(), ResourceKeyTable.GetKey(589), resourceCulture);
            }
        }
    }
}
