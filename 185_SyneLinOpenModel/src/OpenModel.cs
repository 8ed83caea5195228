using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using SyneLin.OpenModel.Concrete;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Detail;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Model;

namespace SyneLin.OpenModel
{
	/// <summary>
	/// The open model: the objects that the links to the analysis and CAD programs write and read,
	/// one list for each kind, each object found by its type and id.
	/// </summary>
	public class OpenModel
	{
		public int Version { get; set; } = 1;

		/// <summary>The options of the model's conversion: its <see cref="OriginSettings"/>.</summary>
		[XmlIgnore]
		public OriginSettings OptionConversion => OriginSettings;

		public OriginSettings OriginSettings { get; set; }

		public ProjectData ProjectData { get; set; }

		public ConnectionSetup ConnectionSetup { get; set; }

		public bool IsPlaneProblem { get; set; }

		public List<Point3D> Point3D { get; set; } = new List<Point3D>();

		public List<LineSegment3D> LineSegment3D { get; set; } = new List<LineSegment3D>();

		public List<ArcSegment3D> ArcSegment3D { get; set; } = new List<ArcSegment3D>();

		public List<PolyLine3D> PolyLine3D { get; set; } = new List<PolyLine3D>();

		public List<Region3D> Region3D { get; set; } = new List<Region3D>();

		public List<PointOnLine3D> PointOnLine3D { get; set; } = new List<PointOnLine3D>();

		public List<MatSteel> MatSteel { get; set; } = new List<MatSteel>();

		public List<MatConcrete> MatConcrete { get; set; } = new List<MatConcrete>();

		public List<MatReinforcement> MatReinforcement { get; set; } = new List<MatReinforcement>();

		public List<MatPrestressSteel> MatPrestressSteel { get; set; } = new List<MatPrestressSteel>();

		/// <summary>The reinforcement materials: <see cref="MatReinforcement"/>.</summary>
		[XmlIgnore]
		public List<MatReinforcement> MatRebar => MatReinforcement;

		/// <summary>The prestressing steel materials: <see cref="MatPrestressSteel"/>.</summary>
		[XmlIgnore]
		public List<MatPrestressSteel> MatPrestress => MatPrestressSteel;

		public List<global::SyneLin.OpenModel.CrossSection.CrossSection> CrossSection { get; set; } = new List<global::SyneLin.OpenModel.CrossSection.CrossSection>();

		[XmlIgnore]
		public List<global::SyneLin.OpenModel.CrossSection.CrossSection> CrossSections => CrossSection;

		public List<global::SyneLin.OpenModel.CrossSection.ReinforcedCrossSection> ReinforcedCrossSection { get; set; } = new List<global::SyneLin.OpenModel.CrossSection.ReinforcedCrossSection>();

		public List<Element1D> Element1D { get; set; } = new List<Element1D>();

		public List<Member1D> Member1D { get; set; } = new List<Member1D>();

		public List<Element2D> Element2D { get; set; } = new List<Element2D>();

		public List<Member2D> Member2D { get; set; } = new List<Member2D>();

		public List<PointSupportNode> PointSupportNode { get; set; } = new List<PointSupportNode>();

		public List<LineSupportSegment> LineSupportSegment { get; set; } = new List<LineSupportSegment>();

		public List<HingeElement1D> HingeElement1D { get; set; } = new List<HingeElement1D>();

		public List<RigidLink> RigidLink { get; set; } = new List<RigidLink>();

		public List<SubStructure> SubStructure { get; set; } = new List<SubStructure>();

		public List<DesignMember> DesignMember { get; set; } = new List<DesignMember>();

		public List<InitialImperfectionOfPoint> InitialImperfectionOfPoint { get; set; } = new List<InitialImperfectionOfPoint>();

		public List<RebarShape> RebarShape { get; set; } = new List<RebarShape>();

		public List<RebarGeneral> RebarGeneral { get; set; } = new List<RebarGeneral>();

		public List<RebarSingle> RebarSingle { get; set; } = new List<RebarSingle>();

		public List<RebarStirrups> RebarStirrups { get; set; } = new List<RebarStirrups>();

		public List<LoadGroup> LoadGroup { get; set; } = new List<LoadGroup>();

		public List<global::SyneLin.OpenModel.Loading.LoadCase> LoadCase { get; set; } = new List<global::SyneLin.OpenModel.Loading.LoadCase>();

		public List<CombiInput> CombiInput { get; set; } = new List<CombiInput>();

		public List<ResultClass> ResultClass { get; set; } = new List<ResultClass>();

		public List<LoadOnLine> LoadOnLine { get; set; } = new List<LoadOnLine>();

		public List<PointLoadOnLine> PointLoadOnLine { get; set; } = new List<PointLoadOnLine>();

		public List<LoadInPoint> LoadInPoint { get; set; } = new List<LoadInPoint>();

		public List<LoadOnSurface> LoadOnSurface { get; set; } = new List<LoadOnSurface>();

		public List<StrainLoadOnLine> StrainLoadOnLine { get; set; } = new List<StrainLoadOnLine>();

		public List<TemperatureLoadOnLine> TemperatureLoadOnLine { get; set; } = new List<TemperatureLoadOnLine>();

		public List<Settlement> Settlement { get; set; } = new List<Settlement>();

