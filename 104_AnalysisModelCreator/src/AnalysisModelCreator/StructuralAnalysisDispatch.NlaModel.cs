/*
 * Builds a nonlinear analysis model from a structural model and computes relative positions along
 * 3D segments. GenerateAnalysisModelNLA runs a fixed sequence of steps on the analysis model. It
 * clears the model, fills imperfection and material data, then adds 1D members, supports, loads
 * and finite elements. It then applies corrections and adds one load case. AddMaterialsNla repeats
 * only the material and 1D member steps and keeps its imperfection map and physical type
 * dictionary in instance fields. CollectSegmentPositions seeds each segment found on 2D member
 * elements and line supports with the positions 0 and 1, and GetRelativePositions appends evenly
 * spaced positions for one range of a segment.
 */
using AnalysisModel;
using AnalysisModelMesher;
using CI.BasicTypes.Exceptions;
using CI.BasicTypes.Guids;
using CI.Common.Reflection;
using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry2D.ForLibrary;
using CI.Geometry2D.ForProject;
using CI.Geometry3D;
using CI.Geometry3D.ForLibrary;
using CI.Geometry3D.ForProject;
using CI.JobServices.WorkProgress;
using CI.Loading;
using CI.Loading.LoadParams;
using CI.Loading.LoadSpecifig;
using CI.Logger;
using CI.Math.Numeric;
using CI.Properties;
using GALVENO.Results;
using CI.ServiceTypes.ErrorHandling;
using CI.ServiceTypes.Interfaces;
using CI.ServiceTypes.Logging;
using CI.ServiceTypes.Progress;
using CI.ServicesCommon.Material;
using CI.ServicesCommon.Members;
using CI.ServicesCommon.Property;
using GALVENO.StructModel;
using GALVENO.StructModel.ConstraintSupport;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Results;
using GALVENO.StructModel.Structure;
using CI.StructModelServices.Concrete.Default;
using PrideZa.Diagnostics;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AnalysisModelCreator
{
	public partial class StructuralAnalysisDispatch
	{
		/// <summary>
		/// Gathers each distinct segment of 2D member element outlines, openings and internal
		/// lines, plus the geometry of each line support segment, and maps it to the start list [0,
		/// 1]. A segment met again keeps its first list. A container that is null is skipped, so a
		/// storage with neither container yields an empty dictionary.
		/// </summary>
		private IDictionary<ISegment3D, IList<double>> CollectSegmentPositions(IContainerStorage storage)
		{
			IDictionary<ISegment3D, IList<double>> positionsBySegment = new Dictionary<ISegment3D, IList<double>>();
			IContainer<IMember2D> member2DContainer = storage.GetContainer<IMember2D>();
			if (member2DContainer != null)
			{
				foreach (KeyValuePair<int, IMember2D> memberEntry in member2DContainer)
				{
					foreach (IElement2D element in memberEntry.Value.ElementList)
					{
						foreach (ISegment3D segment in element.Geometry.Outline.Segments)
						{
							if (!positionsBySegment.ContainsKey(segment))
							{
								IList<double> positions = GetInitialRelativePositions();
								positionsBySegment.Add(segment, positions);
							}
						}
						foreach (IPolyLine3D opening in element.Geometry.Openings)
						{
							foreach (ISegment3D segment in opening.Segments)
							{
								if (!positionsBySegment.ContainsKey(segment))
								{
									IList<double> positions = GetInitialRelativePositions();
									positionsBySegment.Add(segment, positions);
								}
							}
						}
						foreach (IPolyLine3D internalLine in element.Internals)
						{
							// Called with S0181 once per internal line; that line's segments are
							// then registered in the same way as outline segments.
							ServiceContext.ErrorHandler.HandleError("S0181");
							foreach (ISegment3D segment in internalLine.Segments)
							{
								if (!positionsBySegment.ContainsKey(segment))
								{
									IList<double> positions = GetInitialRelativePositions();
									positionsBySegment.Add(segment, positions);
								}
							}
						}
					}
				}
			}
			IContainer<ILineSupportSegment> lineSupportContainer = storage.GetContainer<ILineSupportSegment>();
			if (lineSupportContainer != null)
			{
				foreach (KeyValuePair<int, ILineSupportSegment> supportEntry in lineSupportContainer)
				{
					ISegment3D supportSegment = supportEntry.Value.Geometry3D;
					if (!positionsBySegment.ContainsKey(supportSegment))
					{
						IList<double> positions = GetInitialRelativePositions();
						positionsBySegment.Add(supportSegment, positions);
					}
				}
			}
			return positionsBySegment;
		}

		/// <summary>
		/// Returns a new list on each call, so segments never share one list and appending
		/// positions to one leaves the others unchanged.
		/// </summary>
		protected IList<double> GetInitialRelativePositions()
		{
			List<double> positions = new List<double>();
			positions.Add(0.0);
			positions.Add(1.0);
			return positions;
		}

		/// <summary>
		///     fills list of relative positions s.t. 0 &lt;= pos &lt;= 1
		/// </summary>
		public void GetRelativePositions(ISegment3D segment, double relBeg, double relEnd, double elementSize, IList<double> relPosSegment)
		{
			// Works in lengths: the range from relBeg to relEnd is cut into equal pieces and their
			// start points are appended to relPosSegment; 1.0 is appended only when relEnd is 1.
			// Example: length 3, range 0 to 1 and elementSize 0.7 give a span of 3, and 3 / 0.7 =
			// 4.28 gives 4 pieces, so the positions are 0, 0.25, 0.5, 0.75 and 1.
			double length = Length3D.Length(segment);
			double beginLength = length * relBeg;
			double spanLength = length * relEnd - beginLength;
			// The span is truncated to four decimal places before it is divided by elementSize,
			// and the quotient is floored, so pieces are never shorter than elementSize unless the
			// one-piece minimum applies.
			int divisions = (int)Math.Floor(Math.Floor(spanLength * 10000.0) / 10000.0 / elementSize);
			if (divisions < 1)
			{
				divisions = 1;
			}
			// Arcs override the count. Arcs longer than 0.05 get at least 6 pieces. Shorter arcs
			// get divisionsPerQuarter pieces for each started quarter turn, whatever the
			// length-based count was; for example, an angle of π with the default 3 gives 3 *
			// ceil(2) = 6.
			if (segment is IArcSegment3D)
			{
				if (length > 0.05)
				{
					if (divisions < 6)
					{
						divisions = 6;
					}
				}
				else
				{
					double quarterTurn = System.Math.PI / 2.0;
					double arcAngle = Arc3D.Angle(segment as IArcSegment3D);
					double divisionsPerQuarter = 3.0;
					if (meshSetup != null)
					{
						// Replaces the default of 3 with the mesh setup's MinMaxArcDiv value when
						// a mesh setup is present.
						divisionsPerQuarter = meshSetup.GetFeature<IBasicMeshSetup>().GetValue(MeshSetupValueType.MinMaxArcDiv);
					}
					divisions = (int)Math.Floor(divisionsPerQuarter * Math.Ceiling(arcAngle / quarterTurn));
				}
			}
			// relSpan equals relEnd minus relBeg, so the loop adds one start point per piece,
			// beginning at relBeg and stopping one step short of relEnd.
			double relSpan = spanLength / length;
			double relPosition = relBeg;
			double relStep = relSpan / (double)divisions;
			for (int k = 0; k < divisions; k++)
			{
				relPosSegment.Add(relPosition);
				relPosition += relStep;
			}
			// Converts an absolute distance of 0.0001 along the segment into a relative tolerance.
			double endTolerance = 0.0001 / length;
			// When the range reaches the segment end, a last point already within that tolerance
			// of 1 is removed and exactly 1.0 is appended, so the list ends at 1 without a
			// near-duplicate. For any other range, relEnd itself is not added.
			if (MMath.IsNumberEqualD(relEnd, 1.0, 1e-06))
			{
				if (relPosSegment.Any())
				{
					double lastPosition = relPosSegment.Last();
					if (MMath.IsNumberEqualD(lastPosition, 1.0, endTolerance))
					{
						relPosSegment.Remove(lastPosition);
					}
				}
				relPosition = 1.0;
				relPosSegment.Add(relPosition);
			}
		}

		/// <summary>
		///     Generates a new nonlinear analysis model from the given structural model and analysis model setup.
		/// </summary>
		public void GenerateAnalysisModelNLA(IAnalysisModel analysisModel, IStructuralModel structuralModel, IAnalysisModelSetup modelCreationParam, IThermalResults thermalResult = null, GALVENO.Services.Prestress.ILossesCalculationProvider lossesCalculatorProvider = null, CI.ApplicationSettings.Concrete.IConcreteSettings concreteSettings = null, bool withoutDescendingBranch = false)
		{
			logger.LogDebug(StringPool.ReadPooledString(332), null);
			// Created empty here; its only use in this method is the call to CreateFemElements,
			// and SectionKeyComparer decides key equality.
			IDictionary<ElementKey, PhysicalType1DComp> psComp = new Dictionary<ElementKey, PhysicalType1DComp>(new SectionKeyComparer());
			analysisModel.SolverAnalysisType = SolverAnalysisType.NonLinear;
			analysisModel.GuidHash = modelCreationParam.GuidHash.ToString();
			// Ids are reset and the model is cleared before anything is added, so regeneration
			// starts from an empty model.
			ResetIds();
			ImperfectionMap imperfections = new ImperfectionMap();
			AnalysisModelK2 analysisModelK = analysisModel as AnalysisModelK2;
			IContainerStorage containerStorage = structuralModel.Storage();
			analysisModel.Clear();
			ExtendModelCreationParamRebars(analysisModel.Model, modelCreationParam, containerStorage);
			GenerateBindedPoints(analysisModelK, containerStorage);
			// The imperfection map is handed to FillAnalysisResults first, together with all
			// cross-sections and reinforcement materials, and the same map is later passed to
			// AddMembers1DNla and CreateFemElements.
			FillAnalysisResults(imperfections, modelCreationParam, containerStorage.GetContainer<ICrossSection>().GetReadOnlyDictionary().Values.ToList(), containerStorage.GetContainer<IMatReinforcement>().GetReadOnlyDictionary().Values.ToList());
			AddMembers1DNla(analysisModelK, imperfections, modelCreationParam, thermalResult, structuralModel.Storage().GetContainer<IMember1D>().GetReadOnlyDictionary().Values.ToList(), structuralModel, concreteSettings, withoutDescendingBranch);
			// Calculation part positions are computed from the structural model before supports
			// are added, and only CollectLoadPointSegments uses them.
			IDictionary<ISegment3D, IList<BindedPointPosition>> calculationPartPositions = GetCalculationPartPositions(structuralModel);
			AddSupports(analysisModel, analysisModel.Model.NodalSupports, analysisModel.Members, containerStorage, analysisModel.CalculationSegments);
			CollectLoadPointSegments(analysisModel, containerStorage, calculationPartPositions);
			AddPSLoading(analysisModelK, containerStorage);
			CreateFemElements(analysisModelK, structuralModel, psComp, imperfections);
			GenerateGlueLines(analysisModelK, containerStorage);
			AddStressStrainDiagrams(analysisModelK, containerStorage);
			MakeDependencyBasedCorrections(analysisModel, containerStorage);
			FinalizeModelCorrections(analysisModel, containerStorage);
			AdaptNonLinearModelToGeneratedAnalysisModel(analysisModelK, containerStorage);
			// The load case id is the Id of the first entry of the load case dictionary, or 1 when
			// there are no load cases.
			IReadOnlyDictionary<int, ILoadCase> readOnlyDictionary = containerStorage.GetContainer<ILoadCase>().GetReadOnlyDictionary();
			int num = 1;
			if (readOnlyDictionary.Any())
			{
				KeyValuePair<int, ILoadCase> val2 = readOnlyDictionary.First();
				num = val2.Value.Id;
			}
			AddLoadCase(analysisModel, modelCreationParam, num);
			analysisModel.AdaptMaterialToCrossSectionDir();
		}

		/// <summary>
		///     For faster runtime. It does what is required for a new IS
		///     FillAnalysisResults and AddMembers1DNla methods does.
		/// </summary>
		public void AddMaterialsNla(IAnalysisModel analysisModel, IAnalysisModelSetup modelCreationParam, IList<ICrossSection> crossSections, IList<IMatReinforcement> reinforcement, IList<IMember1D> members, CI.ApplicationSettings.Concrete.IConcreteSettings concreteSettings, bool withoutDescendingBranch)
		{
			// Unlike GenerateAnalysisModelNLA, which uses locals, this replaces the instance
			// fields with new empty objects. It then runs only the FillAnalysisResults and
			// AddMembers1DNla steps, passing null for the thermal results and the structural
			// model.
			physicalTypesByKey = new Dictionary<ElementKey, PhysicalType1DComp>(new SectionKeyComparer());
			imperfectionMap = new ImperfectionMap();
			FillAnalysisResults(imperfectionMap, modelCreationParam, crossSections, reinforcement);
			AddMembers1DNla(analysisModel as AnalysisModelK2, imperfectionMap, modelCreationParam, null, members, null, concreteSettings, withoutDescendingBranch);
		}
	}
}
