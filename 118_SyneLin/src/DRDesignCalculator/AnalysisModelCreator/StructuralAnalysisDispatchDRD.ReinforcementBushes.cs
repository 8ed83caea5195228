/*
 * Builds one reinforcement bush element for one end of a concrete–reinforcement bond element, and
 * splits reinforcement-net regions by concrete cover. AddReinforcementBushElement picks a
 * reference member part and maps the target node onto it. It averages a concrete cover value over
 * the end-point offsets of the shape data and aligns the bush along an outline edge. It then gets
 * the bush id from GetRCS and registers the bush in the shared analysis model,
 * concreteReinforcementTuples and the bond calculator's name registry. GetReinforcementNetRegions
 * gathers the pieces that CRMGeometry.Divide returns for each cover region at the cover offset.
 */
namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows;

	using GALVENO;
	using CI.Geometry2D;
	using CI.Geometry3D;
	using SyneLin.DRDesign;
	using SyneLin.DRDesign.Data;
	using AnalysisModel;
	using Singletons;

	using PrideZa.Diagnostics;


	public partial class StructuralAnalysisDispatchDRD
	{
		/// <summary>
		/// directionIndex 1 selects the start side: the first shape segment, the first outline
		/// points, and the second material and bond nodes. Any other value selects the end side,
		/// using the last segment, the last outline points, and the first material and bond nodes.
		/// When no reference part is found, partsByInterval must not be empty, because
		/// Enumerable.First is then called on it.
		/// </summary>
		private void AddReinforcementBushElement
		(
			int directionIndex,
			AnalysisModel.Node targetNode,
			AnalysisModel.IConcreteReinforcementBondElement reinforcement,
			BondPlacementContext placementContext,
			SyneLin.DRDesign.DirectionOfConcreting direction,
			List<Tuple<ReinforcementShapeData3D, double>> diameterFactors,
			IDictionary<ISegment2D, IList<int>> membersByParts,
			Dictionary<ISegment2D, MemberPart2D> partsByInterval,
			IReinforcement2D reinforcementByIndex,
			IPolygon2D partOutline,
			DRCalcCase calcCase)
		{
			var thickness = new List<double>();
			// Offsets are collected only for the local-Y directions: the Y coordinate of each
			// shape's start point (side 1) or end point.
			if (direction == DirectionOfConcreting.BottomToTop_LocalY ||
				direction == DirectionOfConcreting.TopToBottom_LocalY)
			{
				if (diameterFactors.Count > 0)
				{
					foreach (var factor in diameterFactors)
					{
						var pt3d = default(IPoint3D);
						factor.Item1.Segments[directionIndex == 1 ? 0 : factor.Item1.Segments.Count - 1].GetPointOnSegment(directionIndex == 1 ? 0.0 : 1.0, ref pt3d);
						thickness.Add(pt3d.Y);
					}
				}
			}

			// At least one entry is kept, so the cover loop runs once with a zero offset and the
			// division by thickness.Count never divides by zero.
			if (thickness.Count == 0)
			{
				thickness.Add(0);
			}

			ISegment2D refenceSegment = null;
			// The reference segment is the first key whose index list holds 0 (start side) or
			// membersByParts.Count - 1 (other side). It stays null when no key matches.
			if (directionIndex == 1)
			{
				if (membersByParts.Any(x => x.Value.Contains(0)))
				{
					var partInterval = membersByParts.First(x => x.Value.Contains(0)).Key;
					refenceSegment = partInterval;
				}
			}
			else
			{
				if (membersByParts.Any(x => x.Value.Contains(membersByParts.Count - 1)))
				{
					var partInterval = membersByParts.First(x => x.Value.Contains(membersByParts.Count - 1)).Key;
					refenceSegment = partInterval;
				}
			}

			MemberPart2D referencePart = null;
			if (refenceSegment != null)
			{
				if (partsByInterval.ContainsKey(refenceSegment))
				{
					referencePart = partsByInterval[refenceSegment];
				}
			}

			var position = new System.Windows.Point(targetNode.X, targetNode.Y);

			double depth = 0.0;
			BondPlacementContext placement = placementContext;
			double partHeight;
			MemberPart2D memberPart;
			// Without a reference part, the first entry of partsByInterval is used for the
			// mapping.
			if (referencePart == null)
			{
				KeyValuePair<ISegment2D, MemberPart2D> keyValuePair = Enumerable.First(partsByInterval);
				memberPart = keyValuePair.Value;
			}
			else
			{
				memberPart = referencePart;
			}
			// MaptoPart returns the node's coordinate within the part and gives the part height
			// through partHeight.
			var interval = placement.MaptoPart(position, memberPart, out partHeight);

			double correction = 0.0;
			// Only for global-Y directions, correction is the angle in degrees from the global X
			// axis to the reference segment's direction at its start or end. Otherwise it stays 0.
			if (direction == DirectionOfConcreting.TopToBottom_GlobalY || direction == DirectionOfConcreting.BottomToTop_GlobalY)
			{
				var outlinePoint = directionIndex == 1 ? partOutline[0] : partOutline[partOutline.Count - 2];
				var partDirection = refenceSegment.GetDirection(ref outlinePoint, directionIndex == 1 ? 0.0 : 1.0);
				correction = MathUtilities.Rad2deg(new System.Windows.Vector(1.0, 0.0).AngleTo(partDirection));
			}

			// Top-to-bottom directions measure from the opposite face: a part height of 0.3 and a
			// mapped value of 0.1 give 0.2.
			if (direction == DirectionOfConcreting.TopToBottom_GlobalY || direction == DirectionOfConcreting.TopToBottom_LocalY)
			{
				interval = partHeight - interval;
			}

			var inputM = Enumerable.OfType<IMaterialDiagramConcrete>(calcCase.Diagrams).FirstOrDefault(x => x.Built);

			// Bottom-to-top directions add each offset and the others subtract it. For example, an
			// interval of 0.2 with offsets 0.01 and 0.03 gives 0.21 and 0.23, and their covers are
			// averaged below. Without a built concrete diagram each step adds 1, so depth ends at
			// exactly 1.
			foreach (var thicknessStep in thickness)
			{
				double correct = interval;
				if (direction == DirectionOfConcreting.BottomToTop_GlobalY || direction == DirectionOfConcreting.BottomToTop_LocalY)
				{
					correct += thicknessStep;
				}
				else
				{
					correct -= thicknessStep;
				}

				if (inputM != null)
				{
					depth += inputM.GetConcreteCover(partHeight, correct, correction);
				}
				else
				{
					depth += 1;
				}
			}

			depth = depth / thickness.Count;

			// create bush element
			var bush = new ConcreteReinforcementBushElement();
			bush.SetAMaterialName(directionIndex == 1 ? reinforcement.SecondMaterialName : reinforcement.FirstMaterialName);

			var bondNodes = directionIndex == 1 ? reinforcement.SecondBondNodes : reinforcement.FirstBondNodes;
			for (int i = 0; i < bondNodes.Count; i++)
			{
				bush.AddBondNode(bondNodes[i].Item1, bondNodes[i].Item2);
			}

			// The tuple is recorded before the id check below, so it is kept even when the bush is
			// not added to the model.
			concreteReinforcementTuples.Add(Tuple.Create(targetNode, (AnalysisModel.IConcreteReinforcementBushElement)bush, reinforcement));

			var normal = default(System.Windows.Vector);
			// The normal runs along the outline edge at the chosen end: from point 1 to point 0,
			// or from point Count-2 to Count-1. It becomes the second axis next to global Z.
			if (directionIndex == 1)
			{
				normal = partOutline[0] - partOutline[1];
			}
			else
			{
				normal = partOutline[partOutline.Count - 1] - partOutline[partOutline.Count - 2];
			}

			normal.Normalize();
			bush.ChangeAlignment(CreateCoordinateSystem(targetNode, new Vector3D(0, 0, 1), new Vector3D(normal.X, normal.Y, 0)));

			bush.ChangeId(0);
			double dimension1, dimension2;
			CalcReinforcementRadiusOrWidth(reinforcementByIndex, out dimension1, out dimension2);
			// isRCS stays 1 unless the reference part is a strengthened wall. In that case the
			// material is swapped for its entry in materialPairs when one exists.
			int isRCS = 1;

			DRMaterial material = reinforcementByIndex.Material;
			if (referencePart != null && referencePart is SyneLin.DRDesign.Wall2D && (referencePart as SyneLin.DRDesign.Wall2D).IsStrengthen)
			{
				if (!materialPairs.TryGetValue(reinforcementByIndex.Material, out material))
				{
					material = reinforcementByIndex.Material;
				}
				isRCS = 0;
			}

			// Only the first steel diagram for the chosen material is updated.
			var steelDiagram = Enumerable.OfType<IMaterialDiagramReinfSteel>(calcCase.Diagrams).FirstOrDefault(x => x.Material == material);
			if (steelDiagram != null)
			{
				steelDiagram.Update();
			}

			MemberPart2D rcsPart;
			if (referencePart == null)
			{
				rcsPart = Enumerable.First(partsByInterval).Value;
			}
			else
			{
				rcsPart = referencePart;
			}
			// GetRCS receives the averaged depth, the same part used for the mapping, and whether
			// this is the start side.
			bush.ChangeId(GetRCS(calcCase, rcsPart, depth, directionIndex == 1, reinforcementByIndex));

			// An id of -100 keeps the bush out of the model. Ids below 1 take the id of the first
			// bush already in the model, when there is one.
			if (bush.id != -100)
			{
				if (bush.id < 1)
				{
					IConcreteReinforcementBushElement firstBush = Enumerable.FirstOrDefault(analysisModel.ConcreteReinforcementBushElements);
					if (firstBush != null)
					{
						bush.ChangeId(firstBush.id);
					}
				}

				// The free name is marked as used right away, so the next call gets a different
				// name.
				bush.ChangeName(bondCalculator.GetFreeBushElementName());
				bondCalculator.UsedBushElementName(bush, bush.Name);

				analysisModel.ConcreteReinforcementBushElements.Add(bush);
				analysisModel.StorageForConcreteReinforcementBushElements.Add(bush.Name, isRCS);
			}
		}

		/// <summary>
		/// divides region based on the concrete cover constraint
		/// </summary>
		private IList<IRegion2D> GetReinforcementNetRegions(IReinforcementNetParam reinforcementNetParam)
		{
			// An empty list is returned when no cover regions exist.
			IList<IRegion2D> regions = new List<IRegion2D>();
			IDictionary<int, IList<IRegion2D>> diameterCoverRegions = GetDiameterCoverRegions(model2D, reinforcementNetParam);

			if (diameterCoverRegions == null || diameterCoverRegions.Count == 0)
			{
				return regions;
			}

			var member2D = ((Model2DBase)model2D.Model).GetAttribute<Member2DAttribute>();

			double offset;
			// The net's own ReinfCover is used unless the cover type is USER and the member
			// attribute exists; in that case the member's ConcCover is used.
			if (member2D == null || reinforcementNetParam.ReinfCoverType != ConcreteCoverType.USER)
			{
				offset = reinforcementNetParam.ReinfCover;
			}
			else
			{
				offset = member2D.ConcCover;
			}

			int temp = 0;
			GetDiameter(reinforcementNetParam.ReinfBarNetDiameter, 1.0, ref temp, null);


			foreach (KeyValuePair<int, IList<IRegion2D>> kvpRegions in diameterCoverRegions)
			{
				// Wall nets keep all regions of each entry, while other nets are filtered by
				// SelectNetRegions. Cancellation is checked once per entry.
				IList<IRegion2D> cover = reinforcementNetParam.IsWall ? kvpRegions.Value : SelectNetRegions(kvpRegions.Value);
				ResetIfCancelled();

				foreach (IRegion2D region in cover)
				{

					// Null or empty division results add nothing.
					var dividedRegion = SyneLin.Tools.CRM.CRMGeometry.Divide(region, null, offset, null, false, true);

					if (dividedRegion != null)
					{
						if (dividedRegion.Count > 0)
						{
							regions.AddRange(dividedRegion);
						}
					}
				}
			}

			return regions;
		}
	}
}
