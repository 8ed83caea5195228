/*
 * Builds a per-point envelope of several surface result sets that share one set of points. The
 * constructor seeds both the maximum and minimum lists with one graph's values, and copies its
 * points, result type, local X axis and unit types. Each AddComponent call then widens the bounds
 * point by point.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Autodesk.Revit.DB.ResultsBuilder
{
	public class SurfaceGraphEnvelope : BaseGraph
	{
		#region data members

		SurfaceResultType	type = SurfaceResultType.Unknown;

		List<XYZ>	points	= new List<XYZ>();
		List<double>	maxValues	= new List<double>();
		List<double>	minValues	= new List<double>();

		XYZ directionX = XYZ.BasisX;

		DisplayUnitType domainDisplayUnitType = DisplayUnitType.DUT_UNDEFINED;
		DisplayUnitType valueDisplayUnitType = DisplayUnitType.DUT_UNDEFINED;
		#endregion

        #region constructor
		/// <summary>
		/// Lists are copied, so later changes to the source graph's collections do not alter the
		/// envelope.
		/// </summary>
		internal SurfaceGraphEnvelope (SurfaceGraph graph) : base(graph.ElementId, graph.LoadId)
		{
			type = graph.ResultType;

			points = new List<XYZ>(graph.Points);
			maxValues = new List<double>(graph.Values);
			minValues = new List<double>(graph.Values);

			// The direction is copied from the graph's local coordinate system.
			XYZ graphDirectionX = graph.LocalCoordinateSystem.BasisX;
			// A new XYZ is built so the envelope holds its own direction object rather than the
			// graph's.
			directionX = new XYZ(graphDirectionX.X, graphDirectionX.Y, graphDirectionX.Z);

			domainDisplayUnitType = graph.DomainDisplayUnitType;
			valueDisplayUnitType = graph.ValueDisplayUnitType;
		}
		#endregion

		/// <summary>
		/// Value sets whose length differs from the seeded lists are silently ignored. For example,
		/// with max [1,5] and min [1,5], adding [3,2] gives max [3,5] and min [1,2].
		/// </summary>
		internal void AddComponent (IList<double> values)
		{
			if(values.Count == maxValues.Count)
			{
				for(int i = 0; i < values.Count; i++)
				{
					if(values[i] > maxValues[i])
					{
						maxValues[i] = values[i];
					}
				}
			}

			if(values.Count == minValues.Count)
			{
				for(int i = 0; i < values.Count; i++)
				{
					if(values[i] < minValues[i])
					{
						minValues[i] = values[i];
					}
				}
			}
		}

		#region public properties

		public ReadOnlyCollection<XYZ> Points
		{
			get { return new ReadOnlyCollection<XYZ>(points);}	
		}
		public ReadOnlyCollection<double> MaxValues
		{
			get { return new ReadOnlyCollection<double>(maxValues);}	
		}
		public ReadOnlyCollection<double> MinValues
		{
			get { return new ReadOnlyCollection<double>(minValues);}	
		}
		public SurfaceResultType ResultType
		{
			get { return type;}	
		}
		public XYZ DirectionX
		{
			get { return directionX;}	
		}
		public DisplayUnitType DomainDisplayUnitType
		{
			get	{ return domainDisplayUnitType; }
		}
		public DisplayUnitType ValueDisplayUnitType
		{
			get	{ return valueDisplayUnitType; }
		}
		#endregion
	}
}
