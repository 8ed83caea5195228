/*
 * Routes a request to draw one kind of reinforced-section result into a 2D scene to the matching
 * Presenter2D drawing call. DispatchPresentation switches on the requested presenter. It first
 * asks a private predicate whether the result object has the right runtime type and non-zero data,
 * and returns false when nothing is drawn. Capacity-diagram requests split on the presentation
 * type: resistance results are drawn directly with diagram settings loaded from the calculation
 * setup, while other types go through a helper that builds a separate scene and embeds it. Some
 * branches temporarily change flags on the shared SetupPresenter and restore them before
 * returning, so the caller's setup keeps its values. Subclasses supply the public entry point
 * through the abstract PresentResultInScene.
 */
using System.Windows;
using App.Metadata;
using CI.Common;
using GALVENO.Concrete.SingleCheckProject.Protocol;
using CI.Math;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Concrete.IntDiagram;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.Setup;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Services.Protocol.Concrete;
using GALVENO.Results.Checks;
using CI.SceneDrw2D;
using GALVENO.StructModel.Structure;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    /// <summary>
    /// Holds no fields; apart from the dispatch method and the M-N-kappa pass-through, every helper
    /// is static and works only on its arguments.
    /// </summary>
    public abstract class PresentationDispatcher
    {
        /// <summary>
        /// Presents results in scene
        /// </summary>
        public abstract bool PresentResultInScene(ReinfSectScene2DPresenters requiredPresenter,
            IReinforcedSection reinfSection,
            IReinforcedSectModel reinfSectModel,
            IReinforcedSectModel iniReinfSectModel,
            double lcsRotation,
            IResOneCombiBase result,
            Scene2D scene,
            SetupPresenter setupPresent,
            IConcreteMemberData memberData,
            IProjectDataConcrete projectDataConcrete,
            ICalculationSetup concreteSetup,
            bool isStagedSection,
            bool rcsStandalone,
            int designMemberSpanIndex,
            TypePresentResult typePresentResult);

        /// <summary>
        /// Protected, so only derived dispatchers can be created; with no fields there is nothing
        /// to set up.
        /// </summary>
        protected PresentationDispatcher()
        {
        }

        /// <summary>
        /// Draws into the caller's scene in place and returns true when a drawing call was made for
        /// the requested presenter. It returns false when the result has the wrong type or zero
        /// data, or when the presenter is not handled. Many parameters serve only some cases:
        /// memberData, projectDataConcrete, isStagedSection, rcsStandalone and
        /// designMemberSpanIndex are read only by Reinforcement, and typePresentResult only by the
        /// capacity-diagram cases.
        /// </summary>
        internal bool DispatchPresentation(ReinfSectScene2DPresenters requiredPresenter,
            IReinforcedSection reinfSection,
            IReinforcedSectModel reinfSectModel,
            IReinforcedSectModel iniReinfSectModel,
            double lcsRotation,
            IResOneCombiBase result,
            Scene2D scene,
            SetupPresenter setupPresent,
            IConcreteMemberData memberData,
            IProjectDataConcrete projectDataConcrete,
            ICalculationSetup concreteSetup,
            bool isStagedSection,
            bool rcsStandalone,
            int designMemberSpanIndex,
            TypePresentResult typePresentResult)
        {
            // Declared outside the switch so every capacity-diagram case can share them; each case
            // assigns them before reading.
            IntDiagramSetting iSetting;
            Rect sceneExtents;
            switch (requiredPresenter)
            {
                // The three ResponseNM variants share one guard and one drawing call and differ
                // only in the graph type passed last: NORMAL, FULL or CHECKCALC.
                case ReinfSectScene2DPresenters.ResponseNM:
                    // Fails unless the result is an IResULSCheckResponseOneCombi with a non-null,
                    // non-zero plane deformation, so a combination without a strain plane draws
                    // nothing.
                    if (!IsUlsResponsePresentable(result))
                    {
                        return false;
                    }
                    Presenter2D.isiConc2dNmForceConc(reinfSection, reinfSectModel, iniReinfSectModel, result, scene, setupPresent, lcsRotation, TypeOfPresentaionGraphs.NORMAL);
                    break;

                case ReinfSectScene2DPresenters.ResponseNMFull:
                    if (!IsUlsResponsePresentable(result))
                    {
                        return false;
                    }
                    Presenter2D.isiConc2dNmForceConc(reinfSection, reinfSectModel, iniReinfSectModel, result, scene, setupPresent, lcsRotation, TypeOfPresentaionGraphs.FULL);
                    break;

                case ReinfSectScene2DPresenters.ResponseNMCheck:
                    if (!IsUlsResponsePresentable(result))
                    {
                        return false;
                    }
                    Presenter2D.isiConc2dNmForceConc(reinfSection, reinfSectModel, iniReinfSectModel, result, scene, setupPresent, lcsRotation, TypeOfPresentaionGraphs.CHECKCALC);
                    break;

                // Both cracking cases return the drawing call's own success flag instead of
                // falling through to the final true; the label text is fetched from the string
                // resolver by numeric id.
                case ReinfSectScene2DPresenters.CrackingALS:
                    return Presenter2D.isiConc2dCrackingALS(reinfSection, reinfSectModel, result, lcsRotation, scene, setupPresent, StringResolver.ReadString(531));

                case ReinfSectScene2DPresenters.CrackingSLS:
                    return Presenter2D.isiConc2dCrackingSLS(reinfSection, reinfSectModel, result, lcsRotation, scene, setupPresent, StringResolver.ReadString(542));

                // Both stress-check variants need an IResOneCombiExtended with a non-zero
                // deformation, and both pass null as the last drawing argument.
                case ReinfSectScene2DPresenters.StressCheck:
                    if (!IsStressCheckPresentable(result))
                    {
                        return false;
                    }
                    Presenter2D.isiConc2dSigmaCheck(reinfSection, reinfSectModel, iniReinfSectModel, result, scene, setupPresent, lcsRotation, TypeOfPresentaionGraphs.NORMAL, null);
                    break;

                case ReinfSectScene2DPresenters.StressCheckFull:
                    if (!IsStressCheckPresentable(result))
                    {
                        return false;
                    }
                    Presenter2D.isiConc2dSigmaCheck(reinfSection, reinfSectModel, iniReinfSectModel, result, scene, setupPresent, lcsRotation, TypeOfPresentaionGraphs.FULL, null);
                    break;

                // Guarded the same way as the stress check; NORMAL and FULL select the variant.
                case ReinfSectScene2DPresenters.StressStrain:
                    if (!IsStressStrainPresentable(result))
                    {
                        return false;
                    }
                    Presenter2D.isiConc2dStressStrainPlot(reinfSection, reinfSectModel, iniReinfSectModel, result, scene, setupPresent, lcsRotation, TypeOfPresentaionGraphs.NORMAL);
                    break;

                case ReinfSectScene2DPresenters.StressStrainFull:
                    if (!IsStressStrainPresentable(result))
                    {
                        return false;
                    }
                    Presenter2D.isiConc2dStressStrainPlot(reinfSection, reinfSectModel, iniReinfSectModel, result, scene, setupPresent, lcsRotation, TypeOfPresentaionGraphs.FULL);
                    break;

                // Runs without any check on result, so this case reports true even when result is
                // null.
                case ReinfSectScene2DPresenters.MaterialDiagrams:
                    Presenter2D.isiConc2dConcreteStressStrainDiagram(reinfSectModel, reinfSection, scene, setupPresent, lcsRotation, true, true, true, true, null, null, null, null);
                    break;

                // With Resist, the diagram is drawn from settings loaded from concreteSetup; any
                // other presentation type goes to the response helper and returns its result.
                // Unlike the other capacity cases, the 3D case needs only a non-null, non-ignored
                // result, not a ResultDiagramCapacityOneCombi.
                case ReinfSectScene2DPresenters.CapacityDiagram3D:
                    if (typePresentResult == TypePresentResult.Resist)
                    {
                        if (result == null || result.Result == CheckResult.ignored)
                        {
                            return false;
                        }
                        iSetting = DrawingWrapper.LoadDrawnWrapperSettings(concreteSetup);
                        // The five booleans after lcsRotation pick one diagram, with exactly one
                        // set: here the first, for 3D. The MyMz, NMy, NMz and N cases set the
                        // second, third, fourth and fifth, and every case passes true as the last
                        // argument.
                        Presenter2D.isiConc2dIntegDiagram(reinfSection, reinfSectModel, result, iSetting, scene, setupPresent, lcsRotation, true, false, false, false, false, true);
                        // An empty scene extent after drawing counts as nothing drawn and is
                        // reported as false, even though the drawing call ran.
                        sceneExtents = scene.GetSceneExtents();
                        if (sceneExtents.IsEmpty)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // Passes true for the helper's rcsStandalone regardless of the
                        // rcsStandalone argument this method received; the other capacity cases do
                        // the same.
                        return PresentCapacityDiagramResponse(requiredPresenter, reinfSection, reinfSectModel, lcsRotation, result, scene, setupPresent, true);
                    }
                    break;

                // Resist drawing needs both moments of the design forces to be non-zero, checked
                // by IsCapacityDiagramMyMzPresentable.
                case ReinfSectScene2DPresenters.CapacityDiagramMyMz:
                    if (typePresentResult == TypePresentResult.Resist)
                    {
                        if (!IsCapacityDiagramMyMzPresentable(result))
                        {
                            return false;
                        }
                        iSetting = DrawingWrapper.LoadDrawnWrapperSettings(concreteSetup);
                        Presenter2D.isiConc2dIntegDiagram(reinfSection, reinfSectModel, result, iSetting, scene, setupPresent, lcsRotation, false, true, false, false, false, true);
                        sceneExtents = scene.GetSceneExtents();
                        if (sceneExtents.IsEmpty)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return PresentCapacityDiagramResponse(requiredPresenter, reinfSection, reinfSectModel, lcsRotation, result, scene, setupPresent, true);
                    }
                    break;

                // Resist drawing is refused only when My is zero while Mz is not; see
                // IsCapacityDiagramNMyPresentable.
                case ReinfSectScene2DPresenters.CapacityDiagramNMy:
                    if (typePresentResult == TypePresentResult.Resist)
                    {
                        if (!IsCapacityDiagramNMyPresentable(result))
                        {
                            return false;
                        }
                        iSetting = DrawingWrapper.LoadDrawnWrapperSettings(concreteSetup);
                        Presenter2D.isiConc2dIntegDiagram(reinfSection, reinfSectModel, result, iSetting, scene, setupPresent, lcsRotation, false, false, true, false, false, true);
                        sceneExtents = scene.GetSceneExtents();
                        if (sceneExtents.IsEmpty)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return PresentCapacityDiagramResponse(requiredPresenter, reinfSection, reinfSectModel, lcsRotation, result, scene, setupPresent, true);
                    }
                    break;

                // Resist drawing is refused whenever Mz is zero; see
                // IsCapacityDiagramNMzPresentable.
                case ReinfSectScene2DPresenters.CapacityDiagramNMz:
                    if (typePresentResult == TypePresentResult.Resist)
                    {
                        if (!IsCapacityDiagramNMzPresentable(result))
                        {
                            return false;
                        }
                        iSetting = DrawingWrapper.LoadDrawnWrapperSettings(concreteSetup);
                        Presenter2D.isiConc2dIntegDiagram(reinfSection, reinfSectModel, result, iSetting, scene, setupPresent, lcsRotation, false, false, false, true, false, true);
                        sceneExtents = scene.GetSceneExtents();
                        if (sceneExtents.IsEmpty)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return PresentCapacityDiagramResponse(requiredPresenter, reinfSection, reinfSectModel, lcsRotation, result, scene, setupPresent, true);
                    }
                    break;

                // The N diagram has no response path: any typePresentResult other than Resist
                // returns false without drawing.
                case ReinfSectScene2DPresenters.CapacityDiagramN:
                    if (typePresentResult == TypePresentResult.Resist)
                    {
                        if (!IsCapacityDiagramNPresentable(result))
                        {
                            return false;
                        }
                        iSetting = DrawingWrapper.LoadDrawnWrapperSettings(concreteSetup);
                        Presenter2D.isiConc2dIntegDiagram(reinfSection, reinfSectModel, result, iSetting, scene, setupPresent, lcsRotation, false, false, false, false, true, true);
                        sceneExtents = scene.GetSceneExtents();
                        if (sceneExtents.IsEmpty)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                    break;

                case ReinfSectScene2DPresenters.Reinforcement:
                    {
                        // Because reinfSectModel is tested first, memberData is dereferenced only
                        // when a model exists. With no model, or with a cross-section member, the
                        // standalone branch below runs instead.
                        if (reinfSectModel != null && memberData.MemberType != MemberType.MT_CROSS_SECTION)
                        {
                            Presenter2D.isiConc2dNmcEmbReinfMat(reinfSectModel, reinfSection, memberData, projectDataConcrete, scene, setupPresent, lcsRotation, isStagedSection, rcsStandalone, designMemberSpanIndex);
                            break;
                        }
                        // The standalone branch takes a fresh default drawing setup, turned by
                        // lcsRotation, so its settings do not come from the caller's member or
                        // project data.
                        ReinfSectDrawingSetup drawingSettings = RcsSetup.DefaultSetup();
                        drawingSettings.SetStandAloneRcsPerspectiveSettings(lcsRotation);
                        Presenter2D.isiConc2dRcsEmbReinfMat(reinfSection, null, scene, setupPresent, string.Empty, null, drawingSettings, string.Empty, false);
                        break;
                    }

                case ReinfSectScene2DPresenters.CrackingALSEmbedded:
                    // Returns the drawing call's own success flag; concreteSetup is passed through
                    // here, and false is the last argument.
                    return Presenter2D.isiConc2dCrackingALSEmbedded(reinfSection, reinfSectModel, result, concreteSetup, scene, setupPresent, lcsRotation, false);

                case ReinfSectScene2DPresenters.CrackingSLSEmbedded:
                    {
                        // Amplified display is switched off only for this drawing and then
                        // restored, so setupPresent keeps the caller's value. The case reports
                        // true whatever the drawing produced.
                        bool currAmpl = setupPresent.DisplayAmplified;
                        setupPresent.DisplayAmplified = false;
                        Presenter2D.isiConc2dSlsCrackingEmbedded(reinfSection, reinfSectModel, result, scene, setupPresent, lcsRotation);
                        setupPresent.DisplayAmplified = currAmpl;
                        return true;
                    }

                default:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Draws a GFRP section's M-N-kappa diagram of the given kind into the scene.
        /// </summary>
        protected void PresentMNKappa(MNKappaType mnKappaType, GALVENO.Services.Concrete.ServicePoint.Results.GFRP.MNKappaDiagramOneCombiGFRP result, Scene2D scene)
        {
            Presenter2D.isiConc2dMNKappa(mnKappaType, result, scene);
        }

        /// <summary>
        /// Draws a non-resistance capacity diagram by building a separate scene and inserting it
        /// into the given one. It returns false when the result is null or not a
        /// ResULSDiagramCapacity, because no scene is then built.
        /// </summary>
        private static bool PresentCapacityDiagramResponse(ReinfSectScene2DPresenters requiredPresenter, IReinforcedSection reinfSection, IReinforcedSectModel reinfSectModel, double lcsRotation, IResOneCombiBase result, Scene2D scene, SetupPresenter setupPresent, bool rcsStandalone)
        {
            // The four visibility flags are saved so that exactly one can be set for the requested
            // diagram while the scene is built, and all four restored afterwards. For
            // CapacityDiagramNMy, only ShowDiagramNMy is true during the build. No caller passes
            // CapacityDiagramN, which would leave all four false.
            bool showDiagram3D = setupPresent.ShowDiagram3D;
            bool showDiagramMyMz = setupPresent.ShowDiagramMyMz;
            bool showDiagramNMy = setupPresent.ShowDiagramNMy;
            bool showDiagramNMz = setupPresent.ShowDiagramNMz;
            setupPresent.ShowDiagram3D = requiredPresenter == ReinfSectScene2DPresenters.CapacityDiagram3D;
            setupPresent.ShowDiagramNMy = requiredPresenter == ReinfSectScene2DPresenters.CapacityDiagramNMy;
            setupPresent.ShowDiagramNMz = requiredPresenter == ReinfSectScene2DPresenters.CapacityDiagramNMz;
            setupPresent.ShowDiagramMyMz = requiredPresenter == ReinfSectScene2DPresenters.CapacityDiagramMyMz;
            // A result that is not a ResULSDiagramCapacity (or null) builds no scene.
            ResULSDiagramCapacity capacity = result as ResULSDiagramCapacity;
            Scene2D diagramScene = capacity == null ? null : Presenter2D.CreateCapacityDiagramScene(reinfSection, reinfSectModel, capacity.Diagram, setupPresent, lcsRotation, rcsStandalone, false);
            if (diagramScene != null)
            {
                // The built scene is inserted with the given scale, rotation and point arguments
                // as they stand, and empty strings and null for the remaining ones.
                scene.InsertScene(diagramScene, 1d, 0d, default(Point), "", null, "");
            }
            // The flags are restored whether or not a scene was built, so later presenters see the
            // caller's original setup.
            setupPresent.ShowDiagram3D = showDiagram3D;
            setupPresent.ShowDiagramMyMz = showDiagramMyMz;
            setupPresent.ShowDiagramNMy = showDiagramNMy;
            setupPresent.ShowDiagramNMz = showDiagramNMz;
            return diagramScene != null;
        }

        /// <summary>
        /// Requires a ResultDiagramCapacityOneCombi whose check is not ignored and whose Fd.N is
        /// not zero by IsZero(0.001). Fd is read here without a null test. For example, N of
        /// exactly 0 gives false, and N of -250 gives true.
        /// </summary>
        private static bool IsCapacityDiagramNPresentable(IResultCheckBase result)
        {
            ResultDiagramCapacityOneCombi capacity = result as ResultDiagramCapacityOneCombi;
            if (capacity != null && result.Result != CheckResult.ignored)
            {
                if (!capacity.Fd.N.IsZero(0.001))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A null Fd passes. Otherwise the result is false when either moment is zero, so the
        /// biaxial-moment diagram needs both. For example, My = 12 and Mz = 0 gives false, while My
        /// = 12 and Mz = 5 gives true.
        /// </summary>
        private static bool IsCapacityDiagramMyMzPresentable(IResultCheckBase result)
        {
            ResultDiagramCapacityOneCombi capacity = result as ResultDiagramCapacityOneCombi;
            if (capacity != null && result.Result != CheckResult.ignored)
            {
                if (capacity.Fd != null)
                {
                    if (capacity.Fd.My.IsZero(0.001) || capacity.Fd.Mz.IsZero(0.001))
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Rejects only the case where My is zero and Mz is not, that is a moment about z alone. My
        /// = 0 and Mz = 0 still gives true, as does a null Fd. For example, My = 0 and Mz = 4 gives
        /// false.
        /// </summary>
        private static bool IsCapacityDiagramNMyPresentable(IResultCheckBase result)
        {
            ResultDiagramCapacityOneCombi capacity = result as ResultDiagramCapacityOneCombi;
            if (capacity != null && result.Result != CheckResult.ignored)
            {
                if (capacity.Fd != null)
                {
                    if (capacity.Fd.My.IsZero(0.001) && !capacity.Fd.Mz.IsZero(0.001))
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Rejects any Fd whose Mz is zero, whatever My is, so My = 8 with Mz = 0 gives false.
        /// Unlike the N-My check, My = 0 with Mz = 0 is also rejected here.
        /// </summary>
        private static bool IsCapacityDiagramNMzPresentable(IResultCheckBase result)
        {
            ResultDiagramCapacityOneCombi capacity = result as ResultDiagramCapacityOneCombi;
            if (capacity != null && result.Result != CheckResult.ignored)
            {
                if (capacity.Fd != null)
                {
                    if (capacity.Fd.Mz.IsZero(0.001))
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// The as cast yields null for a null result or any other result type, and both give false.
        /// </summary>
        private static bool IsUlsResponsePresentable(IResultCheckBase result)
        {
            IResULSCheckResponseOneCombi response = result as IResULSCheckResponseOneCombi;
            return response != null && IsDeformationAllowed(response.PlaneDeformation);
        }

        /// <summary>
        /// Needs an IResOneCombiExtended whose deformation passes IsDeformationAllowed; any other
        /// type gives false.
        /// </summary>
        private static bool IsStressCheckPresentable(IResultCheckBase result)
        {
            IResOneCombiExtended extended = result as IResOneCombiExtended;
            if (extended != null)
            {
                return IsDeformationAllowed(extended.Deformation);
            }
            return false;
        }

        /// <summary>
        /// Same test as the stress-check predicate, kept under its own name for the stress-strain
        /// cases.
        /// </summary>
        private static bool IsStressStrainPresentable(IResultCheckBase result)
        {
            IResOneCombiExtended extended = result as IResOneCombiExtended;
            if (extended != null)
            {
                return IsDeformationAllowed(extended.Deformation);
            }
            return false;
        }

        /// <summary>
        /// Internal, so other classes in the assembly can share it. A null deformation and one
        /// whose IsZero() is true are both rejected, so only a real strain state allows drawing.
        /// </summary>
        internal static bool IsDeformationAllowed(PlaneDeformation deformation)
        {
            if (deformation != null)
            {
                return !deformation.IsZero();
            }
            return false;
        }
    }
}
