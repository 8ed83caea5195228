/*
 * Shape data for a tendon that passes its diameter and polyline to the base.
 */
using System;
using CI.Geometry3D;

namespace SyneLin.DRDesign;

[CLSCompliant(false)]
public class TendonShapeData3D : ReinforcementShapeData3D
{
	public TendonShapeData3D(double diameter, IPolyLine3D shape)
		: base(diameter, shape)
	{
	}
}
