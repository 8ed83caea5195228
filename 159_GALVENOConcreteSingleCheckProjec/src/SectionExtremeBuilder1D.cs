/*
 * Turns lists of per-combination section forces into section extremes on one section, grouping
 * them so that each extreme holds at most one combination of each combination type. The
 * constructor only stores the section and the seven lists; Build creates the extremes, and
 * GetExtremeValue and GetExtremeModelItem can only be called after it. Build passes each
 * combination to AddExtreme, which finds or creates an ExtremeSummary with a free slot for that
 * type. AddExtreme then writes the label, tag, model item, input loads, crack limitation and crack
 * angle attribute into the extreme. Finally, Build drops empty extremes from the section and
 * writes a summary description on the rest.
 */
namespace GALVENO.Concrete.SingleCheckProject.Builder
{
    using App.Holders;
    using GALVENO.Analysis;
    using CI.Common;
    using GALVENO.Concrete.SingleCheckProject;
    using CI.DataModel;
    using GALVENO.Services.Concrete.ServicePoint;
    using GALVENO.StructModel.Loading;
    using GALVENO.StructModel.StructuralElements;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using LoadType = GALVENO.Analysis.LoadType;

    /// <summary>
    /// 1D section builder
    /// </summary>
    public class SectionExtremeBuilder1D
    {
        /// <summary>
        /// Any of the seven combination lists may be null; Build skips a null list, so that
        /// combination type is never filled.
        /// </summary>
        private readonly IList<CheckCombiInternalForces1D> _combinationsULS = null;

        private readonly IList<CheckCombiInternalForces1D> _combinationsULSAcc = null;

        private readonly IList<CheckCombiInternalForces1D> _combinationsULSFatigue = null;

        private readonly IList<CheckCombiInternalForces1D> _combinationsSLSCharacteristics = null;

        private readonly IList<CheckCombiInternalForces1D> _combinationsSLSFrequent = null;

        private readonly IList<CheckCombiInternalForces1D> _combinationsSLSQuasiPermanent = null;

        private readonly IList<CheckCombiInternalForces1D> _combinationsFireResistance = null;

        /// <summary>
        /// Section that creates the empty 1D extremes and owns the Extremes collection that Build
        /// trims.
        /// </summary>
        private readonly ISectionBase _section;

        /// <summary>
        /// One summary per created extreme, in creation order; stays null until Build runs, so the
        /// two lookup methods throw a NullReferenceException if they are called first.
        /// </summary>
        private IList<ExtremeSummary> _sectionExtremeBuilders;

        /// <summary>
        /// Initialize a new instance of the <see cref="SectionExtremeBuilder1D"/> class.
        /// </summary>
        /// <param name="section"><see cref="ISectionBase"/></param>
        /// <param name="combinationsULS">ULS combinations</param>
        /// <param name="combinationsULSAcc">ULS-ACC combinations</param>
        /// <param name="combinationsULSFatigue">ULS-fatigue combinations</param>
        /// <param name="combinationsSLSCharacteristics">SLS-characteristics combinations</param>
        /// <param name="combinationsSLSFrequent">SLS-frequent combinations</param>
        /// <param name="combinationsSLSQuasiPermanent">SLS-quasi-permanent combinations</param>
        /// <param name="combinationsFireResistance">FireResistance combinations</param>
        public SectionExtremeBuilder1D(ISectionBase section, IList<CheckCombiInternalForces1D> combinationsULS, IList<CheckCombiInternalForces1D> combinationsULSAcc, IList<CheckCombiInternalForces1D> combinationsULSFatigue, IList<CheckCombiInternalForces1D> combinationsSLSCharacteristics, IList<CheckCombiInternalForces1D> combinationsSLSFrequent, IList<CheckCombiInternalForces1D> combinationsSLSQuasiPermanent, IList<CheckCombiInternalForces1D> combinationsFireResistance)
        {
            // The constructor only stores references; no extreme is created until Build is called.
            _section = section;
            _combinationsULS = combinationsULS;
            _combinationsULSAcc = combinationsULSAcc;
            _combinationsULSFatigue = combinationsULSFatigue;
            _combinationsSLSCharacteristics = combinationsSLSCharacteristics;
            _combinationsSLSFrequent = combinationsSLSFrequent;
            _combinationsSLSQuasiPermanent = combinationsSLSQuasiPermanent;
            _combinationsFireResistance = combinationsFireResistance;
        }

