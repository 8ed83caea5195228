using System;
using CI.Geometry3D;

namespace SyneLin.DRDesign;

/// <summary>
/// The spatial shape of one bar or tendon: its diameter and the polyline it lies along, as the
/// tendon helper lays it out and the FE model's bond elements read it.
/// </summary>
[CLSCompliant(false)]
public class ReinforcementShapeData3D
{
	public ReinforcementShapeData3D(double diameter, IPolyLine3D shape)
	{
		Diameter = diameter;
		ReinforcementShape = shape;
	}

	/// <summary>Gets the diameter of the bar.</summary>
	public double Diameter { get; }

	/// <summary>Gets the polyline the bar lies along.</summary>
	public IPolyLine3D ReinforcementShape { get; }
}
