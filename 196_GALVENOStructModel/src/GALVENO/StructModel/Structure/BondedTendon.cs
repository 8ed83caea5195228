using System;
using System.Linq;
using CI.DataModel;
using GALVENO.Services.Prestress;
using GALVENO.StructModel.Libraries.Prestress;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Loading;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A post-tensioned tendon of the structure: its strands, the load case it is stressed in, its
	/// duct and its geometry, and how it is stressed (the data of its losses' calculation).
	/// </summary>
	[Serializable]
	public class BondedTendon : ElementBase, IBondedTendon, ITendonCalculationData
	{
		private ITendonGeometry geometry;

		/// <inheritdoc/>
		public IMatPrestressSteel Material { get; set; }

		/// <inheritdoc/>
		public int NumberOfStrand { get; set; } = 1;

		/// <summary>Gets the area of the strands: their number times the area of one strand of the steel.</summary>
		public double Area => this.Material == null ? 0.0 : this.NumberOfStrand * this.Material.Area;

		/// <inheritdoc/>
		public ILoadCase LoadCase { get; set; }

		/// <summary>
		/// Gets or sets the geometry of the tendon. A tendon always has one: set to null, it starts
		/// again from an empty geometry, which the tendon editor then gives its reference and source
		/// geometries.
		/// </summary>
		public ITendonGeometry Geometry
		{
			get { return this.geometry ?? (this.geometry = new TendonGeometry()); }
			set { this.geometry = value; }
		}

		/// <inheritdoc/>
		public int Locked { get; set; }

		/// <summary>Gets the number the calculation's results know the tendon by: its id in the model.</summary>
		public int TendonUniqueId => this.Id;

		/// <inheritdoc/>
		public ITendonDuct Duct { get; } = new TendonDuct();
	
		/// <inheritdoc/>
		public TendonIndication Indication { get; set; }

		/// <inheritdoc/>
		public IStressingProcedureType StressingProcedure { get; set; }

		/// <inheritdoc/>
		public double FrictionCoefficient { get; set; }

		/// <inheritdoc/>
		public double UnintendedAngularChangePerUnit { get; set; }

		/// <inheritdoc/>
		public double InitialStressBegin { get; set; }

		/// <inheritdoc/>
		public double InitialStressEnd { get; set; }

		/// <inheritdoc/>
		public double StressDuringCorrectingBegin { get; set; }

		/// <inheritdoc/>
		public double StressDuringCorrectingEnd { get; set; }

		/// <inheritdoc/>
		public double AnchorageSetBegin { get; set; }

		/// <inheritdoc/>
		public double AnchorageSetEnd { get; set; }

		/// <inheritdoc/>
		public double DurationOfKeepingStress { get; set; }

		/// <inheritdoc/>
		public double DurationOfShortTermRelaxation { get; set; }

		/// <summary>
		/// Gets the largest stress the anchorages take: the highest of the stresses the tendon is
		/// stressed and corrected with at its two ends (the tendon grids show the anchorage's force
		/// as it times the area).
		/// </summary>
		public double MaxAnchorageStress => new[] { this.InitialStressBegin, this.InitialStressEnd, this.StressDuringCorrectingBegin, this.StressDuringCorrectingEnd }.Max();
	}
}
