namespace SyneLin.OpenModel.Model
{
	[OpenModelClass("GALVENO.StructModel.Structure.PointSupportNode", "GALVENO.StructModel.Structure.IPointSupportNode")]
	public class PointSupportNode : OpenElementId
	{
		public string Name { get; set; }
		[OpenModelProperty("GeoPoint")]
		public ReferenceElement Node { get; set; }
	}
}
