using SyneLin.OpenModel.Geometry3D;

namespace SyneLin.OpenModel.Connection
{
	public class BendData
	{
		public double Radius { get; set; }
		public int FirstPlateLocalId { get; set; }
		public int SecondPlateLocalId { get; set; }

		/// <summary>The bent plates' ids as the CAD links (Tekla, Advance Steel, Revit) set them: the first and the second plate.</summary>
		[System.Xml.Serialization.XmlIgnore]
		public int Plate1Id { get => FirstPlateLocalId; set => FirstPlateLocalId = value; }
		[System.Xml.Serialization.XmlIgnore]
		public int Plate2Id { get => SecondPlateLocalId; set => SecondPlateLocalId = value; }
		public Point3D Point1OfSideBoundary1 { get; set; }
		public Point3D Point2OfSideBoundary1 { get; set; }
		public Point3D EndOfSideBoundary1 { get; set; }
		public Point3D Point1OfSideBoundary2 { get; set; }
		public Point3D Point2OfSideBoundary2 { get; set; }
		public Point3D EndOfSideBoundary2 { get; set; }
		public Vector3D EndFaceNormal1 { get; set; }
		public Vector3D FirstPlateNormal { get; set; }
		public Point3D FirstEdgeStart { get; set; }
		public Point3D FirstEdgeEnd { get; set; }
		public Point3D SecondEdgeStart { get; set; }
		public Point3D SecondEdgeEnd { get; set; }
	}
}
