/*
 * Holds the settings for a buckling view, covering the 3D projection, coordinate system, structure
 * offset, whole-structure drawing, legend printing and buckling type filter, with defaults set in
 * the constructor.
 */
using System.Runtime.Serialization;



namespace PlugIn.SteelService.Buckling
{
	/// <summary>
	/// Under DataContract only members marked DataMember are serialized, so a new property needs
	/// that attribute to be kept.
	/// </summary>
	[DataContract]
	public class BucklingSetupData
	{
		public BucklingSetupData()
		{
			this.Projection3D = Projection3DType.Axo;
			this.CoordinateSystem = ProjectionCoordinateSystem.Global;
			this.StructureOffset = 1.0;
			this.DrawAllStructure = false;
			this.PrintLegend = true;
			this.TypeFilter = BucklingTypeFilter.All;
		}

		[DataMember]
		public Projection3DType Projection3D
		{
			get;
			set;
		}

		[DataMember]
		public ProjectionCoordinateSystem CoordinateSystem
		{
			get;
			set;
		}

		[DataMember]
		public double StructureOffset
		{
			get;
			set;
		}

		[DataMember]
		public bool DrawAllStructure
		{
			get;
			set;
		}

		[DataMember]
		public bool PrintLegend
		{
			get;
			set;
		}

		[DataMember]
		public BucklingTypeFilter TypeFilter
		{
			get;
			set;
		}
	}
}
