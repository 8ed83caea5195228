/*
 * Builds and updates the nonlinear analysis model of a steel connection. GetCreatedStructMembers
 * records the connection model and takes the mesh settings from the analysis model's global
 * parameters; ApplyMeshSettings later reads those settings. UpdateLoad and UpdateLoadCapacity both
 * empty the model's load list before it is filled again. CreateShearIronNodes anchors each
 * base-plate cantilever beam that has no member: a midpoint node is tied to the beam and held by
 * stiff springs in the plate's local axes.
 */
using AnalysisModel;
using AnalysisModelCreatorConnection;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;
using System.Collections.Generic;
using System.Linq;

namespace AnalysisModelCreator
{
	/// <summary>
	/// Dispatch of the connection analysis model.
	/// </summary>
	public partial class ConnectionAnalysisDispatch : StructuralAnalysisDispatch
	{
		private void SetElementDofs(IFemElement2D femElement)
		{
			if (femElement.IsQuad)
			{
				int[] beamLimb = { femElement.BeamLimb1, femElement.BeamLimb2, femElement.BeamLimb3, femElement.BeamLimb4 };
				femElement.BeamLimb1 = beamLimb[0];
				femElement.BeamLimb2 = beamLimb[1];
				femElement.BeamLimb3 = beamLimb[2];
				femElement.BeamLimb4 = beamLimb[3];
			}
			else
			{
				// Triangular elements shift limbs 2–4 down one slot and leave BeamLimb4 as it was,
				// so (a,b,c,d) becomes (b,c,d,d).
				int[] beamLimb = { femElement.BeamLimb2, femElement.BeamLimb3, femElement.BeamLimb4 };
				femElement.BeamLimb1 = beamLimb[0];
				femElement.BeamLimb2 = beamLimb[1];
				femElement.BeamLimb3 = beamLimb[2];
			}
		}
		private ICodeBridge codeBridge;
		/// <summary>
		/// Stores in codeBridge the bridge for the model's design code. Any code type not listed,
		/// including one added later, falls to the British standard bridge.
		/// </summary>
		private void SelectBridgeForModel(IAnalysisModel analysisModel)
		{
			switch (analysisModel.GlobalParameters.CodeType)
			{
				case CodeType.CSA_S16_19:
					codeBridge = new AnalysisModelCreatorConnection.CSA_S16_2019_CodeBridge(analysisModel.GlobalParameters);
					return;
				case CodeType.AS4100_98:
					codeBridge = new AnalysisModelCreatorConnection.AS4100_98_CodeBridge(analysisModel.GlobalParameters);
					return;
				case CodeType.Aisc360_16:
					codeBridge = new AnalysisModelCreatorConnection.Aisc360_16CodeBridge(analysisModel.GlobalParameters);
					return;
				case CodeType.Aisc360_10:
					codeBridge = new AnalysisModelCreatorConnection.Aisc360_10CodeBridge(analysisModel.GlobalParameters);
					return;
				case CodeType.IS_800_2007:
					codeBridge = new AnalysisModelCreatorConnection.IS_800_2007_CodeBridge(analysisModel.GlobalParameters);
					return;
				case CodeType.SP_16_13330_2017:
					codeBridge = new AnalysisModelCreatorConnection.SP_16_13330_2017_CodeBridge(analysisModel.GlobalParameters);
					return;
				case CodeType.SNiP_II_23_81:
					codeBridge = new AnalysisModelCreatorConnection.SNiP_II_23_81_CodeBridge(analysisModel.GlobalParameters);
					return;
				default:
					codeBridge = new AnalysisModelCreatorConnection.BritishStandard_NA_EN_5993_CodeBridge(analysisModel.GlobalParameters);
					return;
			}
		}

		private void ApplyMeshSettings(IAnalysisModel model, int incrementCount)
		{
			// Reuses the first nonlinear parameter set, or creates and registers one, so the model
			// always ends with at least one set.
			var nlparm = model.NlparmList.FirstOrDefault();
			if (nlparm == null)
			{
				nlparm = new Nlparm6();
				model.NlparmList.Add(nlparm);
			}

			nlparm.NumberOfIncrements = incrementCount;
			// meshSetup must already be set, for example by GetCreatedStructMembers, before this
			// runs.
			nlparm.ForceTolerance = this.meshSetup.ForceTolerance;
			nlparm.MaximumSubIterationCount = this.meshSetup.MaximumIterationCount;
			nlparm.MaxLoadStep = this.meshSetup.MaxLoadStep;
			if (model.Contacts.Count > 0)
			{
				// Models with contacts get at least 15 sub-iterations: a setup value of 10 becomes
				// 15, while 20 stays 20.
				if (this.meshSetup.MaximumIterationCount < 15)
				{
					nlparm.MaximumSubIterationCount = 15;
				}
			}

			nlparm.StiffnessUpdateMethod = 0;
			nlparm.LoadFactor = 1d;
		}
		public void UpdateLoad(IConnectionCalcCase connectionCaseModel, IAnalysisModel analysisModel,double factor)
		{
			// Old loads are removed first so that recalculated forces replace them instead of
			// adding to them.
			analysisModel.Loads.Clear();
			CalculateConnectionForces(analysisModel, connectionCaseModel, factor);
		}
		public void UpdateLoadCapacity(IConnectionCalcCase connectionCaseModel, IAnalysisModel analysisModel)
		{
			analysisModel.Loads.Clear();
			ApplyNLParamsCapacity(analysisModel, connectionCaseModel);
		}

