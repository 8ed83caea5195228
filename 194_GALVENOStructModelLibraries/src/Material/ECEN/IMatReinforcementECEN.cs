namespace GALVENO.StructModel.Libraries.Material.ECEN
{
	/// <summary>
	/// Reinforcing steel of EN 1992-1-1 (3.2 and Annex C): the tensile strength is k · fyk.
	/// </summary>
	public interface IMatReinforcementECEN : IMatReinforcement
	{
		/// <summary>Characteristic yield strength.</summary>
		double Fyk { get; set; }

		/// <summary>Characteristic strain at maximum force.</summary>
		double Epsuk { get; set; }

		/// <summary>k = (ft/fy)k.</summary>
		double CoeffFtkByFyk { get; set; }

		/// <summary>Characteristic tensile strength: k · fyk.</summary>
		double Ftk { get; }

		ReinfDiagramType DiagramType { get; set; }

		/// <summary>The product: bars, decoiled rods, wire fabrics or lattice girders.</summary>
		ReinfType Type { get; set; }

		/// <summary>The ductility class (EN 1992-1-1 Annex C).</summary>
		ReinfClass Class { get; set; }

		/// <summary>How the steel is made: hot rolled or cold worked.</summary>
		ReinfFabrication Fabrication { get; set; }

		/// <summary>The stress-strain diagram in fire.</summary>
		ReinfFireDiagramType FireDiagramType { get; set; }

		/// <summary>The bar's surface (<see cref="IMatReinforcement.BarSurface"/>), under the name the EC2 concrete diagram reads.</summary>
		ReinfBarSurface SurfaceType { get; }
	}
}
