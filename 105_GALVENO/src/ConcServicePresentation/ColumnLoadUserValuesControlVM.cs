/*
 * Builds the rows of a table of user-entered column effects (imperfections and second-order
 * effects), per load combination type, for one checked section. The constructor wraps the
 * section's InputLoads in thirteen InputLoadColumnUserValuesVM objects, one for each combination
 * and effect pair. Each time Loads is read, it picks the subset and order that suit the project's
 * design code and settings. Edit, BeginMultiEdit and EndMultiEdit share the canDeleteResults flag.
 * Between BeginMultiEdit and EndMultiEdit, Edit sends no change notification, and EndMultiEdit
 * then sends a single one for the whole batch.
 */
using System.Collections.Generic;
using System.Linq;
using GALVENO.Concrete.SingleCheckProject;
using CI.SceneDrw2D;
using GALVENO.UI.Concrete.ServicePoint;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.Analysis;
using CI.DataModel;
using GALVENO.ConcServicePresentation.Presenters;
using CI.Common;

namespace GALVENO.ConcServicePresentation
{
    public class ColumnLoadUserValuesControlVM
    {
        Services.Concrete.ServicePoint.ISingleCheckSection selectedSingleCheckSection;
        /// <summary>
        /// Loading of the selected section. Every row wrapper reads its values from it, and Edit
        /// and EndMultiEdit raise change notifications on it.
        /// </summary>
        InputLoads loads;
        SingleCheckViewModel viewModel;
        /// <summary>
        /// True outside a multi-cell edit. It starts true so that a single edit notifies at once.
        /// </summary>
        bool canDeleteResults;

        /// <summary>
        /// The wrappers are built once in the constructor, so every read of Loads hands out these
        /// same instances rather than new ones.
        /// </summary>
        InputLoadColumnUserValuesVM fundamentalImperfections;
        InputLoadColumnUserValuesVM fundamentalSecondOrderEffects;
        InputLoadColumnUserValuesVM accidentalImperfections;
        InputLoadColumnUserValuesVM accidentalSecondOrderEffects;
        InputLoadColumnUserValuesVM fatigueImperfections;
        InputLoadColumnUserValuesVM fatigueSecondOrderEffects;
        InputLoadColumnUserValuesVM fatigueCyclicImperfections;
        InputLoadColumnUserValuesVM fatigueCyclicSecondOrderEffects;
        InputLoadColumnUserValuesVM characteristicImperfections;
        InputLoadColumnUserValuesVM frequentImperfections;
        InputLoadColumnUserValuesVM quasiPermanentImperfections;

        InputLoadColumnUserValuesVM fireResistanceImperfections;
        InputLoadColumnUserValuesVM fireResistanceSecondOrderEffects;

        public ColumnLoadUserValuesControlVM(
            Services.Concrete.ServicePoint.ISingleCheckSection selectedSingleCheckSection,
            SingleCheckViewModel viewModel)
        {
            this.selectedSingleCheckSection = selectedSingleCheckSection;
            // The section is taken to be a StandardSectionExtreme. Its LoadingInSection is what
            // all the row wrappers below are built on.
            this.loads = (selectedSingleCheckSection as StandardSectionExtreme).LoadingInSection;
            this.viewModel = viewModel;
            this.canDeleteResults = true;

            this.fundamentalImperfections = new InputLoadColumnUserValuesVM(
                loads,
                GALVENO.Analysis.CombinationType.Fundamental,
                GALVENO.Analysis.LoadType.Imperfection);
            this.fundamentalSecondOrderEffects = new InputLoadColumnUserValuesVM(
                loads,
                GALVENO.Analysis.CombinationType.Fundamental,
                GALVENO.Analysis.LoadType.SecondOrderEffect);
            this.accidentalImperfections = new InputLoadColumnUserValuesVM(
                loads,
                GALVENO.Analysis.CombinationType.Accidental,
                GALVENO.Analysis.LoadType.Imperfection);
            this.accidentalSecondOrderEffects = new InputLoadColumnUserValuesVM(
                loads,
                GALVENO.Analysis.CombinationType.Accidental,
                GALVENO.Analysis.LoadType.SecondOrderEffect);
            this.fatigueImperfections = new InputLoadColumnUserValuesVM(
                loads,
                GALVENO.Analysis.CombinationType.Fatigue,
                GALVENO.Analysis.LoadType.Imperfection);
            this.fatigueSecondOrderEffects = new InputLoadColumnUserValuesVM(
                loads,
                GALVENO.Analysis.CombinationType.Fatigue,
                GALVENO.Analysis.LoadType.SecondOrderEffect);
            this.fatigueCyclicImperfections = new InputLoadColumnUserValuesVM(
                loads,
                GALVENO.Analysis.CombinationType.FatigueCyclic,
                GALVENO.Analysis.LoadType.Imperfection);
            this.fatigueCyclicSecondOrderEffects = new InputLoadColumnUserValuesVM(
                loads,
                GALVENO.Analysis.CombinationType.FatigueCyclic,
                GALVENO.Analysis.LoadType.SecondOrderEffect);
            this.characteristicImperfections = new InputLoadColumnUserValuesVM(
                loads,
                GALVENO.Analysis.CombinationType.Characteristic,
                GALVENO.Analysis.LoadType.Imperfection);
            this.frequentImperfections = new InputLoadColumnUserValuesVM(
                loads,
                GALVENO.Analysis.CombinationType.Frequent,
                GALVENO.Analysis.LoadType.Imperfection);
            this.quasiPermanentImperfections = new InputLoadColumnUserValuesVM(
                loads,
                GALVENO.Analysis.CombinationType.QuasiPermanent,
                GALVENO.Analysis.LoadType.Imperfection);

            // Fire resistance rows are created here too, although Loads lists them only when the
            // project's fire resistance check is on.
            this.fireResistanceImperfections = new InputLoadColumnUserValuesVM(
                loads,
                GALVENO.Analysis.CombinationType.FireResistance,
                GALVENO.Analysis.LoadType.Imperfection);
            this.fireResistanceSecondOrderEffects = new InputLoadColumnUserValuesVM(
                loads,
                GALVENO.Analysis.CombinationType.FireResistance,
                GALVENO.Analysis.LoadType.SecondOrderEffect);
        }

