/*
 * Builds the HTML protocol section for internal forces at checked sections of steel members.
 * Callers fill a stored list of section identifications through ClearSection and AddSection, then
 * call AddTableInternalForces. When printing results, that method writes a chapter header and a
 * table with one row per section giving position, combination label and six force and moment
 * values; in both modes it appends a table of combinations with their descriptions. Column layouts
 * come from GetBriefColDef and GetcriticalCombiTableColDef, with headings read from the resource
 * manager in the model's culture. The section list persists between calls until ClearSection
 * empties it.
 */
using GALVENO.Results;
using GALVENO.StructModel.Structure;
using GALVENO.UI.StructModel.HtmlProtocol;
using Microsoft.AspNetCore.Html;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Text;
using UiCs = GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs;

namespace GALVENO.Results
{
    /// <summary>
    /// Class InternalForcesProtocolBuilderHtml
    /// </summary>
    public class InternalForcesProtocolBuilderHtml
    {
        #region members
        /// <summary>
        /// Supplies the structural model storage and the project result manager used when printing
        /// results.
        /// </summary>
        private GALVENO.Services.Common.IServiceInputParam serviceInputParam;

        /// <summary>
        /// Global results settings; the check-type selection decides whether the member column is
        /// shown.
        /// </summary>
        private IResultsSettings resultsSettings;

        private ResourceManager Res = GALVENO.UI.StructModel.Properties.Resources.ResourceManager;

        /// <summary>
        /// Clear section.
        /// </summary>
        public void ClearSection()
        {
            // The list persists across table builds, so without clearing, sections from an earlier
            // build are written again.
            this.sectionIdentification.Clear();
        }

        /// <summary>
        /// Add section
        /// </summary>
        /// <param name="sec">new section.</param>
        public void AddSection(SectionIdentification sec)
        {
            // Sections are written in the order they are added, and a duplicate entry produces a
            // duplicate row.
            this.sectionIdentification.Add(sec);
        }

        /// <summary>
        /// Filled only by AddSection and read by AddTableInternalForces; entries need ModelItem,
        /// ResultCheckBasePosition and CombiDescription set, since the table code dereferences them
        /// directly.
        /// </summary>
        private List<SectionIdentification> sectionIdentification = new List<SectionIdentification>();

        private IList<ExtremeItem> listExtremeMin = new List<ExtremeItem>();
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="InternalForcesProtocolBuilderHtml"/> class
        /// </summary>
        /// <param name="serviceInputParam">The service input param.</param>
        /// <param name="resultsSettings">The results settings.</param>
        public InternalForcesProtocolBuilderHtml(GALVENO.Services.Common.IServiceInputParam serviceInputParam, IResultsSettings resultsSettings)
        {
            this.serviceInputParam = serviceInputParam;
            this.resultsSettings = resultsSettings;
        }

        #endregion

        #region Public Method

