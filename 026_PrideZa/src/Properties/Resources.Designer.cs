namespace PrideZa.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // Tato třída byla automaticky vygenerována třídou StronglyTypedResourceBuilder.
    // pomocí nástroje, jako je ResGen nebo Visual Studio.
    // Chcete-li přidat nebo odebrat člena, upravte soubor .ResX a spusťte znovu nástroj ResGen
    // s možností /str nebo přestavte projekt VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.DebuggerStepThroughAttribute()]
        internal Resources() {
        }

        /// <summary>
        ///   Vrací v mezipaměti použitou instanci ResourceManager této třídy.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::PrideZa.Translation.KeyResourceManager("PrideZa.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Přepíše vlastnost aktuálního podprocesu CurrentUICulture vyhledáním prostředků
        ///   pomocí této třídy s pevně daným typem.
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
        ///   Hledá lokalizovaný řetězec podobný There are no BIM component properties connected to the selected breps. Do you want to add a BIM component property to a selected brep?.
        /// </summary>
        public static string AddItemBimNotConnectedWarning {
            get {
                return ResourceManager.GetString("AddItemBimNotConnectedWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Design checks and connection checks will be added to the model..
        /// </summary>
        public static string AddResultTT {
            get {
                return ResourceManager.GetString("AddResultTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný All together..
        /// </summary>
        public static string AllTogether {
            get {
                return ResourceManager.GetString("AllTogether", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný A_min, b_min.
        /// </summary>
        public static string AMin {
            get {
                return ResourceManager.GetString("AMin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Analyzed members.
        /// </summary>
        public static string AnalyzedMembers {
            get {
                return ResourceManager.GetString("AnalyzedMembers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Applied uniform load.
        /// </summary>
        public static string Applied {
            get {
                return ResourceManager.GetString("Applied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Assigned :.
        /// </summary>
        public static string AssignedItem {
            get {
                return ResourceManager.GetString("AssignedItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Name:.
        /// </summary>
        public static string AssignedName {
            get {
                return ResourceManager.GetString("AssignedName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný avalible items.
        /// </summary>
        public static string AvailableItems {
            get {
                return ResourceManager.GetString("AvailableItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Begin node.
        /// </summary>
        public static string BeginNode {
            get {
                return ResourceManager.GetString("BeginNode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Bolt grade.
        /// </summary>
        public static string Boltgrade {
            get {
                return ResourceManager.GetString("Boltgrade", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Bulk selection.
        /// </summary>
        public static string BulkSelection {
            get {
                return ResourceManager.GetString("BulkSelection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Calculate all.
        /// </summary>
        public static string CalculateAll {
            get {
                return ResourceManager.GetString("CalculateAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Calculate all members..
        /// </summary>
        public static string CalculateAllTT {
            get {
                return ResourceManager.GetString("CalculateAllTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Calculate item.
        /// </summary>
        public static string CalculateItem {
            get {
                return ResourceManager.GetString("CalculateItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Calculate all members in the item..
        /// </summary>
        public static string CalculateItemTT {
            get {
                return ResourceManager.GetString("CalculateItemTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Cancel.
        /// </summary>
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Cancel conversion.
        /// </summary>
        public static string CancelConversion {
            get {
                return ResourceManager.GetString("CancelConversion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Cancel the conversion will cause you to lose all of your configuration process data, are you sure you want to proceed?.
        /// </summary>
        public static string CancelConversionText {
            get {
                return ResourceManager.GetString("CancelConversionText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Cancel import.
        /// </summary>
        public static string CancelImport {
            get {
                return ResourceManager.GetString("CancelImport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Cannot delete connection: at least one item must remain..
        /// </summary>
        public static string CannotDeleteConnectionWarning {
            get {
                return ResourceManager.GetString("CannotDeleteConnectionWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Do you wish to cancel the definition of reinforcement items before the project end?.
        /// </summary>
        public static string CloseModuleQuestion {
            get {
                return ResourceManager.GetString("CloseModuleQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Design code.
        /// </summary>
        public static string Code {
            get {
                return ResourceManager.GetString("Code", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Combinations.
        /// </summary>
        public static string Combinations {
            get {
                return ResourceManager.GetString("Combinations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Concrete.
        /// </summary>
        public static string Concrete {
            get {
                return ResourceManager.GetString("Concrete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Connected members.
        /// </summary>
        public static string ConnectedMembers {
            get {
                return ResourceManager.GetString("ConnectedMembers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Connection.
        /// </summary>
        public static string Connection {
            get {
                return ResourceManager.GetString("Connection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Connection point.
        /// </summary>
        public static string ConnectionPoint {
            get {
                return ResourceManager.GetString("ConnectionPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Connections.
        /// </summary>
        public static string Connections {
            get {
                return ResourceManager.GetString("Connections", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Continue.
        /// </summary>
        public static string Continue {
            get {
                return ResourceManager.GetString("Continue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Convert connection into an item in the checkbot library for quick access in the future..
        /// </summary>
        public static string ConversinToolTip {
            get {
                return ResourceManager.GetString("ConversinToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Convert to library item.
        /// </summary>
        public static string Conversion {
            get {
                return ResourceManager.GetString("Conversion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Conversion table.
        /// </summary>
        public static string ConversionTable {
            get {
                return ResourceManager.GetString("ConversionTable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Country code does not match the active country code in PrideZa..
        /// </summary>
        public static string CountryCodeNotMatch {
            get {
                return ResourceManager.GetString("CountryCodeNotMatch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Create project.
        /// </summary>
        public static string CreateProject {
            get {
                return ResourceManager.GetString("CreateProject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Cross-sections.
        /// </summary>
        public static string CrossSections {
            get {
                return ResourceManager.GetString("CrossSections", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Date.
        /// </summary>
        public static string Date {
            get {
                return ResourceManager.GetString("Date", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Definition of loads.
        /// </summary>
        public static string DefinitionOfLoads {
            get {
                return ResourceManager.GetString("DefinitionOfLoads", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Do you wish to delete the connection &apos;{0}&apos;?.
        /// </summary>
        public static string DeleteConnectionQuestion {
            get {
                return ResourceManager.GetString("DeleteConnectionQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Do you really want to delete the member &apos;{0}&apos;?.
        /// </summary>
        public static string DeleteMemberQuestion {
            get {
                return ResourceManager.GetString("DeleteMemberQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Delete selected items?.
        /// </summary>
        public static string DeleteSelectedItemsQuestion {
            get {
                return ResourceManager.GetString("DeleteSelectedItemsQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Design member.
        /// </summary>
        public static string DesignMember {
            get {
                return ResourceManager.GetString("DesignMember", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Design work time.
        /// </summary>
        public static string DesignWorkTime {
            get {
                return ResourceManager.GetString("DesignWorkTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Divide.
        /// </summary>
        public static string Divide {
            get {
                return ResourceManager.GetString("Divide", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Both members have to be continuous or ended in order to divide them into two separate ones..
        /// </summary>
        public static string DivideDisabledTT {
            get {
                return ResourceManager.GetString("DivideDisabledTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Divide selected member into separated members in the begin node and the end node..
        /// </summary>
        public static string DivideTT {
            get {
                return ResourceManager.GetString("DivideTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Eccentricity ey.
        /// </summary>
        public static string EccentricityEy {
            get {
                return ResourceManager.GetString("EccentricityEy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Eccentricity ez.
        /// </summary>
        public static string EccentricityEz {
            get {
                return ResourceManager.GetString("EccentricityEz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Elements.
        /// </summary>
        public static string Elements {
            get {
                return ResourceManager.GetString("Elements", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný End node.
        /// </summary>
        public static string EndNode {
            get {
                return ResourceManager.GetString("EndNode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Evaluation criteria effect.
        /// </summary>
        public static string Evalcriteffects {
            get {
                return ResourceManager.GetString("Evalcriteffects", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Ev. Type.
        /// </summary>
        public static string EvType {
            get {
                return ResourceManager.GetString("EvType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Exclusive.
        /// </summary>
        public static string Exclusive {
            get {
                return ResourceManager.GetString("Exclusive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Welds fatigue.
        /// </summary>
        public static string Fatigue {
            get {
                return ResourceManager.GetString("Fatigue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Finish.
        /// </summary>
        public static string Finish {
            get {
                return ResourceManager.GetString("Finish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Required fire resistance time.
        /// </summary>
        public static string FireResistance {
            get {
                return ResourceManager.GetString("FireResistance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Functionality.
        /// </summary>
        public static string Functionality {
            get {
                return ResourceManager.GetString("Functionality", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Click &apos;¦Select¦&apos; member in the list and click on it in 3D..
        /// </summary>
        public static string HintText {
            get {
                return ResourceManager.GetString("HintText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Convert the connection into an item of project. Item can be assigned to any member in the project..
        /// </summary>
        public static string HintTT {
            get {
                return ResourceManager.GetString("HintTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Converted Item.
        /// </summary>
        public static string ImportedItem {
            get {
                return ResourceManager.GetString("ImportedItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Converted items.
        /// </summary>
        public static string ImportedItems {
            get {
                return ResourceManager.GetString("ImportedItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný The items included in this list have been created based on all the connection checks done to date..
        /// </summary>
        public static string ImportedItemsTT {
            get {
                return ResourceManager.GetString("ImportedItemsTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Choose a CBA file..
        /// </summary>
        public static string ImportXmlTooltip {
            get {
                return ResourceManager.GetString("ImportXmlTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný item.
        /// </summary>
        public static string Item {
            get {
                return ResourceManager.GetString("Item", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Items reset will cause results reset..
        /// </summary>
        public static string ItemsReset {
            get {
                return ResourceManager.GetString("ItemsReset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný {0} does not include this plugin module. It can be licensed in the Software activation dialog in PrideZa Menu..
        /// </summary>
        public static string LicErrProjectNotOpen_chn {
            get {
                return ResourceManager.GetString("LicErrProjectNotOpen_chn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný {0} does not include a plugin module. You can apply a licence in PrideZa license manager in PrideZa Menu..
        /// </summary>
        public static string LicErrProjectNotOpen_enhance {
            get {
                return ResourceManager.GetString("LicErrProjectNotOpen_enhance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný {0} does not include a plugin module. You can purchase and apply a licence in PrideZa licence manager in PrideZa Menu..
        /// </summary>
        public static string LicErrProjectNotOpen_ind {
            get {
                return ResourceManager.GetString("LicErrProjectNotOpen_ind", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Link.
        /// </summary>
        public static string Link {
            get {
                return ResourceManager.GetString("Link", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný List of project items.
        /// </summary>
        public static string ListOfProjectItems {
            get {
                return ResourceManager.GetString("ListOfProjectItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Load cases.
        /// </summary>
        public static string LoadCases {
            get {
                return ResourceManager.GetString("LoadCases", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Load configurator.
        /// </summary>
        public static string LoadConfigurator {
            get {
                return ResourceManager.GetString("LoadConfigurator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Load group.
        /// </summary>
        public static string LoadGroup {
            get {
                return ResourceManager.GetString("LoadGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Load update.
        /// </summary>
        public static string LoadUpdate {
            get {
                return ResourceManager.GetString("LoadUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Load update will cause results reset..
        /// </summary>
        public static string LoadUpdateTT {
            get {
                return ResourceManager.GetString("LoadUpdateTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Material.
        /// </summary>
        public static string Material {
            get {
                return ResourceManager.GetString("Material", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Materials.
        /// </summary>
        public static string Materials {
            get {
                return ResourceManager.GetString("Materials", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Member.
        /// </summary>
        public static string Member {
            get {
                return ResourceManager.GetString("Member", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Members.
        /// </summary>
        public static string Members {
            get {
                return ResourceManager.GetString("Members", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Merge.
        /// </summary>
        public static string Merge {
            get {
                return ResourceManager.GetString("Merge", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný At least one member has to be continuous or both members ended..
        /// </summary>
        public static string MergeDisabledTT {
            get {
                return ResourceManager.GetString("MergeDisabledTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Merge issues.
        /// </summary>
        public static string MergeIssue {
            get {
                return ResourceManager.GetString("MergeIssue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Merging of members failed.
        /// </summary>
        public static string MergeMemberErr {
            get {
                return ResourceManager.GetString("MergeMemberErr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Merging of members failed. At least one member is continuous. Only members connected with an ended member can be merged. This problem can be solved in PrideZa..
        /// </summary>
        public static string MergeMemberErrInfo {
            get {
                return ResourceManager.GetString("MergeMemberErrInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Merge selected members, remove one of them..
        /// </summary>
        public static string MergeMembers {
            get {
                return ResourceManager.GetString("MergeMembers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Merge the second member into the first selected one. The second one is removed..
        /// </summary>
        public static string MergeTT {
            get {
                return ResourceManager.GetString("MergeTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Message.
        /// </summary>
        public static string Message {
            get {
                return ResourceManager.GetString("Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Cross-sections for following records missing: &apos;{0}&apos;.
        /// </summary>
        public static string MissingFileError {
            get {
                return ResourceManager.GetString("MissingFileError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Cross-section missing for record &apos;{0}&apos;.
        /// </summary>
        public static string MissingRecord {
            get {
                return ResourceManager.GetString("MissingRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Name.
        /// </summary>
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný National annex.
        /// </summary>
        public static string NationalAnnex {
            get {
                return ResourceManager.GetString("NationalAnnex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Create continuous member.
        /// </summary>
        public static string NewContinuousMember {
            get {
                return ResourceManager.GetString("NewContinuousMember", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Create ended member.
        /// </summary>
        public static string NewEndedMember {
            get {
                return ResourceManager.GetString("NewEndedMember", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Create intermed node.
        /// </summary>
        public static string NewIntermedNode {
            get {
                return ResourceManager.GetString("NewIntermedNode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný New Items.
        /// </summary>
        public static string NewItemRibbonGroup {
            get {
                return ResourceManager.GetString("NewItemRibbonGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Node.
        /// </summary>
        public static string Node {
            get {
                return ResourceManager.GetString("Node", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Project does not contain any items..
        /// </summary>
        public static string NoItemsInProject {
            get {
                return ResourceManager.GetString("NoItemsInProject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Only standalone mode.
        /// </summary>
        public static string NoItemsInStandaloneProject {
            get {
                return ResourceManager.GetString("NoItemsInStandaloneProject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Not configured.
        /// </summary>
        public static string NotConfigured {
            get {
                return ResourceManager.GetString("NotConfigured", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný You can select just one item..
        /// </summary>
        public static string OneSelection {
            get {
                return ResourceManager.GetString("OneSelection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Original name.
        /// </summary>
        public static string OriginalName {
            get {
                return ResourceManager.GetString("OriginalName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Bottom.
        /// </summary>
        public static string Palette_Background_bottom {
            get {
                return ResourceManager.GetString("Palette_Background_bottom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Top.
        /// </summary>
        public static string Palette_Background_top {
            get {
                return ResourceManager.GetString("Palette_Background_top", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Bearing Plates.
        /// </summary>
        public static string Palette_BearingPlate {
            get {
                return ResourceManager.GetString("Palette_BearingPlate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Concrete.
        /// </summary>
        public static string Palette_Concrete {
            get {
                return ResourceManager.GetString("Palette_Concrete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Current.
        /// </summary>
        public static string Palette_Current {
            get {
                return ResourceManager.GetString("Palette_Current", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Loads.
        /// </summary>
        public static string Palette_Load {
            get {
                return ResourceManager.GetString("Palette_Load", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Reinforcement Bar.
        /// </summary>
        public static string Palette_ReinforcementBar {
            get {
                return ResourceManager.GetString("Palette_ReinforcementBar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Shear Reinforcement.
        /// </summary>
        public static string Palette_ReinforcementStirrup {
            get {
                return ResourceManager.GetString("Palette_ReinforcementStirrup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Bolt Groups.
        /// </summary>
        public static string Palette_Support {
            get {
                return ResourceManager.GetString("Palette_Support", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Path {0} does not exist!.
        /// </summary>
        public static string PathNotExists {
            get {
                return ResourceManager.GetString("PathNotExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Existing project items and properties assigned to the project members will be RESET..
        /// </summary>
        public static string ProjectItemsWillBeReset {
            get {
                return ResourceManager.GetString("ProjectItemsWillBeReset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Project type:.
        /// </summary>
        public static string ProjectType {
            get {
                return ResourceManager.GetString("ProjectType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Properties.
        /// </summary>
        public static string Properties {
            get {
                return ResourceManager.GetString("Properties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Reinforcements.
        /// </summary>
        public static string Reinforcements {
            get {
                return ResourceManager.GetString("Reinforcements", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Relative humidity.
        /// </summary>
        public static string RelHumidity {
            get {
                return ResourceManager.GetString("RelHumidity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Reset all items will cause results reset..
        /// </summary>
        public static string ResetTT {
            get {
                return ResourceManager.GetString("ResetTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Result classes.
        /// </summary>
        public static string ResultClasses {
            get {
                return ResourceManager.GetString("ResultClasses", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Possible result reset if any new load is selected..
        /// </summary>
        public static string ResultClassesTT {
            get {
                return ResourceManager.GetString("ResultClassesTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný R_min.
        /// </summary>
        public static string RMin {
            get {
                return ResourceManager.GetString("RMin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Save.
        /// </summary>
        public static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Select Design Code.
        /// </summary>
        public static string SelectDesignCode {
            get {
                return ResourceManager.GetString("SelectDesignCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Select a member for the conversion..
        /// </summary>
        public static string SelectionWarning_NoMembers {
            get {
                return ResourceManager.GetString("SelectionWarning_NoMembers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Select member in a selected node for the conversion..
        /// </summary>
        public static string SelectionWarning_NoMembersInSelectedNode {
            get {
                return ResourceManager.GetString("SelectionWarning_NoMembersInSelectedNode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Select nodes or members for the conversion..
        /// </summary>
        public static string SelectionWarning_NoNodes {
            get {
                return ResourceManager.GetString("SelectionWarning_NoNodes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Nothing is selected.
        /// </summary>
        public static string SelectionWarning_NothingSelected {
            get {
                return ResourceManager.GetString("SelectionWarning_NothingSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Select node.
        /// </summary>
        public static string SelectNode {
            get {
                return ResourceManager.GetString("SelectNode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Select all members in the node.
        /// </summary>
        public static string SelectSubstructureButtonTT {
            get {
                return ResourceManager.GetString("SelectSubstructureButtonTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný SLS char.
        /// </summary>
        public static string SLSChar {
            get {
                return ResourceManager.GetString("SLSChar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný SLS frequent.
        /// </summary>
        public static string SLSFreq {
            get {
                return ResourceManager.GetString("SLSFreq", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný SLS quasi.
        /// </summary>
        public static string SLSQuasi {
            get {
                return ResourceManager.GetString("SLSQuasi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Source project.
        /// </summary>
        public static string SourceProject {
            get {
                return ResourceManager.GetString("SourceProject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Standard.
        /// </summary>
        public static string Standard {
            get {
                return ResourceManager.GetString("Standard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Steel.
        /// </summary>
        public static string Steel {
            get {
                return ResourceManager.GetString("Steel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Steel grade.
        /// </summary>
        public static string SteelGrade {
            get {
                return ResourceManager.GetString("SteelGrade", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Structural model.
        /// </summary>
        public static string StructuralModel {
            get {
                return ResourceManager.GetString("StructuralModel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Substructures.
        /// </summary>
        public static string Substructures {
            get {
                return ResourceManager.GetString("Substructures", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Synchronization cancelled..
        /// </summary>
        public static string SyncCancelled {
            get {
                return ResourceManager.GetString("SyncCancelled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Synchronize all.
        /// </summary>
        public static string SynchronizeAll {
            get {
                return ResourceManager.GetString("SynchronizeAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Are you sure that you want to synchronize all items?.
        /// </summary>
        public static string SynchronizeAllQuestion {
            get {
                return ResourceManager.GetString("SynchronizeAllQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Synchronize item settings with selected connections..
        /// </summary>
        public static string SynchronizeAllTT {
            get {
                return ResourceManager.GetString("SynchronizeAllTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Synchronize selected item.
        /// </summary>
        public static string SynchronizeItem {
            get {
                return ResourceManager.GetString("SynchronizeItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Synchronize selected item settings with selected connections..
        /// </summary>
        public static string SynchronizeItemTT {
            get {
                return ResourceManager.GetString("SynchronizeItemTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Connection geometry changed!.
        /// </summary>
        public static string SyncValidationGeometryWarning {
            get {
                return ResourceManager.GetString("SyncValidationGeometryWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Connection load settings synchronized!.
        /// </summary>
        public static string SyncValidationLoadInfo {
            get {
                return ResourceManager.GetString("SyncValidationLoadInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Connection load changed!.
        /// </summary>
        public static string SyncValidationLoadWarning {
            get {
                return ResourceManager.GetString("SyncValidationLoadWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Merged members changed!.
        /// </summary>
        public static string SyncValidationMergedMembers {
            get {
                return ResourceManager.GetString("SyncValidationMergedMembers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Do you wish synchronize the current connection settings (geometry, location, and reinforcements) with the centre line members in the whole structural model?.
        /// </summary>
        public static string SyncValidationSyncWholeModel {
            get {
                return ResourceManager.GetString("SyncValidationSyncWholeModel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný The whole structural model is affected..
        /// </summary>
        public static string SyncValidationWholeModelIsAffected {
            get {
                return ResourceManager.GetString("SyncValidationWholeModelIsAffected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Together.
        /// </summary>
        public static string Together {
            get {
                return ResourceManager.GetString("Together", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Type.
        /// </summary>
        public static string Type {
            get {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Used Connections.
        /// </summary>
        public static string UsedConnectionsInfo {
            get {
                return ResourceManager.GetString("UsedConnectionsInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Used Materials.
        /// </summary>
        public static string UsedMaterials {
            get {
                return ResourceManager.GetString("UsedMaterials", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Changed.
        /// </summary>
        public static string ValChanged {
            get {
                return ResourceManager.GetString("ValChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný The connections are not compatible or could not be read..
        /// </summary>
        public static string ValCouldNotRead {
            get {
                return ResourceManager.GetString("ValCouldNotRead", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Proceed with the synchronization?.
        /// </summary>
        public static string ValProceed {
            get {
                return ResourceManager.GetString("ValProceed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Do you wish to synchronize the selected item?.
        /// </summary>
        public static string ValSync {
            get {
                return ResourceManager.GetString("ValSync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Cd, tdx.
        /// </summary>
        public static string ValueX {
            get {
                return ResourceManager.GetString("ValueX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný C_y, t_dy.
        /// </summary>
        public static string ValueY {
            get {
                return ResourceManager.GetString("ValueY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný C_z, t_dz.
        /// </summary>
        public static string ValueZ {
            get {
                return ResourceManager.GetString("ValueZ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný The item will be updated..
        /// </summary>
        public static string ValWillUpdate {
            get {
                return ResourceManager.GetString("ValWillUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Variable property.
        /// </summary>
        public static string VariableProperty {
            get {
                return ResourceManager.GetString("VariableProperty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Years.
        /// </summary>
        public static string Years {
            get {
                return ResourceManager.GetString("Years", resourceCulture);
            }
        }
        
        public static string ExportPDFFailed {
            get {
                return ResourceManager.GetString("ExportPDFFailed", resourceCulture);
            }
        }
        
        public static string FileBussy {
            get {
                return ResourceManager.GetString("FileBussy", resourceCulture);
            }
        }
        
        public static string FileUseAnotherProject {
            get {
                return ResourceManager.GetString("FileUseAnotherProject", resourceCulture);
            }
        }
        
        public static string PDFReaderNotInstalled {
            get {
                return ResourceManager.GetString("PDFReaderNotInstalled", resourceCulture);
            }
        }
        
        public static string PartType_Beam {
            get {
                return ResourceManager.GetString("PartType_Beam", resourceCulture);
            }
        }
        
        public static string ProjectWithoutItemsHiddenText {
            get {
                return ResourceManager.GetString("ProjectWithoutItemsHiddenText", resourceCulture);
            }
        }
        
        public static string ProjectWithoutItemsShownText {
            get {
                return ResourceManager.GetString("ProjectWithoutItemsShownText", resourceCulture);
            }
        }
        
        public static string STR_CREATE_PROJECT_FAILED {
            get {
                return ResourceManager.GetString("STR_CREATE_PROJECT_FAILED", resourceCulture);
            }
        }
        
        public static string STR_DELETE_OPENED_PROJECT {
            get {
                return ResourceManager.GetString("STR_DELETE_OPENED_PROJECT", resourceCulture);
            }
        }
        
        public static string STR_DELETE_PROJECT_WARNING {
            get {
                return ResourceManager.GetString("STR_DELETE_PROJECT_WARNING", resourceCulture);
            }
        }
        
        public static string STR_PROJECTS_DIR_NOT_FOUND {
            get {
                return ResourceManager.GetString("STR_PROJECTS_DIR_NOT_FOUND", resourceCulture);
            }
        }
        
        public static string STR_PROJECT_ARCHIVED {
            get {
                return ResourceManager.GetString("STR_PROJECT_ARCHIVED", resourceCulture);
            }
        }
        
        public static string STR_PROJECT_EXISTS {
            get {
                return ResourceManager.GetString("STR_PROJECT_EXISTS", resourceCulture);
            }
        }
        
        public static string STR_PROJECT_LOCATION {
            get {
                return ResourceManager.GetString("STR_PROJECT_LOCATION", resourceCulture);
            }
        }
        
        public static string STR_PROJECT_LOCATION_EMPTY {
            get {
                return ResourceManager.GetString("STR_PROJECT_LOCATION_EMPTY", resourceCulture);
            }
        }
        
        public static string STR_SELECT_PROJECTS_DIR {
            get {
                return ResourceManager.GetString("STR_SELECT_PROJECTS_DIR", resourceCulture);
            }
        }
        
        public static string Singularity {
            get {
                return ResourceManager.GetString("Singularity", resourceCulture);
            }
        }
        
        public static string ItemDataNotAvailableMessage {
            get {
                return ResourceManager.GetString("ItemDataNotAvailableMessage", resourceCulture);
            }
        }
        
        public static string PropertyGridResources {
            get {
                return ResourceManager.GetString("PropertyGridResources", resourceCulture);
            }
        }
        
        public static string SelectSubstructure {
            get {
                return ResourceManager.GetString("SelectSubstructure", resourceCulture);
            }
        }
        
        public static string UpdateFailedMessage {
            get {
                return ResourceManager.GetString("UpdateFailedMessage", resourceCulture);
            }
        }
    }
}
