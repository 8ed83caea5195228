namespace SyneLin.OpenModel.Loading
{
	[OpenModelClass("GALVENO.StructModel.Loading.LoadInPoint", "GALVENO.StructModel.Loading.ILoadInPoint")]
	public class LoadInPoint : OpenElementId
	{
		[OpenModelProperty("Geometry")]
		public ReferenceElement ReferencePoint { get; set; }
		public double Fx { get; set; }
		public double Fy { get; set; }
		public double Fz { get; set; }
		public double Mx { get; set; }
		public double My { get; set; }
		public double Mz { get; set; }
	}
}
