/*
 * Builds the single-row data source for the tendon or tendon duct layer editor grid. The
 * constructor stores the section and the control handle, then calls Initialize. Initialize picks
 * one layer view model class from the type of the selected group. When a matching dependent group
 * is given, it builds a combined tendon-and-duct view model instead. The chosen view model becomes
 * both the only element of the list and SelectedItem, and PresentedData exposes the list's default
 * collection view for binding. If the selected group is of any other type, the list stays empty
 * and SelectedItem and PresentedData stay null.
 */
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.ReinforcedSection;
using GALVENO.UI.Properties;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using GALVENO.GView.Core.Math;
using GALVENO.GeomItemPresentation.Presenters.Result;
using GALVENO.UI.Concrete.ServicePoint.Presenters.ResultsPresentations.Converters;
using GALVENO.GView.Core.GUI.Enums;
using GALVENO.UI.Geometry;
using CI.Geometry2D.Factory;
using CI.SceneDrw2D;
using GALVENO.UI.Common;
using GALVENO.ReinforcedSection.Presenters;
using System.Windows;
using System.Windows.Data;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries;
using GALVENO.LimitState.Result;
using GALVENO.ResultsLimitState;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation
{
    public class CssAllReinfLayersVMCollection
    {
        #region Constructor

        bool fromTD;
        IReinforcedSection reinfSection;
        IMprlItemToProjectControl mprlControler;
        /// <summary>
        /// dependent is optional. When it is null, or of a type that does not pair with selected,
        /// only the selected group is presented.
        /// </summary>
        public CssAllReinfLayersVMCollection(IReinforcedSection reinfSection, IList<IReinfBarsGroupBase> data, IReinfBarsGroupBase selected, IMprlItemToProjectControl mprlControler, IReinfBarsGroupBase dependent = null)
        {
            this.reinfSection = reinfSection;
            this.mprlControler = mprlControler;
            Initialize(data, selected, dependent);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Each instance owns its own list. Initialize clears it before filling it.
        /// </summary>
        private ObservableCollection<CssReinfLayerVMDataBase> presentedData = new ObservableCollection<CssReinfLayerVMDataBase>();

        /// <summary>
        /// Gets the presented data view.
        /// </summary>
        /// <value>The presented data view.</value>
        public ICollectionView PresentedData { get; private set; }

        /// <summary>
        /// Gets or sets the selected item.
        /// </summary>
        /// <value>The selected item.</value>
        public CssReinfLayerVMDataBase SelectedItem { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// The first matching branch wins, tested in this order: single tendon, single duct,
        /// uniform tendon, uniform duct.
        /// </summary>
        private void Initialize(IList<IReinfBarsGroupBase> data, IReinfBarsGroupBase selected, IReinfBarsGroupBase dependent)
        {
            presentedData.Clear();
            CssReinfLayerVMDataBase cssLayerVMData = null;

            // Selected tendon single
            if (selected is ITendonLayerSingle)
            {
                // with dependent layer
                if (dependent != null && dependent is ITendonDuctLayer)
                {
                    // The combined view model takes the tendon group first and the duct group
                    // second, and the row uses the tendon's Id.
                    cssLayerVMData = new CssSingleTendonAndDuctLayersVMData(reinfSection, selected, dependent, selected.Id, fromTD,mprlControler);
                }
                else
                {
                    cssLayerVMData = new CssSingleTendonLayerVMData(reinfSection, selected, selected.Id, fromTD, mprlControler);
                }
            }
            // Selected tendon duct single
            else if (selected is ITendonDuctLayer)
            {
                // with dependent layer
                if (dependent != null && dependent is ITendonLayerSingle)
                {
                    // The dependent tendon and the selected duct are swapped into tendon-then-duct
                    // order, so the row carries the tendon's Id rather than the selected duct's.
                    cssLayerVMData = new CssSingleTendonAndDuctLayersVMData(reinfSection, dependent, selected, dependent.Id, fromTD, mprlControler);
                }
                else
                {
                    cssLayerVMData = new CssSingleTendonDuctLayerVMData(reinfSection, selected, selected.Id, fromTD, mprlControler);
                }
            }
            // Selected tendon uniform
            else if (selected is ITendonLayerUniform)
            {
                // with dependent layer
                if (dependent != null && dependent is TendonDuctLayerUniform)
                {
                    // Reached only when dependent is the class TendonDuctLayerUniform. The single
                    // case above tests the ITendonDuctLayer interface instead.
                    cssLayerVMData = new CssUniformTendonAndDuctLayersVMData(reinfSection, selected, dependent, selected.Id, fromTD, mprlControler);
                }
                else
                {
                    cssLayerVMData = new CssUniformTendonLayerVMData(reinfSection, selected, selected.Id, fromTD, mprlControler);
                }
            }
            // Selected tendon duct uniform
            else if (selected is TendonDuctLayerUniform)
            {
                // with dependent layer
                if (dependent != null && dependent is ITendonLayerUniform)
                {
                    // Same reordering as in the single duct case: the dependent uniform tendon
                    // comes first and supplies the Id.
                    cssLayerVMData = new CssUniformTendonAndDuctLayersVMData(reinfSection, dependent, selected, dependent.Id, fromTD, mprlControler);
                }
                else
                {
                    cssLayerVMData = new CssUniformTendonDuctLayerVMData(reinfSection, selected, selected.Id, fromTD, mprlControler);
                }
            }
            else return;

            presentedData.Add(cssLayerVMData);

            // The presenter reads SelectedItem when it loads to choose its columns, so
            // SelectedItem must point to the row that was just added.
            SelectedItem = cssLayerVMData;

            // The view is created once. Later Initialize calls refill the same list it
            // wraps.
            if (PresentedData == null)
                PresentedData = CollectionViewSource.GetDefaultView(presentedData);
        }

        #endregion
    }
}