        /// <summary>
        /// Adds the table internal forces.
        /// </summary>
        /// <param name="sb">The string builder.</param>
        /// <param name="model">The model.</param>
        /// <param name="printresult">if set to <c>true</c> [printresult].</param>
        public void AddTableInternalForces(System.Text.StringBuilder sb, ProtocolModelSteel model, bool printresult = true)
        {
            // Collects the rows of the combinations table that ends the method in both branches.
            var listResCombis = new List<ResultsCombiDescription>();
            if (printresult)
            {
                HeaderTableOfResults hT = new HeaderTableOfResults(GALVENO.UI.StructModel.Properties.Resources.InternalForces, serviceInputParam.StructuralModel.ContainerStorage, resultsSettings, null, true, null);
                // A fresh GUID suffix keeps the chapter anchor id distinct when the section is
                // written more than once.
                var secId = "InternalForces" + Guid.NewGuid().ToString();
                // Opens a header that EndHeader closes at the end of the method; both happen only
                // when printresult is true.
                UiCs.AddHeader(sb, hT.HeaderName);
                string headInternalForces = string.Format("{0}", this.Res.GetString("InternalForces", model.RequiredCulture));
                sb.Append(UiCs.WriteChapterHeader(5, headInternalForces, secId));
                // Keyed by model item id; only the number of distinct members is used afterwards.
                var listCaseGuid = new Dictionary<int, int>();
                var resultsOut = new List<object>();

                var resultProvider = serviceInputParam.ProjectResultManager.GetFirstSolverResultManager().GetResultProvider(serviceInputParam, TypeResults.BeamEndForce);
                foreach (var itemExtr in sectionIdentification)
                {
                    // Registers each member once, e.g. three sections on member 5 and one on
                    // member 7 give two keys.
                    if (!listCaseGuid.TryGetValue(itemExtr.ModelItem.Id, out var binding))
                    {
                        listCaseGuid.Add(itemExtr.ModelItem.Id, 0);
                    }

                    GALVENO.Results.Checks.IResultCheckBasePosition resultCheckBasePosition = null;

                    resultCheckBasePosition = itemExtr.ResultCheckBasePosition;
                    var pos = itemExtr.ResultCheckBasePosition.IndexOfPositionOnMember;

                    // In this branch combinations are matched by description only, so two
                    // combinations with equal descriptions share the first one's label.
                    var critical = listResCombis.Where(c => c.Description == itemExtr.CombiDescription.Description).FirstOrDefault();

                    if (critical == null)
                    {
                        string description;
                        // A name equal to the single null-character string is shown as "--",
                        // otherwise the name itself is used, both followed by the combination id
                        // in parentheses, e.g. name CO1 with id 3 gives "CO1(3)" and the
                        // null-character name gives "--(3)".
                        if (itemExtr.CombiDescription.CombinationInput.Name == "\0")
                        {
                            description = "--" + "(" + itemExtr.CombiDescription.Id.ToString() + ")";
                        }
                        else
                        {
                            description = itemExtr.CombiDescription.CombinationInput.Name + "(" + itemExtr.CombiDescription.Id.ToString() + ")";
                        }

                        var critic = new ResultsCombiDescription { LoadCaseInx = description, Description = itemExtr.CombiDescription.Description };
                        listResCombis.Add(critic);
                    }

                    var resultss = new BeamResults();
                    // Model items are expected to be one-dimensional members; the member id
                    // prefixed with M gives the row label, e.g. id 12 becomes "M12".
                    var member = itemExtr.ModelItem as GALVENO.StructModel.Structure.IMember1D;
                    resultss.Beam = "M" + member.Id.ToString();
                    resultss.SetBeam(member);
                    resultss.Dx = itemExtr.Pos;
                    // All six slots start at zero, so a section without check forces is shown as a
                    // row of zeros.
                    resultss.Result = new double[6];

                    if (itemExtr.CombiDescription.CombinationInput.Name == "\0")
                    {
                        resultss.Lc = "--" + "(" + itemExtr.CombiDescription.Id.ToString() + ")";
                    }
                    else
                    {
                        resultss.Lc = itemExtr.CombiDescription.CombinationInput.Name + "(" + itemExtr.CombiDescription.Id.ToString() + ")";
                    }

                    // Values are stored in the order N, Qy, Qz, Mx, My, Mz, which matches the
                    // order of the six force and moment columns built by GetBriefColDef.
                    if (resultCheckBasePosition.InternalForcesUsedForCheck != null)
                    {
                        (resultss.Result as double[])[0] = resultCheckBasePosition.InternalForcesUsedForCheck.N;
                        (resultss.Result as double[])[1] = resultCheckBasePosition.InternalForcesUsedForCheck.Qy;
                        (resultss.Result as double[])[2] = resultCheckBasePosition.InternalForcesUsedForCheck.Qz;
                        (resultss.Result as double[])[3] = resultCheckBasePosition.InternalForcesUsedForCheck.Mx;
                        (resultss.Result as double[])[4] = resultCheckBasePosition.InternalForcesUsedForCheck.My;
                        (resultss.Result as double[])[5] = resultCheckBasePosition.InternalForcesUsedForCheck.Mz;
                    }

                    resultsOut.Add(resultss);
                }

                // The member column appears when all members are checked or when the rows span
                // more than one member, e.g. two distinct ids give a count of 2.
                bool showMember = resultsSettings.ResultsSettingsGlobal.ValueSelectionCheckType == ValueSelectionCheckType.AllMembers || listCaseGuid.Count > 1;
                var tableColDef = GetBriefColDef(model.RequiredCulture, showMember);
                // The column definitions choose which properties of each row object are shown, and
                // rows get alternating backgrounds.
                IHtmlContent g = UiCs.WriteSimpleTable(new GALVENO.UI.Common.HtmlProtocol.SimpleTable(resultsOut, tableColDef) { UseAlternatingRowBackground = true }, model.RequiredCulture);
                sb.Append(g);
            }
            else
            {
                // Without printing, only the combinations table is produced; no header and no
                // per-section rows are written.
                foreach (var itemExtr in sectionIdentification)
                {
                    string name;
                    if (itemExtr.CombiDescription.CombinationInput.Name == "\0")
                    {
                        name = "--" + "(" + itemExtr.CombiDescription.Id.ToString() + ")";
                    }
                    else
                    {
                        name = itemExtr.CombiDescription.CombinationInput.Name + "(" + itemExtr.CombiDescription.Id.ToString() + ")";
                    }

                    // A match needs a non-null combination rule plus equal description and label;
                    // when the rule is null nothing matches, so each such section adds its own
                    // row.
                    var existing = listResCombis.Where(c => itemExtr.CombiDescription.CombiRule != null && c.Description == itemExtr.CombiDescription.Description && c.LoadCaseInx == name).FirstOrDefault();

                    // Rows are added only when the combination input is non-null.
                    if (existing == null && itemExtr.CombiDescription.CombinationInput != null)
                    {
                        var combi = new ResultsCombiDescription { LoadCaseInx = name, Description = itemExtr.CombiDescription.Description };
                        listResCombis.Add(combi);
                    }
                }
            }

            var tableColDeff = GetcriticalCombiTableColDef(model.RequiredCulture);
            // Written in both modes; when printing it follows the per-section results table inside
            // the open header.
            var g2 = GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSimpleTable(new GALVENO.UI.Common.HtmlProtocol.SimpleTable() { UseAlternatingRowBackground = true, ColumnsDefinition = tableColDeff, DataSource = listResCombis }, model.RequiredCulture);
            sb.Append(g2);

            if (printresult)
            {
                // Closes the header opened at the start, keeping the chapter markup balanced.
                UiCs.EndHeader(sb);
            }
        }