        /// <summary>
        /// Build.
        /// </summary>
        public void Build()
        {
            // A new list on each call, so a second Build starts grouping from scratch, but
            // extremes made by an earlier call stay in the section.
            _sectionExtremeBuilders = new List<ExtremeSummary>();
            // The type order here fixes which summaries get created first; for example, with three
            // ULS and two SLS-frequent combinations, the ULS pass creates summaries 1 to 3, and
            // the SLS-frequent pass fills summaries 1 and 2.
            if (_combinationsULS != null)
            {
                foreach (var combination in _combinationsULS)
                {
                    AddExtreme(combination, CombinationType.ULS);
                }
            }

            if (_combinationsULSAcc != null)
            {
                foreach (var combination in _combinationsULSAcc)
                {
                    AddExtreme(combination, CombinationType.ULS_ACC);
                }
            }

            if (_combinationsULSFatigue != null)
            {
                foreach (var combination in _combinationsULSFatigue)
                {
                    AddExtreme(combination, CombinationType.ULS_FATIGUE);
                }
            }

            if (_combinationsSLSCharacteristics != null)
            {
                foreach (var combination in _combinationsSLSCharacteristics)
                {
                    AddExtreme(combination, CombinationType.SLS_CHARACTERISTICS);
                }
            }

            if (_combinationsSLSFrequent != null)
            {
                foreach (var combination in _combinationsSLSFrequent)
                {
                    AddExtreme(combination, CombinationType.SLS_FREQUENT);
                }
            }

            if (_combinationsSLSQuasiPermanent != null)
            {
                foreach (var combination in _combinationsSLSQuasiPermanent)
                {
                    AddExtreme(combination, CombinationType.SLS_QUASI_PERMANENT);
                }
            }

            if (_combinationsFireResistance != null)
            {
                foreach (var combination in _combinationsFireResistance)
                {
                    AddExtreme(combination, CombinationType.FIRE_RESISTANCE);
                }
            }

            // Runs after every list is processed, so each summary holds its final set of
            // combinations before it is pruned or described.
            foreach (var sectionExtremeBuilder in _sectionExtremeBuilders)
            {
                // Summaries that report no option are removed from the section's Extremes
                // collection instead of getting a description.
                if (sectionExtremeBuilder.HasAnyOption == false)
                {
                    _section.Extremes.Remove(sectionExtremeBuilder.SectionExtreme);
                }
                else
                {
                    // The description is built from the labels set by AddExtreme for each filled
                    // combination type.
                    sectionExtremeBuilder.SectionExtreme.Description = sectionExtremeBuilder.BuildSummary();
                }
            }
        }

        /// <summary>
        /// Search extreme internal forces 3D section.
        /// </summary>
        /// <param name="section">Section.</param>
        /// <param name="combiType">Combination type.</param>
        /// <returns>Internal forces.</returns>
        internal object GetExtremeValue(ISectionExtremeBase section, CombinationType combiType)
        {
            // Matches summaries by reference equality on the extreme object, so only extremes
            // created by this builder's last Build are found.
            var sectionExtremeBuilder = this._sectionExtremeBuilders.FirstOrDefault(c => c.SectionExtreme == section);

            if (sectionExtremeBuilder != null)
            {
                // Returns whatever SetTag stored for the type, which AddExtreme sets to the
                // combination's InternalForce3D.
                return sectionExtremeBuilder.GetTag(combiType);
            }

            // Null is also returned for an extreme that this builder did not create.
            return null;
        }

        /// <summary>
        /// Search extreme internal forces extreme id section.
        /// </summary>
        /// <param name="section">Section.</param>
        /// <param name="combiType">Combination type.</param>
        /// <returns>Internal force item.</returns>
        internal IModelItem GetExtremeModelItem(ISectionExtremeBase section, CombinationType combiType)
        {
            // Same reference lookup as GetExtremeValue, but it returns the combination item stored
            // by SetItem instead of the forces.
            var sectionExtremeBuilder = this._sectionExtremeBuilders.FirstOrDefault(c => c.SectionExtreme == section);

            if (sectionExtremeBuilder != null)
            {
                return sectionExtremeBuilder.GetItem(combiType);
            }

            return null;
        }

