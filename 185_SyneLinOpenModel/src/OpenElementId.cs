using System.Xml.Serialization;

namespace SyneLin.OpenModel
{
	/// <summary>
	/// An object of the open model that is kept in the model's lists and found by its id.
	/// </summary>
	[XmlInclude(typeof(Concrete.CheckSection))]
	[XmlInclude(typeof(Concrete.ConcreteMemberDataEc2))]
	[XmlInclude(typeof(Concrete.ProjectDataConcrete))]
	[XmlInclude(typeof(Connection.BeamData))]
	[XmlInclude(typeof(Connection.BoltGrid))]
	[XmlInclude(typeof(Connection.ConcreteBlockData))]
	[XmlInclude(typeof(Connection.ConnectedMember))]
	[XmlInclude(typeof(Connection.ConnectionData))]
	[XmlInclude(typeof(Connection.ConnectionPoint))]
	[XmlInclude(typeof(Connection.CutBeamByBeamData))]
	[XmlInclude(typeof(Connection.FoldedPlateData))]
	[XmlInclude(typeof(Connection.PlateData))]
	[XmlInclude(typeof(Connection.WeldData))]
	[XmlInclude(typeof(ConnectionSetup))]
	[XmlInclude(typeof(CrossSection.CrossSection))]
	[XmlInclude(typeof(CrossSection.CrossSectionCreepCoefficientAttribute))]
	[XmlInclude(typeof(CrossSection.CrossSectionThermalAttribute))]
	[XmlInclude(typeof(CrossSection.ReinforcedCrossSection))]
	[XmlInclude(typeof(Detail.Beam))]
	[XmlInclude(typeof(Detail.DappedEnd))]
	[XmlInclude(typeof(Detail.ISDModel))]
	[XmlInclude(typeof(Detail.Opening))]
	[XmlInclude(typeof(Detail.PatchDevice))]
	[XmlInclude(typeof(Detail.Reinforcement))]
	[XmlInclude(typeof(Detail.Wall))]
	[XmlInclude(typeof(Geometry3D.Point3D))]
	[XmlInclude(typeof(Geometry3D.PointOnLine3D))]
	[XmlInclude(typeof(Geometry3D.PolyLine3D))]
	[XmlInclude(typeof(Geometry3D.Region3D))]
	[XmlInclude(typeof(Geometry3D.Segment3D))]
	[XmlInclude(typeof(Loading.CombiInput))]
	[XmlInclude(typeof(Loading.LoadCase))]
	[XmlInclude(typeof(Loading.LoadGroup))]
	[XmlInclude(typeof(Loading.LoadInPoint))]
	[XmlInclude(typeof(Loading.LoadOnLine))]
	[XmlInclude(typeof(Loading.LoadOnSurface))]
	[XmlInclude(typeof(Loading.PointLoadOnLine))]
	[XmlInclude(typeof(Loading.ResultClass))]
	[XmlInclude(typeof(Loading.Settlement))]
	[XmlInclude(typeof(Loading.StrainLoadOnLine))]
	[XmlInclude(typeof(Loading.TemperatureLoadOnLine))]
	[XmlInclude(typeof(Material.Material))]
	[XmlInclude(typeof(Model.CheckMember))]
	[XmlInclude(typeof(Model.DesignMember))]
	[XmlInclude(typeof(Model.Element1D))]
	[XmlInclude(typeof(Model.Element2D))]
	[XmlInclude(typeof(Model.HingeElement1D))]
	[XmlInclude(typeof(Model.InitialImperfectionOfPoint))]
	[XmlInclude(typeof(Model.LineSupportSegment))]
	[XmlInclude(typeof(Model.Member1D))]
	[XmlInclude(typeof(Model.Member2D))]
	[XmlInclude(typeof(Model.PointSupportNode))]
	[XmlInclude(typeof(Model.PretensionedTendonGroup))]
	[XmlInclude(typeof(Model.RebarBase))]
	[XmlInclude(typeof(Model.RebarGeneral))]
	[XmlInclude(typeof(Model.RebarShape))]
	[XmlInclude(typeof(Model.RebarSingle))]
	[XmlInclude(typeof(Model.RebarStirrups))]
	[XmlInclude(typeof(Model.RigidLink))]
	[XmlInclude(typeof(Model.SubStructure))]
	[XmlInclude(typeof(Model.Tendon))]
	[XmlInclude(typeof(OpenAttribute))]
	[XmlInclude(typeof(ProjectData))]
	[XmlInclude(typeof(SteelSetup))]
	public class OpenElementId : OpenObject
	{
		public int Id { get; set; }

		/// <summary>
		/// The type's name: with <see cref="Id"/> it identifies the object in the model.
		/// </summary>
		[XmlIgnore]
		public string KeyId => GetType().Name;
	}
}
