/*
 * Prepares the parts of a reinforced-concrete section check for one design member. It reads
 * per-load-case finite-element results for the member's 1D members and creates a single-check
 * project. It also finds or builds a check member whose design group holds just that design
 * member, prepares its concrete member data, reuses matching reinforced sections, and builds a
 * single-check section for a reinforced region. The check member carries the IConcreteMemberData
 * as an attribute: GetMemberData and CreateStandardSectionData1D both look for it first and create
 * and attach it only when it is missing. Member1DResult holds the results read for one 1D member.
 */
using System.Collections.Generic;
using GALVENO.Services.Common;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.StructModel.Structure;
using System.Linq;
using CI.Common;
using CI.DataModel;
using AnalysisModel;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.Concrete;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Common.ServiceOne;
using GALVENO.StructModel.Loading;
using System;
using CI.Common.UnitConverters;
using static global::StructuralModelTools.Reinforcement3DOperations;
using SyneLin.MprlManager;
using ResultsReader;
using CI.Common.CheckMember;
using CI.Common.CheckMember.Validator;
using GALVENO.Concrete.SingleCheckProject.Protocol;
using PrideZa.Structure.Results;

namespace PrideZa.Structure.RCS {
    /// <summary>
    /// Class RCSLink.
    /// </summary>
    public static class RCSLink {
        #region ReadAllDesignMemberResults

        /// <summary>
        /// Reads the results of all members of the design member
        /// </summary>
        /// <param name="dmw">The DMW</param>
        /// <param name="lcs">The LCS</param>
        /// <param name="femResults">femResults</param>
        /// <returns>Dictionary of member results by load cases</returns>
        private static IList<System.Tuple<IStructureLoadCase, IList<Member1DResult>>> ReadAllDesignMemberResults(DesignMemberWrapper dmw,
                                                                       IList<IStructureLoadCase> lcs,
                                                                       FemResults femResults) {
            // The result keeps the order of lcs but can be shorter, since load cases without
            // results are skipped.
            var membersDicLoadCases = new List<System.Tuple<IStructureLoadCase, IList<Member1DResult>>>();
            if (femResults == null) {
                return membersDicLoadCases;
            }

            // Linear result directories win over imported ones. A source is used only if it has a
            // non-empty directory map and its analysis model is set; otherwise an empty list is
            // returned.
            IAnalysisModel analysisModel = null;
            IDictionary<int, string> dirsResults = null;

            if (femResults.LinNasDirectories != null && femResults.LinNasDirectories.Any() && femResults.AnalysisModelFrame != null) {
                dirsResults = femResults.LinNasDirectories;
                analysisModel = femResults.AnalysisModelFrame;
            } else if (femResults.ImpNasDirectories != null && femResults.ImpNasDirectories.Any() && femResults.AnalysisModelImported != null) {
                dirsResults = femResults.ImpNasDirectories;
                analysisModel = femResults.AnalysisModelImported;
            }

            if (dirsResults == null) {
                return membersDicLoadCases;
            }

            foreach (IStructureLoadCase loadcase in lcs) {
                if (dirsResults.TryGetValue(loadcase.Id, out string dir)) {
                    // The analysis model is pointed at this load case's directory before its
                    // status is read. The model is shared, so it keeps the last directory after
                    // the loop.
                    analysisModel.Directory = dir;

                    // A load case is skipped when the solver status cannot be read from its
                    // directory.
                    if (analysisModel.SolverStatus(out ISolverStatus status)) {
                        using (ResultHelper res = new ResultHelper(analysisModel)) {
                            List<Member1DResult> dict = new List<Member1DResult>();
                            // Members that are not IMember1D are ignored, so each load case yields
                            // one result per 1D member, in the design member's order.
                            foreach (IMember1D member1d in dmw.DesignMember.Members.OfType<IMember1D>()) {
                                dict.Add(res.ReadResult(member1d, dmw.Member1DLength(member1d)));
                            }

                            membersDicLoadCases.Add(System.Tuple.Create(loadcase, (IList<Member1DResult>)dict));
                        }
                    }
                }
            }

            return membersDicLoadCases;
        }

        #endregion

        #region CreateProject

        /// <summary>
        /// The create project
        /// </summary>
        /// <param name="serviceInputParam">The service input parameter</param>
        /// <returns>The project</returns>
        private static SingleCheckProject CreateProject(IServiceInputParam serviceInputParam) {
            // The modeler is set up with Control and ConcreteMaterial functionality before the
            // project is built from the model's container storage and design code.
            RcsModeler rcsModeler = new RcsModeler() {
                Functionality = new List<RcsFuncion>() {
                RcsFuncion.Control
                }
            };
            rcsModeler.Functionality.Add(RcsFuncion.ConcreteMaterial);

            var projectRCS = new SingleCheckProject(serviceInputParam.StructuralModel.ContainerStorage, rcsModeler, serviceInputParam.StructuralModel.DesignCode, false);
            projectRCS.Initialize(false, null, false, true);

            return projectRCS;
        }
        #endregion

        #region GetMemberData