        /// <summary>
        /// Add extreme.
        /// </summary>
        /// <param name="combination"><see cref="CheckCombiInternalForces1D"/>.</param>
        /// <param name="combinationType"><see cref="CombinationType"/>.</param>
        private void AddExtreme(CheckCombiInternalForces1D combination, CombinationType combinationType)
        {
            // Stays null until a summary with a free slot for this combination type is found.
            ExtremeSummary reultExtremeBuilderExist = null;

            // Takes the first summary whose flag for this type is still false, so each summary
            // holds at most one combination per type, and summaries are filled in creation order.
            foreach (var extremeBuilder in this._sectionExtremeBuilders)
            {
                if (extremeBuilder[combinationType] == false)
                {
                    reultExtremeBuilderExist = extremeBuilder;
                    break;
                }
            }

            // No summary has a free slot for this type, so a new extreme is created and its
            // summary is appended to the end of the list.
            if (reultExtremeBuilderExist == null)
            {
                var sectionExtreme = this._section.CreateExtremeEmpty1D() as StandardSectionExtreme;
                // Every combination flag on the new extreme is cleared first; only the types that
                // AddExtreme fills later get switched on.
                SetCombination(sectionExtreme, CombinationType.ULS, false);
                SetCombination(sectionExtreme, CombinationType.ULS_ACC, false);
                SetCombination(sectionExtreme, CombinationType.ULS_FATIGUE, false);
                SetCombination(sectionExtreme, CombinationType.ULS_FATIGUE_SERVICEABILITY, false);
                SetCombination(sectionExtreme, CombinationType.SLS_CHARACTERISTICS, false);
                SetCombination(sectionExtreme, CombinationType.SLS_FREQUENT, false);
                SetCombination(sectionExtreme, CombinationType.SLS_QUASI_PERMANENT, false);
                SetCombination(sectionExtreme, CombinationType.FIRE_RESISTANCE, false);

                // The summary wraps the new extreme and is the object that later lookups and
                // Build's pruning use.
                reultExtremeBuilderExist = new ExtremeSummary(sectionExtreme);
                this._sectionExtremeBuilders.Add(reultExtremeBuilderExist);
            }

            var extremeBuilderType = reultExtremeBuilderExist;

            // The default label is the combination item's text; it is replaced only when the item
            // is a CombiDescription with a CombinationInput.
            var comment = combination.Combi.CombiItem.ToString();
            var combiDescription = combination.Combi.CombiItem as CombiDescription;
            if (combiDescription != null && combiDescription.CombinationInput != null)
            {
                // Builds "input (group)" followed by ", name" for each load; for example, input
                // CO1, group G1 and loads LC1 and LC2 give "CO1 (G1), LC1, LC2", and then a fixed
                // suffix is appended.
                comment = string.Format("{0} ({1})", combiDescription.CombinationInput.ToString(), combiDescription.CalculationGroup);
                if (combination.Combi.Loads != null)
                {
                    foreach (var actualLoad in combination.Combi.Loads)
                    {
                        comment += string.Format(", {0}", actualLoad.Name);
                    }
                }

                comment += " " + "1054_extrCombiComment";
            }

            // Setting the flag to true marks this type's slot as used, so the next combination of
            // the same type goes to the next summary.
            extremeBuilderType.SetLabel(combinationType, comment);
            extremeBuilderType[combinationType] = true;
            extremeBuilderType.SetTag(combinationType, combination.InternalForce3D);
            extremeBuilderType.SetItem(combinationType, combination.Combi.CombiItem);

            // The general InternalForce is stored for every combination type as an input load of
            // LoadType.InternalForce.
            AddLimitation(combination, (extremeBuilderType.SectionExtreme as StandardSectionExtreme).Setup.InputLoads, combinationType);
            // Switches on this combination type in the extreme's setup.
            SetCombination(extremeBuilderType.SectionExtreme as StandardSectionExtreme, combinationType, true);

            // A fatigue combination can carry a second set of forces in InternalFatigue; these
            // fill the ULS_FATIGUE_SERVICEABILITY slot of the same summary, with a label built the
            // same way.
            if (combinationType == CombinationType.ULS_FATIGUE)
            {
                if (combination.InternalFatigue != null)
                {
                    comment = combination.InternalFatigue.Combi.CombiItem.ToString();
                    combiDescription = combination.InternalFatigue.Combi.CombiItem as CombiDescription;
                    if (combiDescription != null && combiDescription.CombinationInput != null)
                    {
                        comment = string.Format("{0} ({1})", combiDescription.CombinationInput.ToString(), combiDescription.CalculationGroup);
                        if (combination.InternalFatigue.Combi.Loads != null)
                        {
                            foreach (var actualLoad in combination.InternalFatigue.Combi.Loads)
                            {
                                comment += string.Format(", {0}", actualLoad.Name);
                            }
                        }

                        comment += " " + "1054_extrCombiComment";
                    }

                    // The serviceability slot is filled here without its own free-slot search; it
                    // shares the summary that was chosen for ULS_FATIGUE.
                    extremeBuilderType.SetLabel(CombinationType.ULS_FATIGUE_SERVICEABILITY, comment);
                    extremeBuilderType[CombinationType.ULS_FATIGUE_SERVICEABILITY] = true;
                    extremeBuilderType.SetTag(CombinationType.ULS_FATIGUE_SERVICEABILITY, combination.InternalFatigue.InternalForce3D);
                    extremeBuilderType.SetItem(CombinationType.ULS_FATIGUE_SERVICEABILITY, combination.InternalFatigue.Combi.CombiItem);

                    AddLimitation(combination.InternalFatigue, (extremeBuilderType.SectionExtreme as StandardSectionExtreme).Setup.InputLoads, CombinationType.ULS_FATIGUE_SERVICEABILITY);
                    SetCombination(extremeBuilderType.SectionExtreme as StandardSectionExtreme, CombinationType.ULS_FATIGUE_SERVICEABILITY, true);
                }
            }

            // Reinforcement, stress and shear input loads are written only for ULS,
            // ULS-accidental, ULS-fatigue and fire resistance combinations; the SLS types skip
            // them.
            if (combinationType == CombinationType.ULS ||
                combinationType == CombinationType.ULS_ACC ||
                combinationType == CombinationType.ULS_FATIGUE ||
                combinationType == CombinationType.FIRE_RESISTANCE)
            {
                AddInternalForce(combination, (extremeBuilderType.SectionExtreme as StandardSectionExtreme).Setup.InputLoads, combinationType);
                AddInternalForceStress(combination, (extremeBuilderType.SectionExtreme as StandardSectionExtreme).Setup.InputLoads, combinationType);
                AddInternalForceShear(combination, (extremeBuilderType.SectionExtreme as StandardSectionExtreme).Setup.InputLoads, combinationType);

                // The fatigue serviceability forces get the same three kinds of input loads,
                // stored under the serviceability type.
                if (combinationType == CombinationType.ULS_FATIGUE)
                {
                    if (combination.InternalFatigue != null)
                    {
                        AddInternalForce(combination.InternalFatigue, (extremeBuilderType.SectionExtreme as StandardSectionExtreme).Setup.InputLoads, CombinationType.ULS_FATIGUE_SERVICEABILITY);
                        AddInternalForceStress(combination.InternalFatigue, (extremeBuilderType.SectionExtreme as StandardSectionExtreme).Setup.InputLoads, CombinationType.ULS_FATIGUE_SERVICEABILITY);
                        AddInternalForceShear(combination.InternalFatigue, (extremeBuilderType.SectionExtreme as StandardSectionExtreme).Setup.InputLoads, CombinationType.ULS_FATIGUE_SERVICEABILITY);
                    }
                }
            }

            // Concrete and steel stress input loads are written for every combination type,
            // including the SLS ones.
            AddInternalForceConcrStress(combination, (extremeBuilderType.SectionExtreme as StandardSectionExtreme).Setup.InputLoads, combinationType);
            AddInternalForceSteelStress(combination, (extremeBuilderType.SectionExtreme as StandardSectionExtreme).Setup.InputLoads, combinationType);
            if (combinationType == CombinationType.ULS_FATIGUE)
            {
                if (combination.InternalFatigue != null)
                {
                    AddInternalForceConcrStress(combination.InternalFatigue, (extremeBuilderType.SectionExtreme as StandardSectionExtreme).Setup.InputLoads, CombinationType.ULS_FATIGUE_SERVICEABILITY);
                    AddInternalForceSteelStress(combination.InternalFatigue, (extremeBuilderType.SectionExtreme as StandardSectionExtreme).Setup.InputLoads, CombinationType.ULS_FATIGUE_SERVICEABILITY);
                }
            }

            // Crack limitation for SIA
            var limitation = CheckLimitation.None;
            // The SIA crack limitation locations are combined with bitwise OR into one flags
            // value; when DesignCrossSectionSIA is false, the value stays None.
            if (combination.DesignCrossSectionSIA)
            {
                foreach (var loc in combination.SIACrackLimitationLocation)
                {
                    limitation |= loc;
                }
            }

            // The combined limitation is stored only for ULS and ULS-accidental combinations;
            // other types leave the setup unchanged.
            if (combinationType == CombinationType.ULS)
            {
                (extremeBuilderType.SectionExtreme as StandardSectionExtreme).Setup.CrackLimitationLocationULS = limitation;
            }
            else if (combinationType == CombinationType.ULS_ACC)
            {
                (extremeBuilderType.SectionExtreme as StandardSectionExtreme).Setup.CrackLimitationLocationULSAcc = limitation;
            }

            ISectionExtremeAttribute mxy = null;
            // The extreme attribute is created only once per extreme and is reused when later
            // combinations land on the same extreme.
            if (((ElementWithAttributes)extremeBuilderType.SectionExtreme).HasAttribute<ISectionExtremeAttribute>())
            {
                mxy = ((ElementWithAttributes)extremeBuilderType.SectionExtreme).GetAttribute<ISectionExtremeAttribute>();
            }
            else
            {
                // A new attribute is attached to the extreme, so the next combination placed on
                // this extreme finds it through HasAttribute.
                mxy = SectionExtremeAttributeBuilder.GetSectionExtremeAttribute();
                extremeBuilderType.SectionExtreme.SetAttribute(mxy);
            }

            // The crack angle is recorded on the shared attribute under this combination's type,
            // and for fatigue also under the serviceability type.
            var attributeCombi = combination.GetSectionExtremeAttributeCombi();
            SectionExtremeAttributeBuilder.SetCrackAngle3D(mxy, combinationType, attributeCombi);
            if (combinationType == CombinationType.ULS_FATIGUE && combination.InternalFatigue != null)
            {
                attributeCombi = combination.InternalFatigue.GetSectionExtremeAttributeCombi();
                SectionExtremeAttributeBuilder.SetCrackAngle3D(mxy, CombinationType.ULS_FATIGUE_SERVICEABILITY, attributeCombi);
            }

            // Calculate runs once per added combination, so the extreme is recalculated each time
            // another slot of it is filled.
            extremeBuilderType.SectionExtreme.Calculate();
        }

