/*
 * Builds table rows and text summaries of the reinforcement in a reinforced section so results can
 * be shown. Bars from groups that are not uniform slabs are merged into rows, and each time a new
 * bar matches an existing row by geometry or coordinates, that row's bar count grows. Each uniform
 * slab group instead gets its own label, and the labels are joined with a row separator. The
 * summary text fills a numbered list of titled entries or a single text scene, and a no-data entry
 * is used when nothing is found.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using CI.SceneDrw2D;
using GALVENO.UI.Common.Common;
using GALVENO.UI.Services.Concrete.ReinforcedSectionPresenter;
using GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter.Properties;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Concrete.ReinforcedSection;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    public static partial class ReinfSectionModelPresenter
    {
        /// <summary>
        /// Only bars for which HasAttributedComponent holds under the given attribute are counted,
        /// and uniform slab groups are skipped entirely. Each new row starts with a count of 1, so
        /// three matching bars end up as one row with ReinfNo 3.
        /// </summary>
        private static IList<BarLayoutBase> CollectBarRows(IReinforcedSectModel sectModel,
            IReinforcedSection session, bool convertToMm, CssCompModelAttribute showModelResult)
        {
            IList<BarLayoutBase> tableData = new List<BarLayoutBase>();
            foreach (var group in session.GetReinfBarsGroups())
            {
                if (!(group is IReinfBarsGroupUniformSlab))
                {
                    foreach (var bar in group.ReinfBars)
                    {
                        var data = new BarRowHolder();
                        if (HasAttributedComponent(bar, sectModel, showModelResult))
                        {
                            data.Other = null;
                            BarLayoutBase existingRow = null;
                            // For the designed longitudinal attribute, rows also carry the bar's
                            // state and type identifiers and are matched with IsSameGeometry. Any
                            // other attribute uses plain rows matched with IsSameGeometryNoLabel.
                            if (showModelResult == CssCompModelAttribute.CssCompModelLongReinfDesigned)
                            {
                                // Bar coordinates are stored only when convertToMm is true;
                                // otherwise both are 0.0. Y is passed before X.
                                data.Other = new ExtendedBarRow(bar.ReinfDiameter,
                                                                bar.Material.InspectableName, 1, convertToMm ? bar.BarCenter.Y : 0.0, convertToMm ? bar.BarCenter.X : 0.0, bar.StateIdentif, bar.TypeIdentif);
                                // The search covers only the rows collected so far, and the first
                                // match is used.
                                existingRow = tableData.FirstOrDefault(data.IsSameGeometry);
                            }
                            else
                            {
                                data.Other = new BarLayoutBase(bar.ReinfDiameter, bar.Material.InspectableName, 1, convertToMm ? bar.BarCenter.Y : 0.0, convertToMm ? bar.BarCenter.X : 0.0);
                                existingRow = tableData.FirstOrDefault(data.IsSameGeometryNoLabel);
                            }
                            if (existingRow == null)
                            {
                                tableData.Add(data.Other);
                            }
                            else
                            {
                                // A matched bar adds its count to the existing row and its own row
                                // is dropped.
                                existingRow.ReinfNo += data.Other.ReinfNo;
                            }
                        }
                    }
                }
            }
            return tableData;
        }

        /// <summary>
        /// Returns null when the presenter text is empty or equals the no-data resource, so callers
        /// must handle a null scene.
        /// </summary>
        public static Scene2D PresentReinfSectionInfoScene(IReinforcedSection reinfSection, bool addStirrup, bool addBars)
        {
            string text = ReinfSectionPresenter.GetReinfSectionText(reinfSection, null, null, addStirrup, addBars);
            if (text == string.Empty || text == Resources.NoData)
            {
                return null;
            }
            double textSize = -0.0035;
            Scene2D scene = new Scene2D();
            // The whole text goes in as one left-aligned block at the origin.
            scene.AddText(text, textSize, new Point(), 0.0, Scene2D.TextAlign.Left, null, null);
            return scene;
        }

        /// <summary>
        /// Keys start at 1 and run without gaps. Each non-empty part adds a title entry followed by
        /// its text, so a section with only stirrups and other bars yields keys 1 to 4.
        /// </summary>
        public static IDictionary<int, string> PresentReinfSectionInfoList(IReinforcedSection reinfSection)
        {
            Dictionary<int, string> infoList = new Dictionary<int, string>();
            // A null section still yields a list, holding only the no-data entry under key 1.
            if (reinfSection == null)
            {
                infoList.Add(1, Resources.NoData);
                return infoList;
            }
            int index = 0;
            string text = BuildBarSummary(reinfSection);
            if (text != string.Empty)
            {
                infoList.Add(++index, Resources.LongitudinalReinforcement + ResPresenterHelper.TitleSeparator);
                infoList.Add(++index, text);
            }
            text = BuildStirrupsText(reinfSection);
            if (text != string.Empty)
            {
                infoList.Add(++index, Resources.Stirrups + ResPresenterHelper.TitleSeparator);
                infoList.Add(++index, text);
            }
            text = BuildBarsText(reinfSection);
            if (text != string.Empty)
            {
                infoList.Add(++index, Resources.OtherReinforcement + ResPresenterHelper.TitleSeparator);
                infoList.Add(++index, text);
            }
            // Reached with an empty list only when all three texts were empty.
            if (infoList.Count < 1)
            {
                infoList.Add(1, Resources.NoData);
            }
            return infoList;
        }

        /// <summary>
        /// Each uniform slab group is labelled with both flags set. Labels are joined by the row
        /// separator, with none before the first, and no such group gives an empty string.
        /// </summary>
        private static string BuildUniformSlabSummary(IReinforcedSection session, IEnumerable<IReinfBarsGroupBase> reinfGroup)
        {
            string presentStr = string.Empty;

            foreach (var group in reinfGroup)
            {
                if (group is IReinfBarsGroupUniformSlab)
                {
                    var reinfCover = BuildUniformSlabLabel(group as IReinfBarsGroupUniformSlab, true, true);
                    presentStr = presentStr + (string.IsNullOrEmpty(presentStr) ? reinfCover : ResPresenterHelper.TblRowSeprator + reinfCover);
                }
            }
            return presentStr;
        }

        /// <summary>
        /// Bars that match by coordinates are merged into one row. A bar with a null material gets
        /// an empty material name rather than failing.
        /// </summary>
        private static string BuildBarSummary(IReinforcedSection session, IEnumerable<IReinfBarsGroupBase> reinfGroup)
        {
            IList<BarLayoutBase> tableData = new List<BarLayoutBase>();
            IList<string> plPos;
            foreach (var group in reinfGroup)
            {
                foreach (var bar in group.ReinfBars)
                {
                    var data = new CoordinateMatcher();
                    data.Other = new BarLayoutBase(bar.ReinfDiameter, bar.Material == null ? string.Empty : bar.Material.InspectableName, 1, bar.BarCenter.Y, bar.BarCenter.X);
                    double prestress = 0.0;
                    double strength = 0.0;
                    // For a prestressed material the row becomes a BarDetail holding the bar area
                    // instead of the diameter, plus its strength and prestress. The strand count
                    // comes from a tendon bar only when UseNumberOfStrands is set, and is 1
                    // otherwise.
                    if (TryGetPrestressProperties(bar.Material, out strength, out prestress))
                    {
                        var detail = new BarDetail(bar.Area, bar.Material.InspectableName, 1, bar.BarCenter.Y, bar.BarCenter.X);
                        detail.StrandCount = (bar is ITendonBar) && (bar as ITendonBar).UseNumberOfStrands ? (bar as ITendonBar).NumberOfStrands : 1;
                        detail.Strength = strength;
                        detail.Prestress = prestress;
                        data.Other = detail;
                    }
                    var existingRow = tableData.FirstOrDefault(data.IsSameCoordinates);
                    if (existingRow == null)
                    {
                        tableData.Add(data.Other);
                    }
                    else
                    {
                        existingRow.ReinfNo += data.Other.ReinfNo;
                    }
                }
            }

            plPos = new List<string>();
            // The row texts are gathered into plPos and then joined with the row separator. An
            // empty result gives an empty string.
            GetReinfBarsGroupsText(tableData, session, true, 0.0, false, ref plPos);
            if (plPos.Count > 0)
            {
                string txt = string.Empty;
                foreach (string t in plPos)
                {
                    txt += string.IsNullOrEmpty(txt) ? t : ResPresenterHelper.TblRowSeprator + t;
                }
                return txt;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Non-slab bar text comes first and the slab labels are appended after a separator. When
        /// there is no bar text, the slab text is returned on its own.
        /// </summary>
        private static string BuildBarSummary(IReinforcedSection session)
        {
            string txt = string.Empty;
            IList<IReinfBarsGroupBase> groups = session.GetReinfBarsGroups();
            // Count over the whole list is used only as an existence test for non-slab groups.
            if (groups.Count(DelegateCache.Instance.IsNotUniformSlabGroup) > 0)
            {
                txt = BuildBarSummary(session, session.GetReinfBarsGroups().Where(DelegateCache.Instance.IsNotUniformSlabGroupB));
            }
            if (session.GetReinfBarsGroups().Any(DelegateCache.Instance.IsUniformSlabGroupB))
            {
                string slabTxt = BuildUniformSlabSummary(session, session.GetReinfBarsGroups().Where(DelegateCache.Instance.IsUniformSlabGroupC));
                if (!string.IsNullOrEmpty(txt))
                {
                    txt = txt + ResPresenterHelper.TblRowSeprator + slabTxt;
                }
                else
                {
                    return slabTxt;
                }
            }
            return txt;
        }
    }
}
