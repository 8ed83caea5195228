using System.Collections.Generic;
using System.Linq;
using PrideZa.ConnectionBasicTypes;
using SyneLin.Connections.Structure;
using CI.ModelBridges;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Stresses;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.CrossSection;
using CI.Geometry3D;
using AnalysisModel;
using AnalysisModelCreator;
using StructuralModelTools.Reinforcement3DOperations;

namespace PrideZa.AnalysisModelCreatorStructure
{
	public partial class StructureAnalysisDispatcher 
	{
        protected IGeometricalModel structure;
        protected IAnalysisModel analysisModel;
        protected ILoadingModel loadModel;

        protected int coord2RId = 1;

        public StructureAnalysisDispatcher()
        {
        }

        

        /// <summary>
        /// Stores the three models in fields, then builds the analysis data, then adds each member
        /// of the structure; a structure with no members still gets materials and node collections.
        /// </summary>
        public void GenerateAnalysModelFrameNLA(IGeometricalModel structure, IAnalysisModel analysisModel, ILoadingModel loadModel, bool nla, IAnalysisModelSetupNLA setupNLA, CI.ApplicationSettings.Concrete.IConcreteSettings concreteSettings, bool withoutDescendingBranch)
        {
            this.structure = structure;
            this.analysisModel = analysisModel;
            this.loadModel = loadModel;

            IList<ICrossSection> crossSections = StructureCrossSections(structure);
            IList<IMatReinforcement> matReinforcement = StructureReinforcement(structure);
            IList<IMember1D> beamRefBars = StructureMembers(structure);

            var calculationDispatcher = new AnalysisModelCreator.ConnectionAnalysisDispatch();
            IAnalysisModelSetup setup = new AnalysisModelSetup();
            // Cross-sections, reinforcement materials and 1D members must be gathered from the
            // whole structure before this call, because the shared data is generated once for all
            // members.
            calculationDispatcher.GenerateAnalysModelData(analysisModel, setup, crossSections, matReinforcement, beamRefBars, concreteSettings, withoutDescendingBranch);

            var elements = calculationDispatcher.GetElementsDictionary(analysisModel);

            foreach (IMemberInSubstructureModel m in structure.MemberInSubstructureModels)
            {
                IList<IPointSupportNode> pointsupport = StructurePointSupports(m, structure.PointSupports);
                if (m.MemberModel.ConnectedMemberType == ConnectedMemberType.Member1D)
                {
                    List<IMember1D> beams = m.MemberModel.ToWrapper().Elements.OfType<IMember1D>().ToList();

                    List<ReinforcedSectionRegion> rsRegions = new List<ReinforcedSectionRegion>();
                    if (m.MemberModel != null)
                    {
                        // Regions are filled through the ref list, so rsRegions must be allocated
                        // before this call; 5.0 is passed through unchanged.
                        ReinforcementOperations.Create3DRSRegionsByMemberRebarGroup(m.MemberModel.ToWrapper(), m.MemberModel.RebarAssembly, ReinforcementSourceType.NotSpecified, ReinforcementType.FemRebar, 5.0, ref rsRegions);
                    }

                    IList<ReinfSetionBox> crossSectionBoxes = this.CreateReinfSections(rsRegions);
                    // Each 1D member is added on its own with its own section boxes and only the
                    // point supports that belong to it; the null argument is passed as is.
                    this.GenerateAnalysModelFrameNLA(analysisModel, calculationDispatcher, beams, null, crossSectionBoxes, setupNLA, pointsupport, nla);
                }
                else
                {
                    // Non-1D members are handled as bars and get the element dictionary built from
                    // the data generated above.
                    this.GenerateAnalysModelBar(calculationDispatcher, m.MemberModel, pointsupport, elements);
                }
            }

            // Materials and node collections are added only after every member has been processed,
            // so they cover the bars and supports from all members.
            calculationDispatcher.AddMaterialsToAnalysisModel(analysisModel);
            calculationDispatcher.CreateNodeCollections(analysisModel, setupNLA, 1);
		}


