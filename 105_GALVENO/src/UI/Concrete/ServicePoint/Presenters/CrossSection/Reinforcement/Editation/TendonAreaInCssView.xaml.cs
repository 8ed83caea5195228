/*
 * Builds a summary of a reinforced section's tendon bar areas for display. The view model scans
 * the section's tendon layers once per group: post-tensioned layers (a parent duct above zero) and
 * pre-tensioned layers (no duct, or a duct below 1). Each group's bar areas are split by the sign
 * of the bar centre Y. Every group that has at least one layer becomes one TendonAreaInCssData row
 * in TendonsArea.
 */
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Common;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation
{
    /// <summary>
    /// Interaction logic for TendonAreaInCssView.xaml
    /// </summary>
    public partial class TendonAreaInCssView : ObjectPresentationControl
    {
        #region Constructions

        public TendonAreaInCssView()
        {
            InitializeComponent();
        }

        #endregion Constructions
    }

    public class TendonAreaInCssData
    {
        #region Constructors

        public TendonAreaInCssData()
        {
        }

        #endregion

        #region Properties

        public string Type { get; set; }

        public double TendonAreaZPlus { get; set; }

        public double TendonAreaZMinus { get; set; }

        /// <summary>
        /// Derived on each read, so it always matches the two halves; for example, Z+ 2.0 and Z-
        /// 1.5 give 3.5.
        /// </summary>
        public double TendonArea { get { return TendonAreaZPlus + TendonAreaZMinus; } }
        #endregion
    }

    public class TendonAreaInCssVM
    {
        #region Constructors

        public TendonAreaInCssVM()
        {
        }

        public TendonAreaInCssVM(IReinforcedSection reinfSection)
        {
            Initialize(reinfSection);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Stays null when the view model is built without a section, or with a section that has no
        /// tendon layers. Otherwise it holds one or two rows, post-tensioned first.
        /// </summary>
        public IList<TendonAreaInCssData> TendonsArea { get; set; }
        #endregion

        #region Methods

        private bool Initialize(IReinforcedSection reinfSection)
        {
            // Returns before the list is created, so callers must handle a null TendonsArea; the
            // constructor ignores the result.
            if (reinfSection == null || reinfSection.TendonLayers == null || reinfSection.TendonLayers.Count < 1)
            {
                return false;
            }

            TendonsArea = new List<TendonAreaInCssData>();

            double zPlus = 0;
            double zMinus = 0;
            if (reinfSection.TendonLayers.Any(l => l.GetParentTendonDuct() != null && l.GetParentTendonDuct() > 0))
            {
                foreach (var tendonLayer in reinfSection.TendonLayers.Where(l => l.GetParentTendonDuct() != null && l.GetParentTendonDuct() > 0))
                {
                    foreach (var item in tendonLayer.Bars)
                    {
                        // A bar whose centre Y passes IsGreaterOrEqual against zero with tolerance
                        // 1e-05 counts toward Z+; every other bar counts toward Z-.
                        if (item.CentrePoint.Y.IsGreaterOrEqual(0, 1e-05))
                        {
                            zPlus += item.As;
                        }
                        else
                        {
                            zMinus += item.As;
                        }
                    }
                }

                this.TendonsArea.Add(new TendonAreaInCssData()
                {
                    Type = Resources.PostTensioned,
                    TendonAreaZMinus = zMinus,
                    TendonAreaZPlus = zPlus
                });
            }

            // The totals are reset so the pre-tensioned row does not carry over the post-tensioned
            // sums.
            zPlus = 0;
            zMinus = 0;
            if (reinfSection.TendonLayers.Any(l => l.GetParentTendonDuct() == null || l.GetParentTendonDuct() < 1))
            {
                foreach (var tendonLayer in reinfSection.TendonLayers.Where(l => l.GetParentTendonDuct() == null || l.GetParentTendonDuct() < 1))
                {
                    foreach (var item in tendonLayer.Bars)
                    {
                        if (item.CentrePoint.Y.IsGreaterOrEqual(0, 1e-05))
                        {
                            zPlus += item.As;
                        }
                        else
                        {
                            zMinus += item.As;
                        }
                    }
                }
                this.TendonsArea.Add(new TendonAreaInCssData()
                {
                    Type = Resources.PreTensioned,
                    TendonAreaZMinus = zMinus,
                    TendonAreaZPlus = zPlus
                });
            }

            // The list has been created by this point, so any call that gets here returns true.
            return TendonsArea != null;
        }
        #endregion
    }
}