        /// <summary>
        /// Get the member data
        /// </summary>
        /// <param name="checkMember">Cehck member</param>
        /// <param name="project">The project used to create or check the member data</param>
        /// <param name="dmw">Design member</param>
        /// <param name="systemLengthProvider">System length provider</param>
        /// <returns>member data </returns>
        private static IConcreteMemberData GetMemberData(ICheckMember checkMember, SingleCheckProject project, DesignMemberWrapper dmw, ISystemLengthProvider systemLengthProvider) {
            // Reuses data already attached to the check member; new data is attached so later
            // calls find it. The check member must be an ICompoundCheckMember1D, and also an
            // ElementWithAttributes when data is created.
            if (!checkMember.GetAttribute(out IConcreteMemberData md)) {
                md = project.ProjectOperations.CreateMemberData1D((checkMember as ICompoundCheckMember1D).MemberType, systemLengthProvider, dmw.Length, dmw.DesignMember);
                (checkMember as ElementWithAttributes).AddAttribute(md);
            } else {
                // Existing data is brought in line with the check member's current member type.
                project.ProjectOperations.CheckMemberType1D((checkMember as ICompoundCheckMember1D).MemberType, md);
            }

            // Keeps only the first time axis. The others are collected first and removed
            // afterwards, so the list is not changed while it is being walked. Example: [a, b, c]
            // becomes [a].
            if (md.TimeAxisList.Count > 0) {
                List<ITimeAxis> ttA = new List<ITimeAxis>();
                for (int i = 1; i < md.TimeAxisList.Count; i++) {
                    ttA.Add(md.TimeAxisList[i]);
                }

                foreach (var item in ttA) {
                    md.TimeAxisList.Remove(item);
                }
            }

            return md;
        }

        /// <summary>
        /// Returns the check member with a design group that holds only the given design member.
        /// Usage : certain users use a specific design group member but we need to work with one design member group per design. Therefore
        /// the design group holds only this design member
        /// </summary>
        /// <param name="serviceInputParam">Structural model</param>
        /// <param name="designMember">Design member</param>
        /// <returns>Result</returns>
        private static ICheckMember GetCheckMember(IServiceInputParam serviceInputParam, IDesignMember designMember) {

            // at first get the design group where is the design member included in
            IDesignGroup designGroup = null;
            if (serviceInputParam.StructuralModel.ContainerStorage.IsContainer<ICheckMember>()) {
                var checkMembers = serviceInputParam.StructuralModel.ContainerStorage.GetContainer<ICheckMember>().GetElements();
                // Every element of the check-member container must be an IDesignGroup. The break
                // leaves only the inner loop, and the scan runs backwards, so when several groups
                // hold the member the one with the lowest index wins.
                for (int i = checkMembers.Count - 1; i >= 0; i--) {
                    var itemDesignGroup = checkMembers.ElementAt(i).Value as IDesignGroup;
                    foreach (var memberInDesignGroup in itemDesignGroup.GroupMembers) {
                        // A match needs both the same id and a concrete DesignMember entry.
                        if (memberInDesignGroup is DesignMember && memberInDesignGroup.Id == designMember.Id) {
                            designGroup = itemDesignGroup;
                            break;
                        }
                    }
                }
            }

            // With no existing group, a new compound check member is built with a validator for a
            // single design member.
            if (designGroup == null) {
                designGroup = new CheckMemberFactory(serviceInputParam.StructuralModel.ContainerStorage).CreateCompoundCheckMember1D(new SameDesignMember1DValidator(true, true));
                designGroup.AddMember(designMember, serviceInputParam.StructuralModel.ContainerStorage);

            } else {
                // An existing group is emptied so it ends up holding only this design member.
                designGroup.RemoveAllMembers();
                designGroup.AddMember(designMember, serviceInputParam.StructuralModel.ContainerStorage);
            }

            // The member type comes from the first 1D member, so a design member with no IMember1D
            // makes First throw.
            designGroup.Name = designMember.Name;
            (designGroup as ICompoundCheckMember1D).MemberType = designMember.Members.OfType<IMember1D>().First().Member1DType;

            return designGroup as ICheckMember;
        }
        #endregion

        #region SetReinforcedSection

        /// <summary>
        /// The set reinforced section
        /// </summary>
        /// <param name="rs">The rs</param>
        /// <param name="listrf">The listrf</param>
        /// <param name="contRS">The cont rs</param>
        /// <param name="reinfId">The reinf id</param>
        /// <returns>The reinforced section</returns>
        private static IReinforcedSection SetReinforcedSection(IReinforcedSection rs, IList<IReinforcedSection> listrf, IContainer<IReinforcedSection> contRS, ref int reinfId) {
            // The same instance is returned unchanged if it is already known.
            if (listrf.Contains(rs)) {
                return rs;
            }

            // Otherwise the first known section with equal bar end distances, surface distances
            // and diameters is reused instead of the new one.
            foreach (IReinforcedSection _irf in listrf) {
                if (rs.Compare(_irf, BarType.BarDistanceFromEnd | BarType.BarDistanceFromSurfaceStart |
                BarType.BarDistanceFromSurfaceEnd | BarType.Diameter)) {
                    return _irf;
                }
            }

            // Only a new section is stored, under the current id; the post-increment then advances
            // the caller's counter. Example: reinfId 5 gives id 5 and leaves 6.
            contRS.AddWithId(rs, reinfId++);
            listrf.Add(rs);
            return rs;
        }
        #endregion

