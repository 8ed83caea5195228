using System;
using CI.DataModel;
using CI.Geometry3D;

namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// A force and a moment acting in one point, in a load case.
	/// </summary>
	[Serializable]
	public class LoadInPoint : ElementBase, ILoadInPoint
	{
		public LoadInPoint()
		{
		}

		/// <summary>A copy of the load's values and point.</summary>
		public LoadInPoint(ILoadInPoint source)
		{
			foreach (LoadImpulseComponent component in Enum.GetValues(typeof(LoadImpulseComponent)))
			{
				SetValue(component, source.GetValue(component));
			}

			Geometry = source.Geometry;
			Name = source.Name;
		}

		public double Fx { get; set; }

		public double Fy { get; set; }

		public double Fz { get; set; }

		public double Mx { get; set; }

		public double My { get; set; }

		public double Mz { get; set; }

		public IPoint3D Geometry { get; set; }

		public double GetValue(LoadImpulseComponent component)
		{
			switch (component)
			{
				case LoadImpulseComponent.Fx: return Fx;
				case LoadImpulseComponent.Fy: return Fy;
				case LoadImpulseComponent.Fz: return Fz;
				case LoadImpulseComponent.Mx: return Mx;
				case LoadImpulseComponent.My: return My;
				default: return Mz;
			}
		}

		public void SetValue(LoadImpulseComponent component, double value)
		{
			switch (component)
			{
				case LoadImpulseComponent.Fx: Fx = value; break;
				case LoadImpulseComponent.Fy: Fy = value; break;
				case LoadImpulseComponent.Fz: Fz = value; break;
				case LoadImpulseComponent.Mx: Mx = value; break;
				case LoadImpulseComponent.My: My = value; break;
				default: Mz = value; break;
			}
		}
	}
}
