/*
 * Shifts the shell nodes of butt and plug plastic welds along the local Z axis of the child
 * plate's coordinate system, records each shift by cross-section key, and can later subtract it
 * again. SetPlasticWeldsEccentricity computes and applies the shifts and fills WeldEccentricities.
 * JoinMappedTranslations copies those entries into a caller's map, which
 * ResSetPlasticWeldsEccentricity reads to undo the shifts, so Set must run before Join. Both Set
 * and ResSet do nothing unless the configuration enables plastic weld eccentricity.
 */
using AnalysisModel;
using CI.Geometry3D;
using CIM.Geometry;
using SyneLin.Connections.Common;
using SyneLin.Connections.Data;
// using SyneLin.Connections.Math: a namespace in no file; declared, it would hide System.Math from the SyneLin.Connections.* files that call Math.
using SyneLin.Connections.Model;
using SyneLin.Connections.Results;
using SyneLin.Connections.V2;
using PrideZa.ConnectionCalculator.ConnectionModifications;
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;

namespace AnalysisModelCreator
{	
	public partial class ConnectionAnalysisDispatch : StructuralAnalysisDispatch
	{
		public void ResSetPlasticWeldsEccentricity(IAnalysisModel analysisModel, IDictionary<int, Vector3D> mappedTranslations)
		{
			if (Configuration.UsePlasticWeldsEccentricity(analysisModel.GetModelCloneInfo()))
			{
				if (mappedTranslations != null)
				{
					// Each key is a css code as stored by SetPlasticWeldsEccentricity. Keys with
					// no 2D elements are skipped silently.
					foreach (KeyValuePair<int, Vector3D> pair in mappedTranslations)
					{
						IList<IFemElement2D> elements;
						if (analysisModel.ElementManager.TryFindElements2DOfCss(pair.Key, out elements))
						{
							Vector3D eWTranslation = pair.Value;

							IList<IPoint3D> points = Geometry2DHelper.GetNodesPositions(elements, analysisModel);
							for (int i = 0; i < points.Count; i++)
							{
								IPoint3D point = points[i];
								// Subtracting the same vector that SetPlasticWeldsEccentricity
								// added returns each point to its position before the shift.
								point.X = point.X - eWTranslation.X;
								point.Y = point.Y - eWTranslation.Y;
								point.Z = point.Z - eWTranslation.Z;
							}

						}
					}
				}
			}
		}

		public void JoinMappedTranslations(IDictionary<int, Vector3D> mappedTranslations)
		{
			foreach (KeyValuePair<int, Vector3D> translation in this.WeldEccentricities)
			{
				// With a standard dictionary, a css key already in mappedTranslations makes Add
				// throw.
				mappedTranslations.Add(translation);
			}
		}

		public void SetPlasticWeldsEccentricity(IConnectionModel connectionModel, IAnalysisModel analysisModel)
		{
			if (Configuration.UsePlasticWeldsEccentricity(analysisModel.GetModelCloneInfo()))
			{
				// A new dictionary on each call drops offsets from any earlier call.
				WeldEccentricities = new Dictionary<int, Vector3D>();
				foreach (KeyValuePair<int, IWeld> refWeld in connectionModel.Welds)
				{
					if (refWeld.Value != null)
					{
						var weld = refWeld.Value;
						// Only butt and plug welds are shifted. Fillet welds keep their nodes in
						// place.
						if (weld.Type.HasFlag(WeldTypeCode.Butt) || weld.Type.HasFlag(WeldTypeCode.Plug))
						{
							IPlate parent = weld.Parents[0] as IPlate;
							IPlate child = weld.Parents[1] as IPlate;

							if (!IsContactWeld(weld))
							{
								IMatrix44 childCs = child.GetCoordinateSystem();
								IMatrix44 parentCs = parent.GetCoordinateSystem();

								// Plates whose normals match within 0.0001 get no offset.
								if (!Geometry3DUtils.IsAlmostEqual(childCs.Normal(), parentCs.Normal(), 0.0001))
								{
									bool eccentricitySigned = weld.Type.HasFlag(WeldTypeCode.Plug);
									double configDecreaseFactor = Configuration.PlastWeldStrengthDecreaseCoefficient(analysisModel.GetModelCloneInfo());
									// Plug welds use the signed key, so the css key found here is
									// the one ResSetPlasticWeldsEccentricity later looks up.
									int css = GuidCodeMapping.CustomIdToHash(weld, eccentricitySigned);
									IList<IFemElement2D> elements;
									if (analysisModel.ElementManager.TryFindElements2DOfCss(css, out elements))
									{
										IList<IPoint3D> points = Geometry2DHelper.GetNodesPositions(elements, analysisModel);
										Vector3D eWTranslation = ComputeCentroidOffset(child.GetCoordinateSystem(), points, configDecreaseFactor);

										// The offset is recorded and applied even when
										// ComputeCentroidOffset returns a zero vector.
										WeldEccentricities.Add(css, eWTranslation);
										for (int i = 0; i < points.Count; i++)
										{
											IPoint3D point = points[i];
											point.X = point.X + eWTranslation.X;
											point.Y = point.Y + eWTranslation.Y;
											point.Z = point.Z + eWTranslation.Z;
										}

									}
								}
							}
						}
					}

				}
			}
		}