        #region CreateStandardSectionData1D

        /// <summary>
        /// The Create Standard SectionData 1 D
        /// </summary>
        /// <param name="serviceInputParam">The service input param</param>
        /// <param name="project">The project</param>
        /// <param name="checkMember">The check member</param>
        /// <param name="desMember">The des member</param>
        /// <param name="reinforcedRegion">The reinforced region</param>
        /// <param name="reinfSection">The reinf section</param>
        /// <param name="builderNonconformity">The builder nonconformity</param>
        /// <returns>The CI.Services.Concrete.ServicePoint.ISingleCheckSection</returns>
        private static ISingleCheckSection CreateStandardSectionData1D(IServiceInputParam serviceInputParam, SingleCheckProject project, ICheckMember checkMember,
        DesignMemberWrapper desMember, ReinforcedSectionRegion reinforcedRegion, IReinforcedSection reinfSection, NonConformityImportBuilder builderNonconformity) {
            // When the check member has no data yet, default data of type ColumnNormal is created
            // and attached.
            if (!checkMember.GetAttribute(out IConcreteMemberData concreteData)) {
                concreteData = project.ProjectOperations.CreateMemberData1D(Member1DType.ColumnNormal, null, 3, desMember.DesignMember);
                checkMember.AddAttribute(concreteData);
            }

            ISingleCheckSection singleCheckSection = project.SingleCheckFactory.CreateSingleCheckSection();
            singleCheckSection.CheckMember = checkMember;

            // Uses the first section document setting in the model, or creates one described as "P
            // 1" when there is none.
            ISectionDocumentSetting sectionDocument = serviceInputParam.StructuralModel.ContainerStorage.
                GetContainer<ISectionDocumentSetting>().FirstOrDefault();
            if (sectionDocument == null) {
                sectionDocument = project.SingleCheckFactory.CreateSectionDocumentSettings();
                sectionDocument.SectDocSettingDescription = "P 1";
            }

            GLConverter conv = new GLConverter();
            double startPos = reinforcedRegion.StartPosition;
            double endPos = reinforcedRegion.EndPosition;

            // Relative region bounds are scaled by the member length. Example: 0.25 and 0.75 on an
            // 8 m member give 2 and 6.
            if (reinforcedRegion.Relative) {
                startPos *= desMember.Length;
                endPos *= desMember.Length;
            }

            // Built from the check member name, the converted start and end positions, and a third
            // conversion of the start position with the "signOnly" parameter.
            singleCheckSection.Description = $"{checkMember.Name} {conv.Convert(startPos, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture)}-{conv.Convert(endPos, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture)}{conv.Convert(startPos, typeof(double), "signOnly", System.Threading.Thread.CurrentThread.CurrentUICulture)}";
            singleCheckSection.ReportSetting.SectionDocumentSettings = sectionDocument;
            singleCheckSection.ReinfSection = reinfSection;

            // The shape type is saved before automatic recognition and passed to CheckShapeTypes
            // as the earlier value.
            ShapeType shapeT = reinfSection.ShapeType;
            reinfSection.AutoRecognizeShapeType(concreteData.MemberType);
            reinfSection.CheckShapeTypes(project.ConcreteSetup, null, shapeT, true);

            singleCheckSection.ReinfSection.AddReinfSectionEvents();
            singleCheckSection.Modify();
            // A nameless section is named after the new description; a named one gets the position
            // range appended, so a shared section collects one range for each use.
            if (string.IsNullOrEmpty(reinfSection.Name)) {
                reinfSection.Name = singleCheckSection.Description;
            } else {
                reinfSection.Name += $", {conv.Convert(startPos, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture)}-{conv.Convert(endPos, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture)}{conv.Convert(startPos, typeof(double), "signOnly", System.Threading.Thread.CurrentThread.CurrentUICulture)}";
            }

            return singleCheckSection;
        }
    }

    #endregion


}

namespace PrideZa.Structure.RCS {
    #region Member1DResult

    /// <summary>
    /// Result data for all elements of member 1D
    /// </summary>
    internal class Member1DResult {
        /// <summary>
        /// Internal
        /// </summary>
        /// <param name="member">Member</param>
        internal Member1DResult(IMember1D member) {
            // The element result list starts empty, so a member without elements has no results.
            this.Member = member;
            // One entry per element, each with a list of positions along the element and the
            // internal forces at those positions.
            this.ElementResults = new List<System.Tuple<IElement1D, IList<System.Tuple<double, InternalForce>>>>();
        }

        /// <summary>
        /// Gets member
        /// </summary>
        internal IMember1D Member { get; private set; }

        /// <summary>
        /// Gets elementResults key=member, value = dict (key = member qlonf x and internal forces at this positions
        /// </summary>
        internal IList<System.Tuple<IElement1D, IList<System.Tuple<double, InternalForce>>>> ElementResults { get; private set; }
    }
    #endregion
}
