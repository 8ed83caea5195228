using System;
using CI.DataModel;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Loading;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A post-tensioned tendon of the structure: its strands, the load case it is stressed in, its
	/// duct and its geometry.
	/// </summary>
	[Serializable]
	public class BondedTendon : ElementBase, IBondedTendon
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
	}
}
