/*
 * Opens the section editor on clones of a reinforced section and of its optional tapered start and
 * end sections, so the caller's objects stay unchanged unless it takes the returned section. The
 * two public methods only forward their arguments to private workers. The workers differ only in
 * whether the data edit dialog is opened for a section or for a member. Each worker saves the
 * browser focus-skip setting, points it at the main window while the dialog runs, and restores it
 * afterwards. The dialog's first callback starts the engine's edit on the clones, and its second
 * reads the edited sections back and clones the result.
 */
using CI.SceneDrw2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using SyneLin.Grcs;
using System.Windows.Controls;

using SyneLin.WsLib;
using PrideZa.WebBrowser;
using CI.Common;

namespace SyneLin.WsLibCssClient
{
    /// <summary>
    /// The class is helper for opening of grcs 
    /// </summary>
    public static class GrcsHelper
    {
        /// <summary>
        /// Creates copy of the parameter IReinforcedSection and opens GRSS application in this copy.
        /// </summary>
        /// <param name="reinfSection">copied section</param>
        /// <returns>modified section when OK</returns>
        public static IReinforcedSection OpenGrssDialog(IReinforcedSection reinfSection,
            IReinforcedSection taperedReinfSection,
            IReinforcedSection taperedReinfSectionEnd,
            IStructuralModel sm,
            object concreteCalcManager,
            ICalculationSetup concSetup,
            INonConformityInSection nonconformity,
            object setupPresenter,
            bool standaloneRCS,
            int stateControler,
            MemberType memberType,
            double defaultBentUpDist,
            double lcsRotation,
            double? positionSectionInZone,
            double? positionEndSectionInZone,
            object mainWindow = null)
        {
            // Forwards every argument unchanged; when mainWindow is left at its default of null,
            // the focus-skip setting is not touched.
            return GrssDialog(reinfSection, taperedReinfSection, taperedReinfSectionEnd, sm, concreteCalcManager, concSetup, nonconformity, setupPresenter, standaloneRCS, stateControler, memberType, defaultBentUpDist, lcsRotation, positionSectionInZone, positionEndSectionInZone, mainWindow);
        }

        /// <summary>
        /// Creates copy of the parameter IReinforcedSection and opens GRSS application in this copy.
        /// </summary>
        /// <param name="reinfSection">copied section</param>
        /// <returns>modified section when OK</returns>
        public static IReinforcedSection OpenMemberGrcsDialog(IReinforcedSection reinfSection,
            IReinforcedSection taperedReinfSection,
            IReinforcedSection taperedReinfSectionEnd,
            IStructuralModel sm,
            object concreteCalcManager,
            ICalculationSetup concSetup,
            INonConformityInSection nonconformity,
            object setupPresenter,
            bool standaloneRCS,
            int stateControler,
            MemberType memberType,
            double defaultBentUpDist,
            double lcsRotation,
            double? positionSectionInZone,
            double? positionEndSectionInZone,
            object mainWindow = null)
        {
            // Takes the same arguments as OpenGrssDialog; only the kind of dialog opened by the
            // worker differs.
            return MemberGrcsDialog(reinfSection,taperedReinfSection,taperedReinfSectionEnd, sm, concreteCalcManager, concSetup, nonconformity, setupPresenter, standaloneRCS, stateControler, memberType, defaultBentUpDist, lcsRotation, positionSectionInZone, positionEndSectionInZone, mainWindow);
        }


        /// <summary>
        /// reinfSection must not be null, since it is cloned without a check. The tapered sections
        /// may be null and then stay null in the copies handed to the engine. Returns null when no
        /// section is read back.
        /// </summary>
        static private IReinforcedSection GrssDialog(IReinforcedSection reinfSection,
            IReinforcedSection taperedReinfSection,
            IReinforcedSection taperedReinfSectionEnd,
            IStructuralModel sm,
            object concreteCalcManager,
            ICalculationSetup concSetup,
            INonConformityInSection nonconformity,
            object setupPresenter,
            bool standaloneRCS,
            int stateControler,
            MemberType memberType,
            double defaultBentUpDist,
            double lcsRotation,
            double? positionSectionInZone,
            double? positionEndSectionInZone,
            object mainWindow = null)
        {
            // Clones are made with concSetup so the editor works on separate objects; the same
            // setup is used again when cloning the edited result.
            IReinforcedSection reinfSectionCopy = reinfSection.Clone(concSetup);
            IReinforcedSection taperedReinfSectionCopy = taperedReinfSection?.Clone(concSetup);
            IReinforcedSection taperedReinfSectionEndCopy = taperedReinfSectionEnd?.Clone(concSetup);
            IReinforcedSection reinfSectionModif = null;

