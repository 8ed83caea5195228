using System;
using System.Collections.Generic;
using CI.Geometry3D;
using PrideZa.ConnectionCheck.GeometricCalculations.ShearForceEccentricity;

namespace PrideZa.ConnectionCheck
{
	/// <summary>
	/// The concrete edge breakout geometry of an anchor grid in shear, per edge of the concrete
	/// block (and per load case where the forces decide).
	/// </summary>
	public interface IAvcAnchorGeometryData
	{
		IDictionary<int, IDictionary<ISegment3D, IList<ShearBreakoutAreaSegmentAnchorGroup>>> AvcAreas { get; set; }

		IDictionary<int, IDictionary<ISegment3D, AnchorShearTransferGroup>> EccV { get; set; }

		IDictionary<ISegment3D, double> CaNorm { get; set; }

		IDictionary<ISegment3D, double> CaPerp { get; set; }

		IDictionary<ISegment3D, double> CaPerpMax { get; set; }

		IDictionary<ISegment3D, double> Spacings { get; set; }

		IDictionary<int, IDictionary<ISegment3D, double>> CaReductionsPerLoadCase { get; set; }

		IDictionary<int, IDictionary<ISegment3D, double>> CriticalSegmentsLoadCaseIntegralForces { get; set; }

		IDictionary<int, IDictionary<ISegment3D, double>> CriticalSegmentsLoadCaseForceAngles { get; set; }

		IDictionary<int, IDictionary<ISegment3D, double>> GridLoadCaseIntegralForceEccentricities { get; set; }

		IDictionary<int, IList<ISegment3D>> IsLoadCaseGridTooDistantFromSegment { get; set; }

		IDictionary<ISegment3D, bool> IsCa1Reduced { get; set; }

		[Obsolete]
		double SxGrid { get; set; }

		[Obsolete]
		double SyGrid { get; set; }
	}
}
