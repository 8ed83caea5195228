/*
 * Builds the level-1 design-beams chapter of the HTML protocol, with one level-2 chapter per
 * selected design member holding its description, a tendon-geometry picture and level-3 chapters
 * for the tendon check summary, stressing bed, construction stages and check positions. Generate
 * hands the three report-level builders to ProtocolBuilder.GenerateBlockByType, and the brief
 * builder yields nothing. The standard builder gates members only by their Print flag. The
 * detailed builder also reads each member's DocumentSettings flags, and it first asks
 * BeamsChapterEmpty, which loops over BeamChapterEmpty, so no heading is emitted when no member
 * would add content.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Services;
using GALVENO.Services.Prestress;
using GALVENO.Services.Setup.Concrete;
using GALVENO.StructModel.Libraries.Prestress;
using GALVENO.StructModel.Prestress;
using GALVENO.UI.Common;
using GALVENO.UI.Services.Prestress.Properties;
using GALVENO.UI.StructModel.Libraries.Prestress.Ec2;
using GALVENO.UI.StructModel.Libraries.Prestress.SIA;
using static GALVENO.UI.Common.ProtocolBuilder;

namespace GALVENO.UI.Services.Prestress
{
    /// <summary>
    /// Protocol item for prestressed design beams; the inherited Present flag switches the chapter
    /// on, and ActualDesignMember in the input forces output even when Present is off.
    /// </summary>
    internal class ProtocolDesignBeams : ProtocolItem
    {
        public ProtocolDesignBeams() : base() { }

        public override HtmlProtocolChapter Generate(IInputParam inputParameters)
        {
            return ProtocolBuilder.GenerateBlockByType(inputParameters, this.GenerateBrief, this.GenerateStandard, this.GenerateDetailed);
        }

        /// <summary>
        /// Returns null, so the brief level gets no design-beams chapter from this item.
        /// </summary>
        private HtmlProtocolChapter GenerateBrief(IInputParam inputParameters)
        {
            return null;
        }

        private HtmlProtocolChapter GenerateStandard(IInputParam inputParameters)
        {
            // Any other IInputParam type, or Present and ActualDesignMember both false, falls
            // through to the null return at the end.
            if (inputParameters is ProtocolBuilderTD.InputParam param)
            {
                if (this.Present || param.ActualDesignMember)
                {
                    // Chapter IDs follow a fixed scheme: the root is ExDesignBeams and every
                    // member chapter starts with ExDesignBeam_ plus the member Id, so for Id 7 the
                    // tendon summary becomes ExDesignBeam_7Prestress and the positions chapter
                    // ExDesignBeam_7Positions.
                    HtmlProtocolChapter chapter = new HtmlProtocolChapter() { ChapterId = "ExDesignBeams" };
                    chapter.ChapterLevel = 1;
                    chapter.BreakPageBefore = true;

                    chapter.AddChapterDestription(Resources.DesignBeams, 1);

                    // Members are read by index, so SelectedDesignMembers must be an
                    // IList<DesignMemberViewModel>; null entries are skipped.
                    IList<DesignMemberViewModel> dms = param.SelectedDesignMembers as IList<DesignMemberViewModel>;
                    for (var i = 0; i < dms.Count; i++)
                    {
                        DesignMemberViewModel item = dms[i];
                        if (item != null)
                        {
                            // ActualDesignMember overrides the member's own Print flag, so a
                            // member reported as the actual one is printed even with Print off.
                            if (item.PrestressedAttribute.ReportSetting.Print || param.ActualDesignMember)
                            {
                                HtmlProtocolChapter beamChapter = new HtmlProtocolChapter { ChapterId = "ExDesignBeam_" + item.DesignMember.Id };
                                beamChapter.ChapterLevel = 2;
                                // The break depends on the list index, not on how many beams were
                                // emitted: the first entry follows the heading, which already
                                // breaks the page, and if entry 0 is skipped, entry 1 still gets a
                                // break.
                                if (i > 0) beamChapter.BreakPageBefore = true;
                                beamChapter.AddChapterDestription(item.Name, 1);

                                // The description chapter is added for every printed member,
                                // including one not valid for calculation; the picture and the
                                // checks below require IsValidForCalculation.
                                beamChapter.AddProtocolChapter(new ChapterProtocolDesignBeam(param.DisableRcsCheck, item));

                                if (item.IsValidForCalculation)
                                {
                                    // Draws the member's tendon geometry into a fresh 2D scene
                                    // using the project's presentation, tendon result, stage
                                    // result and load-balancing settings, then AddScene2DChapter
                                    // embeds it in the beam chapter; this level uses fixed picture
                                    // sizes, while GenerateDetailed reads them from
                                    // GeometryDesignBeamSet.
                                    var scene = new CI.SceneDrw2D.Scene2D();

                                    TDPresentationDispatcher.PresentInScene(scene, TendonDesignerScene2DPresenters.TendonGeometry,
                                                item.DesignMember, null, null,
                                                param.Project as TdPrestressProject, param.PresentationSettings, param.TendonResultSetting, param.TendonsStageResultProvider, param.LoadBalancingSett,
                                                350, 500, true, true, null);
                                    AddScene2DChapter(scene, beamChapter, param.OutputDirectory, 650, 450);

                                    // The tendon summary needs at least one tendon, and its
                                    // chapter class follows the project's design code.
                                    if (item.PrestressedAttribute.Tendons.Any())
                                    {
                                        HtmlProtocolChapter chapter1 = null;
                                        // Only E and SIA are handled; any other design code throws
                                        // NotImplementedException out of the whole generation, so
                                        // a new code needs a case here and in GenerateDetailed.
                                        switch (param.Project.StructuralModel.DesignCode)
                                        {
                                            // The false argument is the one GenerateDetailed
                                            // computes from the explanation settings, so at this
                                            // level it is always off.
                                            case CountryCode.E: chapter1 = new ChapterSummaryCheckTendonsEc2(param.TendonResults, param.TendonsViewModels, item.PrestressedAttribute.Tendons,
                                                param.TendonsStageResultProvider, false, param.Project.ConcreteSetup as IConcSetup); break;
                                            case CountryCode.SIA: chapter1 = new ChapterSummaryCheckTendonsSIA(param.TendonResults, param.TendonsViewModels, item.PrestressedAttribute.Tendons,
                                                param.TendonsStageResultProvider, false, param.Project.ConcreteSetup as IConcSetup); break;
                                            default: throw new NotImplementedException("Not implemented code type");
                                        };
                                        if (chapter1 != null)
                                        {
                                            chapter1.ChapterId = "ExDesignBeam_" + item.DesignMember.Id + "Prestress";
                                            chapter1.ChapterLevel = 3;
                                            beamChapter.AddProtocolChapter(chapter1);
                                        }
                                    }
                                    // Check positions are listed only while the RCS check is
                                    // enabled and the member has at least one position.
                                    if (item.CheckPositions.Any() && !param.DisableRcsCheck)
                                    {
                                        var chapter2 = new ChapterProtocolSlicePositions(item.CheckPositions);
                                        if (chapter2 != null)
                                        {
                                            chapter2.ChapterId = "ExDesignBeam_" + item.DesignMember.Id + "Positions";
                                            chapter2.ChapterLevel = 3;
                                        }
                                        beamChapter.AddProtocolChapter(chapter2);
                                    }
                                }
                                // Beam chapters are appended in the order of
                                // SelectedDesignMembers.
                                chapter.AddProtocolChapter(beamChapter);
                            }
                        }
                    }

                    // The heading is returned even if no member passed the filters, whereas
                    // GenerateDetailed checks BeamsChapterEmpty first.
                    return chapter;
                }
            }
            return null;
        }

        /// <summary>
        /// Each member's DocumentSettings decide which sections appear and supply picture sizes and
        /// names; sections come in the order description, stressing bed, geometry picture,
        /// construction stages, tendon summary, check positions.
        /// </summary>
        private HtmlProtocolChapter GenerateDetailed(IInputParam inputParameters)
        {
            if (inputParameters is ProtocolBuilderTD.InputParam param)
            {
                if (this.Present || param.ActualDesignMember)
                {
                    // Skips the whole chapter, heading included, when no selected member would
                    // contribute a section.
                    if (!this.BeamsChapterEmpty(inputParameters))
                    {
                        HtmlProtocolChapter chapter = new HtmlProtocolChapter() { ChapterId = "ExDesignBeams" };
                        chapter.ChapterLevel = 1;
                        chapter.BreakPageBefore = true;

                        chapter.AddChapterDestription(Resources.DesignBeams, 1);

                        // Results per design member and per check position, used below for the
                        // cross-section pictures.
                        DesignMembersResult results = param.DesignMembersResult;
                        IList<DesignMemberViewModel> dms = param.SelectedDesignMembers as IList<DesignMemberViewModel>;
                        for (var i = 0; i < dms.Count; i++)
                        {
                            DesignMemberViewModel item = dms[i];
                            if (item != null)
	                        {
		                        // BeamChapterEmpty repeats the Print or ActualDesignMember test
		                        // and checks the section flags for this member.
		                        if (item.PrestressedAttribute != null && !this.BeamChapterEmpty(inputParameters, item))
	                            {
                                    HtmlProtocolChapter beamChapter = new HtmlProtocolChapter { ChapterId = "ExDesignBeam_" + item.DesignMember.Id };
                                    beamChapter.ChapterLevel = 2;
                                    if (i > 0) beamChapter.BreakPageBefore = true;
                                    beamChapter.AddChapterDestription(item.Name, 1);
                                    var doc = item.PrestressedAttribute.ReportSetting.DocumentSettings;

                                    // GeometryDesignBeamEx gates the description, the stressing
                                    // bed and the geometry picture together.
                                    if (doc.GeometryDesignBeamEx)
                                    {
                                        beamChapter.AddProtocolChapter(new ChapterProtocolDesignBeam(param.DisableRcsCheck, item));

                                        // Members of type TransferPrest get no stressing bed
                                        // chapter.
                                        if (item.MemberType != PretensionedMemberType.TransferPrest)
                                        {
                                            // The stressing bed's runtime type picks the Ec2 or
                                            // SIA chapter; a bed of neither type, or a null bed,
                                            // adds nothing.
                                            if (item.PrestressedAttribute.StressingBed is IStressingBedEc2)
                                            {
                                                StressingBedEc2Chapter chapter1 = new StressingBedEc2Chapter() { DataContext = (IStressingBedEc2)item.PrestressedAttribute.StressingBed };
                                                if (chapter1 != null)
                                                {
                                                    beamChapter.AddProtocolChapter((HtmlProtocolChapter)chapter1);
                                                }
                                            }
                                            else if (item.PrestressedAttribute.StressingBed is IStressingBedSIA)
                                            {
                                                StressingBedSIAChapter chapter1 = new StressingBedSIAChapter() { DataContext = (IStressingBedSIA)item.PrestressedAttribute.StressingBed };
                                                if (chapter1 != null)
                                                {
                                                    beamChapter.AddProtocolChapter(chapter1);
                                                }
                                            }
                                        }

                                        if (item.IsValidForCalculation)
                                        {
                                            // AddPicture decides from GeometryDesignBeamSet
                                            // whether the tendon geometry picture is wanted; the
                                            // same set supplies its width, height and name.
                                            if (doc.AddPicture(TendonDesignerScene2DPresenters.TendonGeometry, doc.GeometryDesignBeamSet))
                                            {
                                                var scene = new CI.SceneDrw2D.Scene2D();

                                                TDPresentationDispatcher.PresentInScene(scene, TendonDesignerScene2DPresenters.TendonGeometry,
                                                               item.DesignMember, null, null,
                                                               param.Project as TdPrestressProject, param.PresentationSettings, param.TendonResultSetting, param.TendonsStageResultProvider, param.LoadBalancingSett,
                                                               350, 500, true, true, null);
                                                string name = doc.GetPictureName(TendonDesignerScene2DPresenters.TendonGeometry, doc.GeometryDesignBeamSet);
                                                AddScene2DChapter(scene, beamChapter, param.OutputDirectory, doc.GeometryDesignBeamSet.PictureWidth, doc.GeometryDesignBeamSet.PictureHeight, name);
                                            }
                                        }
                                    }

                                    // Stages, tendon summary and positions all require the member
                                    // to be valid for calculation, whatever the flags say.
                                    if (item.IsValidForCalculation)
                                    {
                                        // The stages chapter is bound to a
                                        // DesignMemberConstrStagesViewModel built from the member
                                        // and is omitted while the RCS check is disabled.
                                        if (doc.StagesEx && !param.DisableRcsCheck)
                                        {
                                            HtmlProtocolBeamConstructionStagesChapter stagesChapter = new HtmlProtocolBeamConstructionStagesChapter() { DataContext = new DesignMemberConstrStagesViewModel(item) };
                                            stagesChapter.ChapterId = "ExDesignBeam_" + item.DesignMember.Id + "ConstructionStages";
                                            stagesChapter.ChapterLevel = 3;
                                            beamChapter.AddProtocolChapter(stagesChapter);
                                        }

                                        // The explanation table is embedded only when explanations
                                        // are not printed separately and TendonsSummarySet asks
                                        // for one; SeparatedExplanations true gives false whatever
                                        // the set says.
                                        if (doc.TendonsSummaryEx && item.PrestressedAttribute.Tendons.Any())
                                        {
                                            HtmlProtocolChapter chapter1 = null;
                                            // Same design-code switch as in GenerateStandard;
                                            // unknown codes throw.
                                            switch (param.Project.StructuralModel.DesignCode)
                                            {
                                                case CountryCode.E: chapter1 = new ChapterSummaryCheckTendonsEc2(param.TendonResults, param.TendonsViewModels, item.PrestressedAttribute.Tendons,
                                                    param.TendonsStageResultProvider, !param.SeparatedExplanations && doc.AddExplanationTable(doc.TendonsSummarySet), param.Project.ConcreteSetup as IConcSetup); break;
                                                case CountryCode.SIA: chapter1 = new ChapterSummaryCheckTendonsSIA(param.TendonResults, param.TendonsViewModels, item.PrestressedAttribute.Tendons,
                                                    param.TendonsStageResultProvider, !param.SeparatedExplanations && doc.AddExplanationTable(doc.TendonsSummarySet), param.Project.ConcreteSetup as IConcSetup); break;
                                                default: throw new NotImplementedException("Not implemented code type");
                                            };
                                            if (chapter1 != null)
                                            {
                                                chapter1.ChapterId = "ExDesignBeam_" + item.DesignMember.Id + "Prestress";
                                                chapter1.ChapterLevel = 3;
                                                beamChapter.AddProtocolChapter(chapter1);
                                            }
                                        }

                                        if (doc.PositionsEx && item.CheckPositions.Any() && !param.DisableRcsCheck)
                                        {
                                            var chapter2 = new ChapterProtocolSlicePositions(item.CheckPositions);
                                            if (chapter2 != null)
                                            {
                                                chapter2.ChapterId = "ExDesignBeam_" + item.DesignMember.Id + "Positions";
                                                chapter2.ChapterLevel = 3;

                                                // With the Forces picture enabled for PositionsSet,
                                                // each check position that has a reinforced section
                                                // gets a section drawing inside the positions
                                                // chapter.
                                                if (doc.AddPicture(TendonDesignerScene2DPresenters.Forces, doc.PositionsSet))
                                                {
                                                    // The section rotation comes from the presentation
                                                    // attribute of the first element of the first
                                                    // member; the casts expect that member to be an
                                                    // IMember1D with at least one element, and a missing
                                                    // attribute gives rotation 0.
                                                    GALVENO.StructModel.Structure.IPresentationAttribute presentationAttr = (((item.DesignMember.Members[0] as GALVENO.StructModel.Structure.IMember1D).Elements1D[0] as CI.DataModel.IMemberAttributes).GetAttribute<GALVENO.StructModel.Structure.IPresentationAttribute>());
                                                    GALVENO.UI.Services.Concrete.ReinforcedSection.ReinfSectDrawingSetup setup = new GALVENO.UI.Services.Concrete.ReinforcedSection.ReinfSectDrawingSetup
                                                    {
                                                        LcsRotation = presentationAttr != null ? presentationAttr.CssRotation : 0
                                                    };
                                                    // One setup and one presenter are shared by all
                                                    // positions of this member.
                                                    GALVENO.UI.Services.Concrete.ReinforcedSection.SetupPresenter setupPresenter = new GALVENO.UI.Services.Concrete.ReinforcedSection.SetupPresenter();

                                                    // Results are looked up first by design member, then
                                                    // by each check position.
                                                    DesignMemberResult designMemberResult = results[item.DesignMember];
                                                    foreach (var position in item.CheckPositions)
                                                    {
                                                        DesignMemberCheckPositionResult res = designMemberResult[position.CheckPosition];
                                                        // Positions without a single check section or
                                                        // without its reinforced section are skipped and
                                                        // leave no placeholder.
                                                        if (res.SingleCheckSection != null && res.SingleCheckSection.ReinfSection != null)
                                                        {
                                                            // Each drawing is wrapped in its own div, opened
                                                            // before and closed after the scene chapter is
                                                            // added.
                                                            chapter2.AddText("<div>");
                                                            string text = position.Description;
                                                            var scene = new CI.SceneDrw2D.Scene2D();
                                                            // Draws the reinforced section into the scene with
                                                            // the shared rotation setup, passing the position
                                                            // value as text.
                                                            GALVENO.UI.Services.Concrete.ReinforcedSection.ReinfSectionPresenter.Present(res.SingleCheckSection.ReinfSection, null, scene, setupPresenter, string.Empty, null, setup, position.Position.ToString(), true);
                                                            // The picture is named after the position
                                                            // description, so two positions with the same
                                                            // description get the same name.
                                                            string name = text;
                                                            AddScene2DChapter(scene, chapter2, param.OutputDirectory, doc.PositionsSet.PictureWidth, doc.PositionsSet.PictureHeight, name);
                                                            chapter2.AddText("</div>");
                                                        }
                                                    }
                                                }

                                                // The positions chapter is added whether or not any
                                                // picture was drawn.
                                                beamChapter.AddProtocolChapter(chapter2);
                                            }
                                        }
                                    }

                                    chapter.AddProtocolChapter(beamChapter);
	                            }
		                    }
                        }

                        return chapter;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns false as soon as one non-null member has content according to BeamChapterEmpty;
        /// returns true for a foreign input type, when neither Present nor ActualDesignMember is
        /// set, or when every entry is null or empty.
        /// </summary>
        private bool BeamsChapterEmpty(IInputParam inputParameters)
        {
            if (inputParameters is ProtocolBuilderTD.InputParam param)
            {
                if (this.Present || param.ActualDesignMember)
                {
                    IList<DesignMemberViewModel> dms = param.SelectedDesignMembers as IList<DesignMemberViewModel>;
                    for (var i = 0; i < dms.Count; i++)
                    {
                        DesignMemberViewModel item = dms[i];
                        if (item != null && !this.BeamChapterEmpty(inputParameters, item))
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        private bool BeamChapterEmpty(IInputParam inputParameters, DesignMemberViewModel beam)
        {
            if (beam == null || beam.PrestressedAttribute == null)
            {
                return true;
            }

            // Both callers in this class reach this point only after checking that inputParameters
            // is a ProtocolBuilderTD.InputParam.
            ProtocolBuilderTD.InputParam param = inputParameters as ProtocolBuilderTD.InputParam;
            if (!beam.PrestressedAttribute.ReportSetting.Print && !param.ActualDesignMember)
            {
                return true;
            }

            var doc = beam.PrestressedAttribute.ReportSetting.DocumentSettings;
            // Counts the sections this member would get, using the flag conditions
            // GenerateDetailed applies to geometry, stages, tendon summary and positions; for
            // example GeometryDesignBeamEx false, StagesEx true with DisableRcsCheck true,
            // TendonsSummaryEx true with no tendons and PositionsEx false give 0 + 0 + 0 + 0, so
            // the member is empty.
            int count = (doc.GeometryDesignBeamEx ? 1 : 0)
                + (doc.StagesEx && !param.DisableRcsCheck ? 1 : 0)
                + (doc.TendonsSummaryEx && beam.PrestressedAttribute.Tendons.Any() ? 1 : 0)
                + (doc.PositionsEx && beam.CheckPositions.Any() && !param.DisableRcsCheck ? 1 : 0);

            return count == 0;
        }
    }
}
