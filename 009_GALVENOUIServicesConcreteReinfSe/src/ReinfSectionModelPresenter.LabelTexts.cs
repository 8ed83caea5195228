/*
 * Builds the text lines that label a reinforced cross-section: one block for the concrete
 * components with their material and loading time, one for reinforcement and tendons with their
 * material, bar rows and uniform slab layers, and one for FRP reinforcement rows. Each builder
 * returns null when its kind of component is absent, and otherwise returns a list of lines. Lines
 * longer than DefaultItemLimit are split at spaces by AddWrappedLine. Bar rows are produced by
 * CollectBarRows and appended by PresentReinfSectionModelBarGroupBase, which receives the same
 * list by reference.
 */
using CI.Common.Converters;
using CI.Common.UnitConverters;
using GALVENO.ConcCalculations;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Math;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.WM.ServicesPresentTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter.Properties;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{

    public static partial class ReinfSectionModelPresenter
    {
        #region Methods
        
        /// <summary>
        /// For each concrete component it produces two lines: an optionally numbered material line,
        /// then the time-at-loading line followed by the time unit text.
        /// </summary>
        private static IList<string> BuildConcreteLabels(IReinforcedSectModel reinforcedSectModel, IReinforcedSection reinforcedSection)
        {
            // A null argument gives null rather than an empty list, so callers must handle both.
            if (reinforcedSection == null || reinforcedSectModel == null)
                return null;

            IList<string> presentation = new List<string>();
            TimeConverter _TimeConverter = new TimeConverter();

            string conno = string.Empty;
            int conCount = 0;
            IList<ISectCompModel> compModelList = reinforcedSectModel.GetSectionCompList();
            foreach (ISectCompModel model in compModelList.Where(x => x != null))
            {
                conno = string.Empty;
                object item = model != null ? model.GetComponent() : null;
                if (item != null && item is ICssComponent)
                {
                    // Numbering is used only when the model holds more than one concrete
                    // component. With two components the lines start "1] " and "2] ", and with one
                    // component there is no prefix. The count is taken again on every pass of the
                    // loop.
                    if ((from sc in reinforcedSectModel.GetSectionCompList()
                         where sc != null
                         where sc.GetComponent() is ICssComponent
                         select sc).Count() > 1)
                    {                        
                        conno = (++conCount).ToString() + "] ";
                    }
                    // If the material is not IMatConcrete, the line keeps only its number prefix,
                    // and it is still added even when that prefix is empty.
                    var concreteMat = (item as ICssComponent).GetMaterial() as IMatConcrete;
                    if (concreteMat != null)
                    {
                        conno += Resources.CrfPresenter.CrfArea_Prefix + "] " + concreteMat.Name;
                    }
                    AddWrappedLine(conno, ref presentation);
                    // The same buffer is reused for the second line, so it is reset here instead
                    // of being appended to.
                    conno = Resources.CrfPresenter.CrfTimeAtLoadingTitle + "] ";
                    conno += (string)_TimeConverter.Convert(model.TimeAtLoading, typeof(double), null, null) +
                                Resources.ConPresenter.Con_Space + (string)_TimeConverter.Convert(1d, typeof(double), "", null);
                    AddWrappedLine(conno, ref presentation);
                }
            }
            return presentation;
        }
        private static void AddWrappedLine(string con, ref IList<string> presentation)
        {
            // Words are joined greedily with Con_Space while the result stays within
            // DefaultItemLimit. A single word longer than the limit is kept whole on its own line.
            // For example, with a limit of 10 and a single-space Con_Space, "aaaa bbbb cccc"
            // becomes "aaaa bbbb" and "cccc".
            if (con.Length > DefaultItemLimit)
            {
                string[] strspl = con.Split(new char[] { ' ' });
                if (strspl != null && strspl.Length != 0)
                {
                    int i = 1;
                    string lin = strspl[0];
                    for (; i < strspl.Length; i++)
                    {
                        string str = lin + Resources.ConPresenter.Con_Space + strspl[i];
                        if (str.Length > DefaultItemLimit)
                        {
                            presentation.Add(lin);
                            lin = strspl[i];
                            continue;
                        }
                        lin = str;
                    }
                    presentation.Add(lin);
                }
                return;
            }
            presentation.Add(con);
        }
        private static IList<string> BuildReinforcementLabels(IReinforcedSectModel reinforcedSectModel, IReinforcedSection reinforcedSection, SetupPresenter setupPresenter, double conHeight)
        {
            // Returns null when the model is null or has neither reinforcement nor tendon
            // components.
            if (reinforcedSectModel == null || reinforcedSectModel.GetSectionCompList().Count(x => x != null && (x.CompAttribute == CssCompModelAttribute.Reinforcement || x.CompAttribute == CssCompModelAttribute.Tendon)) < 1)
            {
                return null;
            }

            // The header starts with the unit text, and the material name is inserted only when a
            // reinforcement material is found.
            string conno = Resources.ReinfDesignPresenter.RFD_Geometry_Unit;
            IList<string> presentation = new List<string>();

            var steelMat = FindReinforcementMaterial(reinforcedSectModel);
            if (steelMat != null)
            {
                conno += Resources.ReinfDesignPresenter.RFD_Geometry_Reinforcement + (steelMat as IMatReinforcement).Name + Resources.ReinfDesignPresenter.RFD_Geometry_Unit;
            }

            AddWrappedLine(conno, ref presentation);
            // A model with tendons but no ordinary reinforcement stops after the header line.
            if (reinforcedSectModel.GetSectionCompList().Count(x => x != null && x.CompAttribute == CssCompModelAttribute.Reinforcement) < 1)
            {
                return presentation;
            }

            bool isSectionLengthVisible = setupPresenter.IsSectionLengthVisible();
            // The steelMat != null flag tells the row presenter whether a common reinforcement
            // material is known.
            PresentReinfSectionModelBarGroupBase(CollectBarRows(reinforcedSectModel, reinforcedSection, isSectionLengthVisible, CssCompModelAttribute.Reinforcement),
                reinforcedSection, setupPresenter.IsSectionLengthVisible(), conHeight, steelMat != null, ref presentation);
            PLConverter pLConverter = new PLConverter();
            PLLConverter _PLLConverter = new PLLConverter();
            // steelMat == null is passed as sectionLengthIsUnknown, so each slab label repeats its
            // own material name only when no common material was found.
            foreach (IReinfBarsGroupBase item in reinforcedSection.GetReinformentGroupList().Where(x => x is IReinfBarsGroupUniformSlab))
            { 
                AddWrappedLine(BuildUniformSlabLabel(item as IReinfBarsGroupUniformSlab, steelMat == null, isSectionLengthVisible), ref presentation);
            }
            return presentation;
        }
        private static string BuildUniformSlabLabel(IReinfBarsGroupUniformSlab barGroup, bool sectionLengthIsUnknown, bool IsSectionLengthVisible)
        {
            PLConverter _PLConverter = new PLConverter();
            PLLConverter _PLLConverter = new PLLConverter();
            // Character 248 is the ø sign, placed before the bar diameter.
            string conno = char.ConvertFromUtf32(248) +
                           (string)_PLConverter.Convert(barGroup.Diameter, typeof(double), null, null);
            if (sectionLengthIsUnknown)
            {
                conno += Resources.ReinfDesignPresenter.RFD_Geometry_Reinforcement +
                    barGroup.Material.Name + Resources.ReinfDesignPresenter.RFD_Geometry_Unit;
            }
            conno += Resources.ReinfDesignPresenter.RFD_Geometry_Unit + (string)_PLConverter.Convert(barGroup.Spacing, typeof(double), null, null) +
                     Resources.ConPresenter.Con_Space + (string)_PLConverter.Convert(1d, typeof(double), "", null);

            double barArea;
            // The area is given per unit width as πd²/4 divided by the spacing. For example, d =
            // 0.012 and s = 0.2 give 0.0001131 / 0.2 ≈ 0.000566. A spacing at or below 1e-05 falls
            // back to the area of a single bar, which avoids dividing by zero.
            if (MathUtils.IsGreater(barGroup.Spacing, 0d, 1e-05))
            {
                barArea = System.Math.PI * System.Math.Pow(barGroup.Diameter, 2d) / 4d / barGroup.Spacing;
            }
            else
            {
                barArea = System.Math.PI * System.Math.Pow(barGroup.Diameter, 2d) / 4d;
            }

            // Character 178 is the superscript two, used for the squared unit shown after the
            // area.
            conno = String.Format(Resources.ReinfDesignPresenter.RFD_Geometry_Data, conno, (string)_PLLConverter.Convert(barArea, typeof(double), null, null),
                (string)_PLConverter.Convert(1d, typeof(double), "", null), char.ConvertFromUtf32(178));

            // The position uses the Y coordinate of the first bar, so the group must hold at least
            // one bar when this flag is set.
            if (IsSectionLengthVisible)
                conno += Resources.ReinfDesignPresenter.RFD_Geometry_Unit +
                         (string)_PLConverter.Convert(barGroup.Bars[0].Position.Y, typeof(double), null, null) +
                         Resources.ConPresenter.Con_Space + (string)_PLConverter.Convert(1d, typeof(double), "", null);


            return conno;
        }
        private static IList<string> BuildSectionSummary(IReinforcedSectModel reinforcedSectModel, IReinforcedSection reinforcedSection, SetupPresenter setupPresenter, double conHeight)
        {
            // Unlike the other builders, this one does not check the model for null, so a non-null
            // model is required. It returns null when no FRP component exists.
            if (!reinforcedSectModel.GetSectionCompList().Any(x => x != null && x.CompAttribute == CssCompModelAttribute.FrpReinforcement))
            {
                return null;
            }

            string conno = Resources.TabPageReinfforSect.FYGeom_Data;
            IList<string> presentation = new List<string>();
            AddWrappedLine(conno, ref presentation);

            // The material is used here only as a flag passed on to the row presenter.
            var steelMat = FindReinforcementMaterial(reinforcedSectModel);
            bool IsSectionLengthVisible = setupPresenter.IsSectionLengthVisible();
            PresentReinfSectionModelBarGroupBase(CollectBarRows(reinforcedSectModel, reinforcedSection, IsSectionLengthVisible, CssCompModelAttribute.FrpReinforcement),
                reinforcedSection, setupPresenter.IsSectionLengthVisible(), conHeight, steelMat != null, ref presentation);
            return presentation;
        }
        #endregion Methods
    }
}