        /// <summary>
        /// Gets the col def.
        /// </summary>
        /// <param name="requiredCulture">The required culture.</param>
        internal IEnumerable<GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition> GetcriticalCombiTableColDef(System.Globalization.CultureInfo requiredCulture)
        {
            // Two columns bound to the LoadCaseInx label and the Description of each
            // ResultsCombiDescription, headed by localized strings.
            List<GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition> columns = new List<GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition>
            {
                new GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition(
                    "LoadCaseInx",
                    this.Res.GetString("Combinations", requiredCulture)),
                new GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition(
                    "Description",
                    this.Res.GetString("CriticalCombination", requiredCulture))
            };

            return columns;
        }

        /// <summary>
        /// Identification of a checked section.
        /// </summary>
        public class SectionIdentification
        {
            /// <summary>
            /// Gets or sets the model item.
            /// </summary>
            /// <value>The model item.</value>
            public CI.DataModel.IModelItem ModelItem { get; set; }

            /// <summary>
            /// Gets or sets the check result position.
            /// </summary>
            /// <value>The check result position.</value>
            public GALVENO.Results.Checks.IResultCheckBasePosition ResultCheckBasePosition { get; set; }

            /// <summary>
            /// Gets or sets the combination description.
            /// </summary>
            /// <value>The combination description.</value>
            public GALVENO.StructModel.Loading.CombiDescription CombiDescription { get; set; }

            /// <summary>
            /// Gets or sets the position on the member.
            /// </summary>
            /// <value>The position.</value>
            public double Pos { get; set; }
        }

        /// <summary>
        /// Class of Combination description.
        /// </summary>
        public class ResultsCombiDescription
        {
            /// <summary>
            /// Gets or sets the name of the loadCase.
            /// </summary>
            /// <value>The name of the loadCase.</value>
            public string Name { get; set; }

            /// <summary>
            /// Gets or sets the loadCase index.
            /// </summary>
            /// <value>The e loadCase index.</value>
            public string LoadCaseInx { get; set; }

            /// <summary>
            /// Gets or sets the combination description.
            /// </summary>
            /// <value>The combination description.</value>
            public string Description { get; set; }
        }

        /// <summary>
        /// Gets the brief col def.
        /// </summary>
        /// <param name="cultureInfo">The culture info.</param>
        /// <param name="member">if member is true.</param>
        private IEnumerable<GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition> GetBriefColDef(System.Globalization.CultureInfo cultureInfo, bool member = false)
        {
            // Converters attach units to columns: the position uses the GL converter, the normal
            // and shear forces the force converter, and the three moments the bending moment
            // converter.
            CI.Common.UnitConverters.ForceConverter forceConverter = new CI.Common.UnitConverters.ForceConverter();
            CI.Common.UnitConverters.GLConverter glConventer = new CI.Common.UnitConverters.GLConverter();
            CI.Common.UnitConverters.BendMomentConverter momentConverter = new CI.Common.UnitConverters.BendMomentConverter();
            IList<GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition> columns = new List<GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition>();

            if (member)
            {
                // The member heading is literal text rather than a resource string, and its width
                // is fixed at 30.
                columns.Add(new GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition("Beam", "Member") { Width = new System.Windows.GridLength(30) });
            }

            columns.Add(new GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition("Dx", this.Res.GetString("Position", cultureInfo), glConventer));
            columns.Add(new GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition("Lc", this.Res.GetString("Combination", cultureInfo)));
            columns.Add(new GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition("IdKey", this.Res.GetString("IdKey", cultureInfo)));
            columns.Add(new GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition("Val0", "N", forceConverter));
            columns.Add(new GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition("Val1", "Vy", forceConverter));
            columns.Add(new GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition("Val2", "Vz", forceConverter));
            columns.Add(new GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition("Val3", "Mx", momentConverter));
            columns.Add(new GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition("Val4", "My", momentConverter));
            columns.Add(new GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition("Val5", "Mz", momentConverter));
            return columns;
        }
        #endregion
    }
}
