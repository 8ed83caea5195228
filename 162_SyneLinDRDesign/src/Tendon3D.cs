/*
 * Holds the data for a 3D tendon: its diameter, the polylines it follows, and its top and side
 * concrete cover. The constructor and properties store values as given, with no checks.
 */
using System;
using System.Collections.Generic;
using CI.Geometry3D;

namespace SyneLin.DRDesign;

[CLSCompliant(false)]
public class Tendon3D
{
	private double _Diameter;

	private double _ConcreteCover;

	private double _SideConcreteCover;

	private IList<IPolyLine3D> _Shapes;

	private IList<ReinforcementShapeData3D> _ShapesData;

	public double Diameter
	{
		get
		{
			return _Diameter;
		}
		set
		{
			_Diameter = value;
		}
	}

	public double ConcreteCover
	{
		get
		{
			return _ConcreteCover;
		}
		set
		{
			_ConcreteCover = value;
		}
	}

	public double SideConcreteCover
	{
		get
		{
			return _SideConcreteCover;
		}
		set
		{
			_SideConcreteCover = value;
		}
	}

	public IList<IPolyLine3D> Shapes
	{
		get
		{
			return _Shapes;
		}
		set
		{
			_Shapes = value;
		}
	}

	/// <summary>
	/// The constructor does not set this, so it stays null until it is assigned separately.
	/// </summary>
	public IList<ReinforcementShapeData3D> ShapesData
	{
		get
		{
			return _ShapesData;
		}
		set
		{
			_ShapesData = value;
		}
	}

	public Tendon3D(double diameter, IList<IPolyLine3D> shapes, double concreteCover, double sideConcreteCover)
	{
		Diameter = diameter;
		Shapes = shapes;
		ConcreteCover = concreteCover;
		SideConcreteCover = sideConcreteCover;
	}
}
