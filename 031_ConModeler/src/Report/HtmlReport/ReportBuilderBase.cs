/*
 * Holds the state and helpers shared by the HTML report builders: the target StringBuilder, report
 * model, culture, table manager, unit converters and the unit sign strings read from them. The
 * constructor stores its inputs and builds resultDataList with one entry per bolt assembly name.
 * It then fills the flags and signs in Initialize. Derived builders are told apart by their
 * runtime type name: GetTableHeader, GetResults and GetExtremeResults search it for substrings
 * from ConnTypeDict and pick the matching caption, result list or extreme result from the model.
 * Writing the report sections is left to the abstract methods that subclasses implement.
 */
using CI.Common.UnitConverters;
using GALVENO.UI.Common.Converters;
using ConModeler.ConnectionPlugIn;
using SyneLin.WsBase.Converters;
using SyneLin.WsLibCssService;
using Som.Progress;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Text;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ConnectionPlugIn;
using System.Globalization;

namespace ConModeler.Report.HtmlReport
{
    public abstract class ReportBuilderBase : IReportBuilder
    {
        /// <summary>
        /// Localized strings are looked up with either cultureInfo or model.RequiredCulture, which
        /// the constructor sets to the same culture.
        /// </summary>
        public ResourceManager resources = global::ConModeler.Properties.Resources.ResourceManager;

        /// <summary>
        /// Filled once in the constructor by GetResultDataList; entries are stored as object, so
        /// readers cast them back.
        /// </summary>
        public List<object> resultDataList = new List<object>();
        public bool AddWarningMessage { get; set; } = true;
        /// <summary>
        /// Converters used to format table values; Initialize also reads each one's unit sign.
        /// </summary>
        public ForceConverter fc = new ForceConverter();

        public BendMomentConverter mc = new BendMomentConverter();

        public StressConverter sc = new StressConverter();

        public CheckStatusConverter csc = new CheckStatusConverter();

        public CheckValueConverter chc = new CheckValueConverter();

        public CoeffConverter cc = new CoeffConverter();

        public PLConverter plc = new PLConverter();

        public PLLConverter pllc = new PLLConverter();

        public SpecialCharactersConverter scc = new SpecialCharactersConverter();

        public BooleanToOkNotOKStringConverter bYNc = new BooleanToOkNotOKStringConverter();

        public STIF_F_GConverter asc = new STIF_F_GConverter();

        public ThicknessUnitConverter thc = new ThicknessUnitConverter();

        public F_LConverter flc = new F_LConverter();

        public BooleanToOkWarningStringConverter owc = new BooleanToOkWarningStringConverter();

        /// <summary>
        /// Maps output types to the substrings searched for in the derived class name; it is not
        /// keyed by connOutputType.
        /// </summary>
        IDictionary<ConnOutputType, string> ConnTypeDict = new Dictionary<ConnOutputType, string>()
        {
            { ConnOutputType.BoltTimber, "BoltTimber" },
            { ConnOutputType.Bolt, "Bolt" },
            { ConnOutputType.Preloaded, "Preloaded" },
            { ConnOutputType.Anchor, "Anchor" },
            { ConnOutputType.Compression, "Compression" },
            { ConnOutputType.WeldW, "WeldW" },
            { ConnOutputType.Weld, "Weld" },
            { ConnOutputType.Concrete, "Concrete" },
            { ConnOutputType.BasePlate, "BasePlate" },
            { ConnOutputType.FatigueSection, "FatigueSection" },
        };

        public ReportBuilderBase(IEnumerable<BaseCheckResData> baseCheckResults, StringBuilder sb, ConnItemReportModel model,
            IList<ExplanationTableItem> explanationTable, bool explanation, PrideZa.ConnectionBasicTypes.Data.ConnOutputType boltOutputType)
        {
            this.results = baseCheckResults;
            this.sb = sb;
            this.model = model;
            this.cultureInfo = model.RequiredCulture;
            this.explanationTable = explanationTable;
            this.explanation = explanation;
            // Each builder gets its own table manager, created with the model's culture.
            this.repTabMan = new ReportTableManager(model.RequiredCulture);

            // GetResultDataList must run before Initialize, because showBAName is computed from
            // the list's count.
            GetResultDataList();

            Initialize();

            // type and connOutputType are set only after Initialize, so nothing called from the
            // constructor may use GetTableHeader, GetResults, GetExtremeResults or connOutputType.
            this.type = this.GetType();
            this.connOutputType = boltOutputType;
        }


        #region Properties
        public IEnumerable<BaseCheckResData> results { get; set; }

        public StringBuilder sb { get; set; }