		public List<Tendon> Tendon { get; set; } = new List<Tendon>();

		public List<global::SyneLin.OpenModel.Model.CheckMember> CheckMember { get; set; } = new List<global::SyneLin.OpenModel.Model.CheckMember>();

		public List<CheckSection> CheckSection { get; set; } = new List<CheckSection>();

		public ProjectDataConcrete ProjectDataConcrete { get; set; }

		public List<OpenAttribute> OpenAttribute { get; set; } = new List<OpenAttribute>();

		public List<Opening> Opening { get; set; } = new List<Opening>();

		public List<DappedEnd> DappedEnd { get; set; } = new List<DappedEnd>();

		public List<PatchDevice> PatchDevice { get; set; } = new List<PatchDevice>();

		public List<Beam> Beam { get; set; } = new List<Beam>();

		public List<Wall> MemberPanelWall { get; set; } = new List<Wall>();

		public List<global::SyneLin.OpenModel.Detail.Reinforcement> Reinforcement { get; set; } = new List<global::SyneLin.OpenModel.Detail.Reinforcement>();

		public List<ISDModel> ISDModel { get; set; } = new List<ISDModel>();

		public List<ConnectionPoint> ConnectionPoint { get; set; } = new List<ConnectionPoint>();

		public List<ConnectionData> Connections { get; set; } = new List<ConnectionData>();

		/// <summary>The connections' data: <see cref="Connections"/>.</summary>
		[XmlIgnore]
		public List<ConnectionData> ConnectionData => Connections;

		/// <summary>
		/// Adds the object to the list of its kind: the list whose item type is the nearest base of
		/// the object's type.
		/// </summary>
		public void AddObject(OpenElementId obj)
		{
			ListOf(obj.GetType(), true).Add(obj);
		}

		/// <summary>
		/// Adds the object and returns its position in the list of its kind.
		/// </summary>
		public int Register(OpenElementId obj)
		{
			var list = ListOf(obj.GetType(), true);
			list.Add(obj);
			return list.Count - 1;
		}

		/// <summary>
		/// The object that the reference points at, also in a model that was read back from a
		/// file, where the reference holds only the type's name and the id. Null if there is none.
		/// </summary>
		public OpenElementId GetItem(ReferenceElement reference)
		{
			if (reference == null)
			{
				return null;
			}

			if (reference.Element != null)
			{
				return reference.Element;
			}

			var found = AllLists()
				.SelectMany(list => list.Cast<OpenElementId>())
				.FirstOrDefault(item => item.Id == reference.Id && item.GetType().Name == reference.TypeName);
			if (found != null)
			{
				reference.Element = found;
			}

			return found;
		}

		public OpenElementId GetObject(ReferenceElement reference) => GetItem(reference);

		public OpenElementId FindObject(ReferenceElement reference) => GetItem(reference);

		public OpenElementId GetCommonIObject(ReferenceElement reference) => GetItem(reference);

		public OpenElementId GetReferenceElementId(ReferenceElement reference) => GetItem(reference);

		public OpenElementId GetOpenElementIdAtReferenceElement(ReferenceElement reference) => GetItem(reference);

		/// <summary>
		/// The object of the model of the same kind and id as the given one, or null.
		/// </summary>
		public OpenElementId GetExistingObject(OpenElementId obj)
		{
			var list = ListOf(obj.GetType(), false);
			return list?.Cast<OpenElementId>().FirstOrDefault(item => item.Id == obj.Id);
		}

		/// <summary>
		/// The highest id in the list of the object's kind, 0 for an empty list.
		/// </summary>
		public int GetMaxId(OpenElementId obj)
		{
			var list = ListOf(obj.GetType(), false);
			return list == null ? 0 : list.Cast<OpenElementId>().Select(item => item.Id).DefaultIfEmpty(0).Max();
		}

		public List<ConnectionData> GetConnections()
		{
			return Connections;
		}

		/// <summary>
		/// Writes the model as XML.
		/// </summary>
		public string ToXmlString()
		{
			using (var writer = new StringWriter())
			{
				new XmlSerializer(typeof(OpenModel)).Serialize(writer, this);
				return writer.ToString();
			}
		}

		private IEnumerable<IList> AllLists()
		{
			return GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
				.Where(p => ItemType(p.PropertyType) != null)
				.Select(p => p.GetValue(this) as IList)
				.Where(list => list != null);
		}

		private IList ListOf(Type type, bool required)
		{
			var property = GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
				.Where(p => ItemType(p.PropertyType) is Type item && item.IsAssignableFrom(type))
				.OrderByDescending(p => Depth(ItemType(p.PropertyType)))
				.FirstOrDefault();
			if (property == null)
			{
				if (required)
				{
					throw new ArgumentException($"The open model has no list for {type.Name}");
				}

				return null;
			}

			return (IList)property.GetValue(this);
		}

		private static Type ItemType(Type listType)
		{
			if (!listType.IsGenericType || listType.GetGenericTypeDefinition() != typeof(List<>))
			{
				return null;
			}

			var item = listType.GetGenericArguments()[0];
			return typeof(OpenElementId).IsAssignableFrom(item) ? item : null;
		}

		private static int Depth(Type type)
		{
			int depth = 0;
			for (; type != null; type = type.BaseType)
			{
				depth++;
			}

			return depth;
		}
	}
}