            // Saved before anything changes, so the setting can be put back exactly as it was once
            // the dialog returns.
            var focus = BrowserControlEx.GetSkipFocusOnNotFinishedNavigation();
            if (mainWindow != null)
            {
                // The as cast yields null when mainWindow is not a ContentControl, so null is what
                // gets passed in that case.
                BrowserControlEx.SkipFocusOnNotFinishedNavigation(mainWindow as ContentControl);
            }

            // The first lambda runs the edit on the copies and hands the dialog's end action to
            // the engine, the second is the read-back step, and the third ignores its argument.
            ReinforcedSectionDataHelper.OpenGrssDataEditDialog((dal, endAction) =>
                {
                    GrcsEngine.EditProbAsync(dal, reinfSectionCopy, taperedReinfSectionCopy, taperedReinfSectionEndCopy, sm, concreteCalcManager, concSetup, nonconformity, setupPresenter, standaloneRCS, stateControler, memberType, defaultBentUpDist, lcsRotation, positionSectionInZone, positionEndSectionInZone, endAction);
                },
                (dal, calback) =>
                {
                    // Only a non-null section replaces reinfSectionModif. It is cloned again with
                    // concSetup, so the returned object is not the instance handed to this
                    // callback.
                    GrcsDataManagerProviderDAL.ReadSections(dal, rs => { if (rs != null) reinfSectionModif = rs.Clone(concSetup); });
                    // Reports success to the dialog after asking for the sections, whichever
                    // section came back.
                    calback(true);
                },
                b => { });

            // Restores the setting only when it was changed above, keyed on the same mainWindow
            // test.
            if (mainWindow != null)
            {
                BrowserControlEx.SkipFocusOnNotFinishedNavigation(focus);
            }


            // Holds whatever the read callback stored by this point, or null.
            return reinfSectionModif;
        }

        /// <summary>
        /// Takes the same steps as GrssDialog except for the dialog opened; the ternaries give the
        /// same null handling as the ?. calls there.
        /// </summary>
        static private IReinforcedSection MemberGrcsDialog(IReinforcedSection reinfSection,
          IReinforcedSection taperedReinfSection,
          IReinforcedSection taperedReinfSectionEnd,
          IStructuralModel sm,
          object concreteCalcManager,
          ICalculationSetup concSetup,
          INonConformityInSection nonconformity,
          object setupPresenter,
          bool standaloneRCS,
          int stateControler,
          MemberType memberType,
          double defaultBentUpDist,
          double lcsRotation,
          double? positionSectionInZone,
          double? positionEndSectionInZone,
          object mainWindow = null)
        {
            IReinforcedSection reinfSectionModif = null;
            IReinforcedSection reinfSectionCopy = reinfSection.Clone(concSetup);
            IReinforcedSection taperedReinfSectionCopy = taperedReinfSection == null ? null : taperedReinfSection.Clone(concSetup);
            IReinforcedSection taperedReinfSectionEndCopy = taperedReinfSectionEnd == null ? null : taperedReinfSectionEnd.Clone(concSetup);

            var focus = BrowserControlEx.GetSkipFocusOnNotFinishedNavigation();
            if (mainWindow != null)
            {
                BrowserControlEx.SkipFocusOnNotFinishedNavigation(mainWindow as ContentControl);
            }

            ReinforcedSectionDataHelper.OpenGrssMemberDataEditDialog(
                    (dal, endAction) => GrcsEngine.EditProbAsync(dal, reinfSectionCopy, taperedReinfSectionCopy, taperedReinfSectionEndCopy, sm, concreteCalcManager, concSetup, nonconformity, setupPresenter, standaloneRCS, stateControler, memberType, defaultBentUpDist, lcsRotation, positionSectionInZone, positionEndSectionInZone, endAction),
                (dal, calback) =>
                {
                    GrcsDataManagerProviderDAL.ReadSections(dal, rs => { if (rs != null) reinfSectionModif = rs.Clone(concSetup); });
                    calback(true);
                },
                b => { });

            if (mainWindow != null)
            {
                BrowserControlEx.SkipFocusOnNotFinishedNavigation(focus);
            }

            return reinfSectionModif;
        }
    }
}