        /// <summary>
        /// Only stores the models for later use; no analysis data is generated here.
        /// </summary>
        public void GenerateAnalysModelData(IGeometricalModel structure, IAnalysisModel analysisModel, ILoadingModel loadModel)
        {
            this.structure = structure;
            this.analysisModel = analysisModel;
            this.loadModel = loadModel;

        }

        /// <summary>
        /// One box per region, in region order, each keeping the region's label, guid and
        /// reinforcing face; an empty region list gives an empty result.
        /// </summary>
        private IList<ReinfSetionBox> CreateReinfSections(List<ReinforcedSectionRegion> rsRegions)
        {
            IList<ReinfSetionBox> reinfSections = new List<ReinfSetionBox> { };

            
            foreach (var rsRegion in rsRegions)
            {
                var r = new ReinfSetionBox();
                r.ReinforcedSectionRegion = rsRegion.ToWrapper();
                r.Label = rsRegion.Label;
                r.Guid = rsRegion.Guid;
                r.SetDefaultReinfFace(rsRegion.ReinforcingFace);
                ReinfSetionBox rs = r;
                reinfSections.Add(rs);
            }


            return reinfSections;
        }

        private IList<IMember1D> StructureMembers(IGeometricalModel structure)
        {
            List<IMember1D> beamRefBars = new List<IMember1D>();

            foreach (IMemberInSubstructureModel m in structure.MemberInSubstructureModels)
            {
                if (m.MemberModel.ConnectedMemberType == ConnectedMemberType.Member1D)
                {
                    foreach (IMember1D member in m.MemberModel.ToWrapper().Elements.OfType<IMember1D>().ToList())
                    {
                         beamRefBars.Add(member);
                        
                    }
                }

            }

            return beamRefBars;
        }


        /// <summary>
        /// Collects each distinct rebar material of the 1D members once, in first-seen order;
        /// members without a rebar assembly add nothing.
        /// </summary>
        private IList<IMatReinforcement> StructureReinforcement(IGeometricalModel structure)
        {
            IList<IMatReinforcement> matReinforcement = new List<IMatReinforcement>();

            foreach (IMemberInSubstructureModel m in structure.MemberInSubstructureModels)
            {
                if (m.MemberModel.ConnectedMemberType == ConnectedMemberType.Member1D)
                {
                    if (m.MemberModel.RebarAssembly != null)
                    {
                        foreach (KeyValuePair<int, IRebarSingleGroup> group in m.MemberModel.RebarAssembly.RebarGroups)
                        {
                            foreach (IRebarSingle rebar in group.Value.Rebars)
                            {
                                if (!matReinforcement.Contains(rebar.Material))
                                {
                                    matReinforcement.Add(rebar.Material);
                                }
                            }
                        }
                    }
                }
            }

            return matReinforcement;
        }

        /// <summary>
        /// Start and end sections are both checked, so a section shared by adjacent elements or
        /// members appears only once, in first-seen order.
        /// </summary>
        private IList<ICrossSection> StructureCrossSections(IGeometricalModel structure)
        {
            List<ICrossSection> crossSections = new List<ICrossSection>();

            foreach (IMemberInSubstructureModel m in structure.MemberInSubstructureModels)
            {
                if (m.MemberModel.ConnectedMemberType == ConnectedMemberType.Member1D)
                {
                    foreach (IMember1D member in m.MemberModel.ToWrapper().Elements.OfType<IMember1D>().ToList())
                    {
                        foreach (IElement1D element in member.GetElements1D())
                        {
                            if (!crossSections.Contains(element.StartCrossSection))
                            {
                                crossSections.Add(element.StartCrossSection);
                            }

                            if (!crossSections.Contains(element.EndCrossSection))
                            {
                                crossSections.Add(element.EndCrossSection);
                            }
                        }
                    }
                }
            }

            return crossSections;
        }

        /// <summary>
        /// Sums the member lengths; an empty list gives 0.0, for example lengths 2.5 and 4.0 give
        /// 6.5.
        /// </summary>
        private double DesignMemberLength(List<IMember1D> members)
        {
            double designLength = 0.0;
            
            foreach (IMember1D member in members)
            {
                designLength += member.GetLength();
            }
            
            return designLength;
        }
        
	}
}