        /// <summary>
        /// Set combination.
        /// </summary>
        /// <param name="sectionExtreme"><see cref="StandardSectionExtreme"/>.</param>
        /// <param name="combinationType"><see cref="CombinationType"/>.</param>
        /// <param name="flag">Flag.</param>
        private static void SetCombination(StandardSectionExtreme sectionExtreme, CombinationType combinationType, bool flag)
        {
            // Maps each combination type to its setup setter; this is used both to clear all flags
            // on a new extreme and to switch one on.
            switch (combinationType)
            {
                case CombinationType.ULS:
                    sectionExtreme.Setup.SetCombinationULS(flag);
                    break;
                case CombinationType.ULS_ACC:
                    sectionExtreme.Setup.SetCombinationULSAcc(flag);
                    break;
                case CombinationType.ULS_FATIGUE:
                    sectionExtreme.Setup.SetCombinationULSFatigue(flag);
                    break;
                // Fatigue serviceability uses the same setup setter as ULS fatigue, so turning on
                // either one turns on the shared fatigue flag.
                case CombinationType.ULS_FATIGUE_SERVICEABILITY:
                    sectionExtreme.Setup.SetCombinationULSFatigue(flag);
                    break;
                case CombinationType.SLS_CHARACTERISTICS:
                    sectionExtreme.Setup.SetCombinationSLSCharacteristics(flag);
                    break;
                case CombinationType.SLS_FREQUENT:
                    sectionExtreme.Setup.SetCombinationSLSFrequent(flag);
                    break;
                case CombinationType.SLS_QUASI_PERMANENT:
                    sectionExtreme.Setup.SetCombinationSLSQuasiPermament(flag);
                    break;
                case CombinationType.FIRE_RESISTANCE:
                    sectionExtreme.Setup.SetCombinationFireResistance(flag);
                    break;
                default:
                    // Any type not listed throws an exception.
                    throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Add limitation.
        /// </summary>
        /// <param name="combination"><see cref="CheckCombiInternalForces1D"/>.</param>
        /// <param name="inputLoads">Input loads.</param>
        /// <param name="combinationType">Combination type.</param>
        private static void AddLimitation(CheckCombiInternalForces1D combination, IList<InputLoad> inputLoads, CombinationType combinationType)
        {
            // Each Add helper passes one force property of the combination to SetInternalForces
            // with a fixed LoadType; a null property is skipped there.
            SetInternalForces(combination.InternalForce, inputLoads, combinationType, LoadType.InternalForce);
        }

        /// <summary>
        /// Add internal force.
        /// </summary>
        /// <param name="combination"><see cref="CheckCombiInternalForces1D"/>.</param>
        /// <param name="inputLoads">Input loads.</param>
        /// <param name="combinationType">Combination type.</param>
        private static void AddInternalForce(CheckCombiInternalForces1D combination, IList<InputLoad> inputLoads, CombinationType combinationType)
        {
            // Two input loads come from one combination: the reinforcement forces and the
            // additional reinforcement forces, each under its own LoadType.
            SetInternalForces(combination.InternalForceReinforcement, inputLoads, combinationType, LoadType.Reinforcement);
            SetInternalForces(combination.InternalForceReinforcementAdditional, inputLoads, combinationType, LoadType.ReinforcementAdditional);
        }

        /// <summary>
        /// Add internal force stress.
        /// </summary>
        /// <param name="combination"><see cref="CheckCombiInternalForces1D"/>.</param>
        /// <param name="inputLoads">Input loads.</param>
        /// <param name="combinationType">Combination type.</param>
        private static void AddInternalForceStress(CheckCombiInternalForces1D combination, IList<InputLoad> inputLoads, CombinationType combinationType)
        {
            SetInternalForces(combination.InternalForceStress, inputLoads, combinationType, LoadType.Stress);
        }

        /// <summary>
        /// Add internal force concrStress.
        /// </summary>
        /// <param name="combination"><see cref="CheckCombiInternalForces1D"/>.</param>
        /// <param name="inputLoads">Input loads.</param>
        /// <param name="combinationType">Combination type.</param>
        private static void AddInternalForceConcrStress(CheckCombiInternalForces1D combination, IList<InputLoad> inputLoads, CombinationType combinationType)
        {
            SetInternalForces(combination.InternalForceConcrStress, inputLoads, combinationType, LoadType.ConcrStress);
        }

        /// <summary>
        /// Add internal force steel stress.
        /// </summary>
        /// <param name="combination"><see cref="CheckCombiInternalForces1D"/>.</param>
        /// <param name="inputLoads">Input loads.</param>
        /// <param name="combinationType">Combination type.</param>
        private static void AddInternalForceSteelStress(CheckCombiInternalForces1D combination, IList<InputLoad> inputLoads, CombinationType combinationType)
        {
            SetInternalForces(combination.InternalForceSteelStress, inputLoads, combinationType, LoadType.SteelStress);
        }

        /// <summary>
        /// Add internal force shear.
        /// </summary>
        /// <param name="combination"><see cref="CheckCombiInternalForces1D"/>.</param>
        /// <param name="inputLoads">Input loads.</param>
        /// <param name="combinationType">Combination type.</param>
        private static void AddInternalForceShear(CheckCombiInternalForces1D combination, IList<InputLoad> inputLoads, CombinationType combinationType)
        {
            SetInternalForces(combination.InternalForceShear, inputLoads, combinationType, LoadType.Shear);
        }

        /// <summary>
        /// Set internal forces.
        /// </summary>
        /// <param name="newInternalForce">New internal force.</param>
        /// <param name="inputLoads">Input loads of instance.</param>
        /// <param name="combinationType">Combination type.</param>
        /// <param name="loadType">Load type.</param>
        private static void SetInternalForces(InternalForce newInternalForce, IList<InputLoad> inputLoads, CombinationType combinationType, LoadType loadType)
        {
            // A null force leaves the input loads unchanged, so a combination without that kind of
            // result adds nothing.
            if (newInternalForce == null)
            {
                return;
            }

            // An input load is identified by its load type and combination type together, so each
            // pair appears at most once when created through this method.
            var inputLoad = inputLoads.FirstOrDefault(q => q.LoadType == loadType && q.CombiType == combinationType);

            if (inputLoad == null)
            {
                // If no input load matches, a new one is created for this pair, given the force,
                // and appended to the extreme's input loads.
                inputLoad = InputLoadBuilder.CreateInputLoad(loadType, combinationType, 2419200.0);
                inputLoad.SetInternalForce(newInternalForce);

                inputLoads.Add(inputLoad);
            }
            else
            {
                // An existing matching input load has its force replaced by the new force.
                inputLoad.SetInternalForce(newInternalForce);
            }
        }
    }
}