        public ConnItemReportModel model { get; set; }

        public IList<ExplanationTableItem> explanationTable { get; set; }

        public bool explanation { get; set; }

        public ConnOutputType connOutputType { get; set; }
        public CultureInfo cultureInfo { get; set; }
        public ReportTableManager repTabMan { get; set; }

        #endregion

        #region Abstract methods
        public abstract void RegisterColumns();

        #endregion

        #region Virtual methods
        public abstract void AppendReportData();
        #endregion

        #region Methods
        /// <summary>
        /// Runtime type of the concrete builder, whose name drives the substring lookups below.
        /// </summary>
        public Type type { get; set; }

        public abstract void AddMainTable();

        private void GetResultDataList()
        {
            // The first result is always kept, whatever its type; each later one is kept only if
            // it is a BoltCheckResData whose BoltAssemblyName is not yet listed. For assembly
            // names A, A, B the list becomes A, B; non-bolt results after the first are dropped.
            foreach (var result in results)
            {
                if (resultDataList.Count() == 0)
                {
                    resultDataList.Add(result);
                }
                else if ((result is BoltCheckResData) && !resultDataList.Any(x => (x as BoltCheckResData).BoltAssemblyName == (result as BoltCheckResData).BoltAssemblyName))
                {
                    resultDataList.Add(result);
                }
            }
        }

        private bool AreAnchorsTensionedAndCompressed()
        {
            // True only when the model has both tension and compression anchor results, which
            // switches the anchor headers to their direction-specific captions.
            return model.BoltResultsAnchor.Any() && model.BoltsAnchorCompression.Any();
        }

        public bool isBoltShear { get; set; }
        public bool isDetailing { get; set; }

        public bool showBAName { get; set; }

        public bool isShearIron { get; set; }

        public bool isStandOff { get; set; }

        public string fcSign { get; set; }
        public string mcSign { get; set; }
        public string scSign { get; set; }
        public string chcSign { get; set; }
        public string ccSign { get; set; }
        public string thcSign { get; set; }
        public string plcSign { get; set; }
        public string pllcSign { get; set; }
        public string flcSign { get; set; }



        private void Initialize()
        {
            // Converting 1.0 with the signOnly parameter yields just the unit sign of each
            // quantity, used later in column headings.
            fcSign = (string)fc.Convert(1.0, typeof(string), "signOnly", null);
            mcSign = (string)mc.Convert(1.0, typeof(string), "signOnly", null);
            scSign = (string)sc.Convert(1.0, typeof(string), "signOnly", null);
            chcSign = (string)chc.Convert(1.0, typeof(string), "signOnly", null);
            thcSign = (string)thc.Convert(1.0, typeof(string), "signOnly", null);
            plcSign = (string)plc.Convert(1.0, typeof(string), "signOnly", null);
            pllcSign = (string)pllc.Convert(1.0, typeof(string), "signOnly", null);
            flcSign = (string)flc.Convert(1.0, typeof(string), "signOnly", null);
            ccSign = (string)cc.Convert(1.0, typeof(string), "signOnly", null);

            isBoltShear = model.Editor.IsBoltShearAvailable();
            isDetailing = model.Editor.GetDetailing();

            // Assembly names are shown only when more than one distinct assembly is listed.
            showBAName = resultDataList.Count > 1;
            // Taken from the first base plate shear result only; false when there is none.
            isShearIron = model.BasePlateShear.Any() ? model.BasePlateShear.FirstOrDefault().ShearIronApplied : false;
            isStandOff = model.Editor.AreStandoffAnchors();
        }

        #endregion
        #region Methods that return table Header


