using CI.BasicTypes;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.ServiceTypes.CalculationBase;
using PrideZa.ConnectionBasicTypes;
using SyneLin.Connections.Model;
using SyneLin.ConnectionCalculator;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Contains wrapper for <see cref="GridGeometry"/> calculations.
/// </summary>
namespace PrideZa.ConnectionCheck.GeometryCalculations.ConeBreakoutAreas
{
	public class GridsGeometriesWrapper
	{
		#region Properties

		/// <summary>
		/// Gets or sets the anchor grids.
		/// </summary>
		IList<IOpenAnchorGrid> anchorGrids { get; set; }

		/// <summary>
		/// Gets or sets the trecats concrete block.
		/// </summary>
		private IConcreteBlock concreteBlock { get; set; }

		/// <summary>
		/// Gets or sets the dictionary is anchor internal forces per load case. If not used for a specific purpose leave null
		/// </summary>
		private IDictionary<int, BoltInternalForces> anchorInternalForcesLoadCases { get; set; }

		/// <summary>
		/// Gets the list of grid geometries.
		/// </summary>
		public IList<GridGeometry> ListOfGridGeometries { get; set; } = null;

		#endregion

		#region Ctor

		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="GridsGeometriesWrapper"/> class.
		/// </summary>
		/// <param name="anchorGrids"> Trecats anchor grids. </param>
		/// <param name="concreteBlock"> Trecats concrete block. </param>
		/// <param name="anchorInternalForcesLoadCases"> Trecats anchor internal forces per load case. </param>
		public GridsGeometriesWrapper(IList<IOpenAnchorGrid> anchorGrids, IConcreteBlock concreteBlock, IDictionary<int,BoltInternalForces> anchorInternalForcesLoadCases)
		{
			// Grids on a common base plate are merged first, so each GridGeometry stands for one
			// base plate.
			this.anchorGrids = CalculatorUtil.MergeGridsWithCommonBasePlate(anchorGrids);
			this.concreteBlock = concreteBlock;
			this.anchorInternalForcesLoadCases = anchorInternalForcesLoadCases;
			ListOfGridGeometries = new List<GridGeometry>();
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Executes <see cref="GridGeometry"/> calculations.
		/// </summary>
		public void ExecuteGridSpecificCalculations(IDictionary<int, IMatrix44> anchorsLCS)
		{
			foreach (var anchorGrid in anchorGrids)
			{
				// The steps run in sequence, and later ones read results of earlier ones: critical
				// segments need shear forces and the centre point, and Ca values need spacings.
				GridGeometry gridGeometry = new GridGeometry(anchorGrid, concreteBlock, anchorInternalForcesLoadCases);
				gridGeometry.ConvertToAnchorGeometries();
				gridGeometry.ExecuteAnchorGeomCalculations(anchorsLCS);
				gridGeometry.CalculateGridCenterPoint();
				gridGeometry.CalculateGridIntegralShearForces();
				gridGeometry.FindGridCriticalSegments();
				gridGeometry.SetGridCriticalAnchorsPerSegment();
				gridGeometry.GetMaxAnchorsSpacing();
				gridGeometry.GetMinAnchorsSpacing();
				gridGeometry.CalculateGridCaValues();
				ListOfGridGeometries.Add(gridGeometry);
			}
		}

		/// <summary>
		/// Finds critical grids with possibility of <see cref="AvcLimitAreaType.Overlapping"/> and <see cref="AvcLimitAreaType.OverlappingTooDistant"/> types. 
		/// </summary>
		public void FindAvcCriticalGrids()
		{
			foreach (var gridGeometry in ListOfGridGeometries)
			{
				// This needs a non-null force dictionary, even though the property comment allows
				// null.
				foreach (var lcId in anchorInternalForcesLoadCases.Keys)
				{
					IDictionary<ISegment3D, double> caReductionsLc = new Dictionary<ISegment3D, double>();
					foreach (var segment in concreteBlock.Geometry.Outline.Segments)
					{
						if (gridGeometry.IsSegmentCritical(segment, lcId))
						{
							// A grid too far from a critical segment is only marked as too
							// distant, and gets no reduction entry for that segment.
							if (!IsGridCloseEnoughToSegment(gridGeometry, segment))
							{
								gridGeometry.SetSegmentTooDistant(lcId, segment);
								continue;
							}
							double caReductionTotal = 0.0;
							foreach (var otherGridGeom in ListOfGridGeometries)
							{
								// Only other grids that are close enough and critical for the same
								// segment and load case can reduce Ca.
								if (!CalcHelper.AreGridsEqual(gridGeometry, otherGridGeom) && IsGridCloseEnoughToSegment(otherGridGeom, segment) && otherGridGeom.IsSegmentCritical(segment, lcId))
								{
									var distance = CalcHelper.GetDistanceBetweenGrids(gridGeometry.ListOfAnchorGeoms, otherGridGeom.ListOfAnchorGeoms, segment);
									var caMaxGrid1 = gridGeometry.GetMaxCaValue(segment);
									var caMaxGrid2 = otherGridGeom.GetMaxCaValue(segment);
									if (distance < 1.5 * (caMaxGrid1 + caMaxGrid2))
									{
										// The largest overlap over all neighbours is kept.
										// Example: maximum Ca values 100 and 80 with distance 200
										// give (270 - 200) / 3 ≈ 23.3.
										var caReduction = (1.5 * (caMaxGrid1 + caMaxGrid2) - distance) / 3.0;
										caReductionTotal = Math.Max(caReductionTotal, caReduction);
									}
								}
							}
							caReductionsLc.Add(segment, caReductionTotal);
						}
					}
					// Adding the same load case id a second time throws, so this method should run
					// only once per wrapper.
					gridGeometry.CaReductionsPerLoadCase.Add(lcId, caReductionsLc);
				}				
			}
		}

		/// <summary>
		/// Determines whether the specified grid is close enough to specified segment.
		/// </summary>
		/// <param name="currentGridGeom"> The current grid geom. </param>
		/// <param name="segment"> The segment. </param>
		private bool IsGridCloseEnoughToSegment(GridGeometry currentGridGeom, ISegment3D segment)
		{
			// The grid's Ca is checked against the maximum segment distance of every grid,
			// including itself. One grid lying closer than that Ca makes the result false.
			var caCur = currentGridGeom.GetMaxCaValue(segment);
			foreach (var otherGridGeom in ListOfGridGeometries)
			{
				var distance2d = otherGridGeom.GetMaxDistanceToSegment(segment);
				if (caCur > distance2d)
				{
					return false;
				}
			}
			return true;
		}

		#endregion
	}
}