		private IConnectionModel connectionModel;
		public IList<IMember2D> GetCreatedStructMembers(IConnectionModel connectionModel, IAnalysisModel analysisModel)
		{
			// Only the first connection model passed in is kept; later calls leave the field
			// unchanged.
			if (this.connectionModel == null)
				this.connectionModel = connectionModel;

			this.meshSetup = analysisModel.GlobalParameters;

			var nodes = GetConnectionNodes(connectionModel.ConnectedBeams, connectionModel.Welds, null);
			var elements = GetConnectionFemElements(connectionModel.Stiffeners, connectionModel.Welds, null);
			GetMembersFromConnection(null, connectionModel, elements, null);
			// The members are the keys of the node and element dictionaries, taken in that order.
			var result = nodes.Keys.ToList();
			foreach (var item in elements.Keys)
				result.Add(item);
			// When fewer members are found than the model holds, the connection plates are
			// appended too.
			if (result.Count < analysisModel.Members2D.Count)//plates analysis only
			{
				foreach (var plate in connectionModel.Plates)
				{
					result.Add(plate as IMember2D);
				}
			}
			return result;
		}

		private void CreateShearIronNodes(IAnalysisModel analysisModel, IConnectionModel connectionModel)
		{
			foreach (KeyValuePair<int, IConnectedBeam> beamPair in connectionModel.ConnectedBeams)
			{
				// Only non-dummy beams flagged as base-plate cantilevers are handled, and only
				// those without a member and with a plate.
				if (!beamPair.Value.IsDummy && beamPair.Value.Type.HasFlag(BeamType.BasePlateCantilever))
				{
					double intersectLength = connectionModel.GetBeamHaunchDist(beamPair.Value);
					IPolyLine3D cutLine = new PolyLine3D(beamPair.Value.Line);
					double cutLineLength = CalcCutLineLength(beamPair.Value.Line);
					if (beamPair.Value.Member == null)
					{
						IPlate plate = connectionModel.GetPlate(beamPair.Value);
						if (plate != null)
						{
							IPoint3D segStart = plate.Orientation.TransformToLCS(cutLine.Segments.FirstOrDefault().P1);
							IPoint3D segEnd = plate.Orientation.TransformToLCS(cutLine.Segments.LastOrDefault().P2);

							// Compares the reciprocals of the two endpoints' local Z to choose
							// which end of the cut line is trimmed by the haunch distance.
							if (1 / segStart.Z < 1 / segEnd.Z)
							{
								double oldLength = cutLineLength - intersectLength;
								// The percentage works out to d/L: with L = 200 and d = 50 it is
								// 0.25, so the start moves a quarter of the way along.
								double percent = 1 - oldLength / cutLineLength;
								cutLine.Segments.FirstOrDefault().P1 = beamPair.Value.Line.GetPoint(percent);
							}
							else
							{
								// The end moves back to (L − d)/L of the line: with L = 200 and d
								// = 50 it moves to 0.75.
								double percent = (cutLineLength - intersectLength) / cutLineLength;
								cutLine.Segments.LastOrDefault().P2 = beamPair.Value.Line.GetPoint(percent);
							}
							IPoint3D midPoint = cutLine.GetPoint(0.5);
							Node node = GetNodeAtPoint(midPoint, analysisModel.Nodes);

							AddBeamRbe3Element(node, beamPair.Value, analysisModel);
							IMatrix44 trans = new Matrix44(plate.Orientation);
							IShearIron ironShear = FindShearIron(plate);
							// With a shear iron, the system takes the iron's rotation and is
							// re-originated at the node; otherwise it is the plate orientation.
							if (ironShear != null)
							{
								trans.SetRotation(ironShear.Rotation, trans.Origin);
								trans.SetOrigin(node);
							}
							node.CoordinateSystemId = AddCoord2R(trans, node, analysisModel);

							// Stiff springs of 1e10 are placed on DOFs 1, 2 and 6 of the node, in
							// its local coordinate system.
							int springX = CreateNodeSpring(analysisModel, node.Id, 1e+10, 1);
							int springY = CreateNodeSpring(analysisModel, node.Id, 1e+10, 2);
							int springRz = CreateNodeSpring(analysisModel, node.Id, 1e+10, 6);

							IList<int> plateConditions = new List<int>();
							plateConditions.Add(springX);
							plateConditions.Add(springY);
							plateConditions.Add(springRz);

							// The spring ids are filed under the plate's unique id.
							analysisModel.PlateNodeConList.Add(plate.GetUniqueId(), plateConditions);

						}
					}
				}
			}
		}

	}
}