        /// <summary>
        /// Return table Header
        /// </summary>
        /// <returns></returns>
        public string GetTableHeader()
        {
            // Checks run in a fixed order and the first substring found wins. BoltTimber,
            // Preloaded, Compression and WeldW are tried before Bolt, Anchor and Weld, so a name
            // containing both, such as one with BoltTimber (which also contains Bolt), gets the
            // more specific caption.
            if (type.Name.Contains(ConnTypeDict[ConnOutputType.BoltTimber]))
            {
                return resources.GetString("BoltsTimber", cultureInfo);
            }
            else if (type.Name.Contains(ConnTypeDict[ConnOutputType.Preloaded]))
            {
                return resources.GetString("PreBolts", cultureInfo);
            }
            else if (type.Name.Contains(ConnTypeDict[ConnOutputType.Bolt]))
            {
                return resources.GetString("Bolts", cultureInfo);
            }
            else if (type.Name.Contains(ConnTypeDict[ConnOutputType.Compression]))
            {
                // Compression and anchor builders get direction-specific captions only when both
                // kinds of anchor results exist; otherwise both use AnchorsCaption.
                if (AreAnchorsTensionedAndCompressed())
                {
                    return resources.GetString("AnchorsCaptionComp", cultureInfo);
                }

                return resources.GetString("AnchorsCaption", cultureInfo);
            }
            else if (type.Name.Contains(ConnTypeDict[ConnOutputType.Anchor]))
            {
                if (AreAnchorsTensionedAndCompressed())
                {
                    return resources.GetString("AnchorsCaptionTens", cultureInfo);
                }

                return resources.GetString("AnchorsCaption", cultureInfo);
            }
            else if (type.Name.Contains(ConnTypeDict[ConnOutputType.Concrete]))
            {
                return resources.GetString("ConcreteBlock", cultureInfo);
            }
            else if (type.Name.Contains(ConnTypeDict[ConnOutputType.BasePlate]))
            {
                return resources.GetString("BasePlateShear", cultureInfo);
            }
            else if (type.Name.Contains(ConnTypeDict[ConnOutputType.FatigueSection]))
            {
                return resources.GetString("FatigueSections", cultureInfo);
            }
            else if (type.Name.Contains(ConnTypeDict[ConnOutputType.WeldW]))
            {
                return resources.GetString("Welds", cultureInfo);
            }
            else if (type.Name.Contains(ConnTypeDict[ConnOutputType.Weld]))
            {
                return resources.GetString("WeldSections", cultureInfo);
            }

            // Null when the type name matches none of the substrings.
            return null;
        }

        /// <summary>
        /// Return result list
        /// </summary>
        /// <returns></returns>
        public IEnumerable<BaseCheckResData> GetResults()
        {
            // Uses the same ordered matching as GetTableHeader but has no branch for
            // FatigueSection or plain Weld, so those names return null; AddFormulas enumerates
            // this list in all-results mode.
            if (type.Name.Contains(ConnTypeDict[ConnOutputType.BoltTimber]))
            {
                return model.BoltResultsTimber;
            }
            else if (type.Name.Contains(ConnTypeDict[ConnOutputType.Preloaded]))
            {
                return model.BoltResultsPre;
            }
            else if (type.Name.Contains(ConnTypeDict[ConnOutputType.Bolt]))
            {
                return model.BoltResults;
            }
            else if (type.Name.Contains(ConnTypeDict[ConnOutputType.Compression]))
            {
                return model.BoltsAnchorCompression;
            }
            else if (type.Name.Contains(ConnTypeDict[ConnOutputType.Anchor]))
            {
                return model.BoltResultsAnchor;
            }
            else if (type.Name.Contains(ConnTypeDict[ConnOutputType.WeldW]))
            {
                return model.WeldResults;
            }
            else if (type.Name.Contains(ConnTypeDict[ConnOutputType.Concrete]))
            {
                return model.ConcreteBlockResults;
            }
            else if (type.Name.Contains(ConnTypeDict[ConnOutputType.BasePlate]))
            {
                return model.BasePlateShear;
            }

            return null;
        }
        /// <summary>
        /// Return extreme result
        /// </summary>
        /// <returns></returns>
        public BaseCheckResData GetExtremeResults()
        {
            // Matches Preloaded before Bolt and has no BoltTimber, FatigueSection or plain Weld
            // branch; AddFormulas wraps the result in a one-item list for extreme-detail output.
            if (type.Name.Contains(ConnTypeDict[ConnOutputType.Preloaded]))
            {
                return model.ExtremePreBoltResult;
            }
            else if (type.Name.Contains(ConnTypeDict[ConnOutputType.Bolt]))
            {
                return model.ExtremeBoltResult;
            }
            else if (type.Name.Contains(ConnTypeDict[ConnOutputType.Compression]))
            {
                return model.ExtremeResultAnchorCompression;
            }
            else if (type.Name.Contains(ConnTypeDict[ConnOutputType.Anchor]))
            {
                return model.ExtremeBoltResultAnchor;
            }
            else if (type.Name.Contains(ConnTypeDict[ConnOutputType.WeldW]))
            {
                return model.ExtremeWeldResult;
            }
            else if (type.Name.Contains(ConnTypeDict[ConnOutputType.Concrete]))
            {
                return model.ExtremeConreteBlockResult;
            }
            else if (type.Name.Contains(ConnTypeDict[ConnOutputType.BasePlate]))
            {
                return model.ExtremeBasePlateResult;
            }

            // Null when nothing matches, which AddFormulas filters out before writing chapters.
            return null;
        }
        #endregion

        public abstract void AddFormulas();

        public abstract void AddExplanations();
    }
}
