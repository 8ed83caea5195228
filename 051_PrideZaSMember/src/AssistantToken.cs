/*
 * Shows section results of a steel SMEMBER model's nonlinear or load-step analysis as rectangle
 * section items in the scene. Each run first removes whatever it added last time, then stops early
 * if the model type, material, result set or load results do not fit. For the setup's load id, it
 * walks each design member, its 1D members and their elements. For each section result it finds
 * the point on the element and the member's local coordinate system there, then adds a section
 * item that carries the result value.
 */
using AnalysisModel;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using SyneLin.Connections.Model;
using SyneLin.Connections.Structure;
using SyneLin.ConnectionPresenter.Structure;
using SyneLin.Presentation.Scene3D;
using SyneLin.WsLibCssService;
using PrideZa.Structure;
using PrideZa.Structure.Presentation;
using PrideZa.Structure.Results;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
 
 
namespace PrideZa.SMember {
	internal class AssistantToken : ISceneBuilderTask<IPresentationData,
	SMemberSceneBuilderSetup> {
		public
		AssistantToken() { }

		public void
		ExecuteTask(IPresentationData source, SMemberSceneBuilderSetup setup,
		IDataModel target, List<IModelItem> cache) {

			// Clearing comes before the checks, so an early return leaves no stale section items
			// from an earlier run.
			if(cache.Any<IModelItem>()) {
				target.RemoveItems(cache);
				cache.Clear();
			}
			if(source.ModelType != StructureModelType.SMEMBER) {
				return;
			}
			if(source.Material != MaterialType.STEEL) {
				return;
			}
			Results smemberResult = source.Results;
			FrameNLAAnalysisResults frameNLAResultsForMember = smemberResult?.CheckResults?.NlaResults;
			SetupAnalysisType type = source.Setup.AnalysisType;

			// A load-step solver takes its results from LoadStepResults instead of the NLA
			// results.
			if(type.SolverType == SolverAnalysisType.LoadStep) {
				Results smemberResult1 = source.Results;
				frameNLAResultsForMember = smemberResult1?.CheckResults?.LoadStepResults;
			}
			if(frameNLAResultsForMember == null) {
				return;
			}
			ISteelStructureModel member = source.StructureModel as ISteelStructureModel;
			ConcreteResults loadResults;
			// If the selected load id has no results, nothing is drawn.
			if(frameNLAResultsForMember.Results.TryGetValue(source.Setup.LoadId, out loadResults)) {
				foreach(IDesignMemberInSubStructure subStructureMember in member.DesignModel.Substructure.DesignMembers) {
					foreach(IMember1D member1D in subStructureMember.DesignMember.Members) {
						foreach(IElement1D crossSection in member1D.Elements) {
							IList<Element1DResult> sectionResult;
							// Elements without stored results are skipped.
							if(loadResults.ElementResults.TryGetValue(crossSection.Id, out sectionResult)) {
								foreach(Element1DResult element1DResult in sectionResult) {
									foreach(CssResult cross in element1DResult.SectionResults) {
										IPoint3D point = new Point3D();
										// The parameter is (End − Start) × Position + Start,
										// divided by the segment length; for example Start 1.0,
										// End 3.0, Position 0.5 and length 4.0 give (2.0 × 0.5 +
										// 1.0) / 4.0 = 0.5.
										GeomOperation.GetPointOnSegment(crossSection.Segment, ((element1DResult.EndPosition - element1DResult.StartPosition) * cross.Position + element1DResult.StartPosition) / crossSection.Segment.Length, out point);
										double memberRotAngle = 0;
										// The rotation angle returned here orients the local
										// coordinate system built on the next line.
										bool checkLine = GeomOperation.IsPointOnPolyLine(member1D.Geometry, point, out memberRotAngle, 0.0001);
										IMatrix44 matrix44 = member1D.GetLocalCoordinateSystem(memberRotAngle);
										Rect bounds = crossSection.CrossSection.Bounds;
										// The rectangle is centred on the bounds' centre; for
										// example X −0.1 with width 0.2 gives a centre x of 0.
										MemberSectionVM frameResult1 = new MemberSectionVM(MemberSectionVM.CreateRectangle(bounds.Width, bounds.Height, bounds.X + bounds.Width * 0.5, bounds.Y + bounds.Height * 0.5, true), matrix44, cross.Value, true);
										target.AddItem(frameResult1);
										cache.Add(frameResult1);
									}
								}
							}
						}
					}
				}
			}
		}
	}
}