		/// <summary>
		/// Averages the local Z of the first four points in frame cc, scales it and rotates the
		/// negated result back to global. For example, Z values 2, 2, 4 and 4 give 3; with a factor
		/// of 0.5 this becomes 1.5, and the local vector is (0, 0, -1.5). Fewer than four points
		/// give a zero vector.
		/// </summary>
		private Vector3D ComputeCentroidOffset(IMatrix44 cc, IList<IPoint3D> points, double configDecreaseFactor)
		{
			double avgZ = 0;
				Vector3D eWTranslation = new Vector3D(0, 0, 0);
				if (points.Count >= 4)
				{
					for (int i = 0; i < 4; i++)
					{
						var transPoint = Geometry3DUtils.Transform(cc, points[i]);
						avgZ += transPoint.Z;
					}

					avgZ = avgZ / 4;

					// A factor of 0 keeps the full offset, and a factor of 1 cancels it.
					avgZ *= 1 - configDecreaseFactor;

					Vector3D avgPointCenter = new Vector3D(0, 0, -avgZ);

					eWTranslation = Geometry3DUtils.InvertRotate(cc, avgPointCenter);
				}
				
			return eWTranslation;
		}

		private void CollectWeldNodeLists(IWeld weld, IList<Int32> hingeHelper, IAnalysisModel analysisModel)
		{
			// Fillet welds are handled on both sides, unsigned first and then signed. Other welds
			// get one pass, signed only for plug welds.
			if (weld.Type.HasFlag(WeldTypeCode.Fillet))
			{
				var nodes = new List<IList<Node>>();
				var cssNodes = new List<IList<Node>>();

				CollectWeldNodeListsForSide(weld, false, hingeHelper, analysisModel, nodes, cssNodes);
				CollectWeldNodeListsForSide(weld, true, hingeHelper, analysisModel, nodes, cssNodes);
			}
			else
			{
				var nodes = new List<IList<Node>>();
				var cssNodes = new List<IList<Node>>();

				CollectWeldNodeListsForSide(weld, weld.Type.HasFlag(WeldTypeCode.Plug), hingeHelper, analysisModel, nodes, cssNodes);
			}
		}

		private void CollectWeldNodeListsForSide(IWeld weld, bool eccentricitySigned, IList<Int32> hingeHelper, IAnalysisModel analysisModel, IList<IList<Node>> nodes, IList<IList<Node>> cssNodes)
		{
			// Contact welds and plastic welds are covered by different element builders.
			if (IsContactWeld(weld))
			{
				AddElementCoversContactWeld(weld, eccentricitySigned, hingeHelper, analysisModel, nodes, cssNodes);
			}
			else
			{
				AddElementCoversPlasticWeld(weld, eccentricitySigned, hingeHelper, analysisModel, nodes, cssNodes);
			}
		}
	}
}
