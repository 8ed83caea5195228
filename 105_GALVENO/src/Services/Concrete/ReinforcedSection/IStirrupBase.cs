using System.Collections.Generic;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// What every stirrup has: its diameter, reinforcement material, designed spacing and the
	/// input vertexes it was laid along.
	/// </summary>
	public interface IStirrupBase
	{
		double Diameter { get; set; }

		IMatReinforcement Material { get; set; }

		/// <summary>The spacing the stirrups were designed for.</summary>
		double BaseDistance { get; set; }

		/// <summary>The input vertexes the stirrup was laid along; empty for a stirrup given by its centre line alone.</summary>
		IList<IInputVertexBase> InpVertexes { get; }

		/// <summary>Gives the first (or the last) edge of an open stirrup the length, moving its outside end point along the edge.</summary>
		void ChangeOutsideVertexPositon(double length, bool first);
	}
}