        /// <summary>
        /// Enable end of double click on ForceTable to effect Use of Limit state
        /// </summary>
        public bool EnableForceTable
        {
            get
            {
                // Read from the parent view model on every access, so it follows that model's
                // current state.
                return viewModel.IsStandAloneRCS;
            }
        }

        public object[] Loads
        {
            get
            {
                // The list is rebuilt on each read, so a change to the code, the annex or the
                // fatigue and fire settings shows up on the next read without rebuilding this
                // object.
                var items = new List<InputLoadColumnUserValuesVM>();

                var cd = viewModel.Project.ProjectData.Code;
                switch (cd)
                {
                    // Eurocode example: with fatigue and fire checks off and a different annex,
                    // the result is fundamental and accidental imperfections and second-order
                    // effects, then characteristic and quasi-permanent imperfections, six rows in
                    // all. The fatigue check adds four rows and the fire check adds two.
                    case GALVENO.Services.Setup.CountryCode.CSN_EN1992_1_1:
                        {
                            items.Add(fundamentalImperfections);
                            items.Add(fundamentalSecondOrderEffects);
                            items.Add(accidentalImperfections);
                            items.Add(accidentalSecondOrderEffects);
                            // The cast yields null when the code data is not Eurocode-specific.
                            // The null checks below then leave out the fatigue and frequent rows.
                            CI.ProjectData.IProjectDataEc ec = viewModel.Project.ProjectData.CodeDependentData as CI.ProjectData.IProjectDataEc;
                            CI.ProjectData.IProjectData apd = viewModel.Project.ProjectData;
                            if (ec != null && ec.FatigueCheck)
                            {
                                items.Add(fatigueImperfections);
                                items.Add(fatigueSecondOrderEffects);
                                items.Add(fatigueCyclicImperfections);
                                items.Add(fatigueCyclicSecondOrderEffects);
                            }
                            items.Add(characteristicImperfections);
                            // Frequent imperfections appear only for this national annex, placed
                            // between the characteristic and quasi-permanent rows.
                            if (ec != null && ec.AnnexCode == GALVENO.Services.Setup.NationalAnnexCode.NA_CSN_EN1992_1_1)
                            {
                                items.Add(frequentImperfections);
                            }
                            items.Add(quasiPermanentImperfections);
                            if (apd != null && apd.FireResistanceCheck)
                            {
                                items.Add(fireResistanceImperfections);
                                items.Add(fireResistanceSecondOrderEffects);
                            }
                            break;
                        }

                    // ACI gets only the fundamental and accidental rows, four in all.
                    case GALVENO.Services.Setup.CountryCode.ACI_318_19:
                        {
                            items.Add(fundamentalImperfections);
                            items.Add(fundamentalSecondOrderEffects);
                            items.Add(accidentalImperfections);
                            items.Add(accidentalSecondOrderEffects);
                            break;
                        }

                    // Any other code yields an empty array, so the table has no rows.
                    default: break;
                }

                return items.Cast<object>().ToArray();
            }
        }

        /// <summary>
        /// Called after each cell change. While a multi-edit is open it does nothing, so a batch
        /// does not fire one notification per cell.
        /// </summary>
        internal void Edit()
        {
            if (canDeleteResults)
            {
                loads.NotifyPropertyChanged(null);
            }
        }

        /// <summary>
        /// Must be paired with EndMultiEdit; until that call, Edit stays silent.
        /// </summary>
        internal void BeginMultiEdit()
        {
            this.canDeleteResults = false;
        }

        /// <summary>
        /// Restores the flag and sends the single notification that the suppressed edits skipped.
        /// </summary>
        internal void EndMultiEdit()
        {
            this.canDeleteResults = true;
            loads.NotifyPropertyChanged(null);
        }
    }
}
