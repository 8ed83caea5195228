/*
 * Defines plain data objects for reinforcement, prestressing tendons, calculation cases,
 * combinations, loads, internal forces and frame joints, written as XML by XmlSerializer and as
 * data contracts by DataContractSerializer. No class holds logic: each has only a public
 * parameterless constructor and auto-properties, so values pass unchanged between the serializers
 * and whatever code fills or reads them. Almost every scalar property carries both XmlAttribute
 * and DataMember, so in XML it becomes an attribute named after the property, while the few
 * complex or list members become child elements. Reinforcement types form an inheritance chain
 * from TopologyDRDesignReinforcementBase, tendon and frame joint types derive from
 * TopologyDRDesignBase directly, and loads derive from TopologyDRDesignLoadBase.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Data;
using SyneLin.WsLibCssService;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Shared bar data for the reinforcement types below; on reading, any attribute missing from
    /// the XML leaves its property at the type default, so Diameter and NumberInLayer come back as
    /// 0 and both flags as false.
    /// </summary>
    [DataContract]
    public class TopologyDRDesignReinforcementBase : TopologyDRDesignBase
    {
        /// <summary>
        /// Empty public parameterless constructors like this one appear in every concrete class
        /// here because XmlSerializer can only create objects through such a constructor.
        /// </summary>
        public TopologyDRDesignReinforcementBase()
        {
        }

        [XmlAttribute]
        [DataMember]
        public double Diameter { get; set; }

        [DataMember]
        [XmlAttribute]
        public int NumberInLayer { get; set; }

        [DataMember]
        [XmlAttribute]
        public bool IsActive { get; set; }

        [DataMember]
        [XmlAttribute]
        public bool RelatedToFixingDevice { get; set; }
    }

    /// <summary>
    /// Net reinforcement adds Distance and Inclination to the shared bar data; its Distance is a
    /// separate property from the Distance declared on the opening and group classes, since those
    /// are siblings, not ancestors.
    /// </summary>
    [DataContract]
    public class TopologyDRDesignNetReinforcement : TopologyDRDesignReinforcementBase
    {
        public TopologyDRDesignNetReinforcement()
        {
        }

        [DataMember]
        [XmlAttribute]
        public double Distance { get; set; }

        [DataMember]
        [XmlAttribute]
        public double Inclination { get; set; }
    }

    /// <summary>
    /// Holds two parallel sets of values, the main bars (Number, Distance, AnchorLength, EndsType)
    /// and the Diagonal-prefixed ones beside the AddDiagonalReinforcement flag; nothing in the
    /// class ties them together, so both sets are stored whatever the flag holds.
    /// </summary>
    [DataContract]
    public class TopologyDRDesignReinforcementAroundOpening : TopologyDRDesignReinforcementBase
    {
        public TopologyDRDesignReinforcementAroundOpening()
        {
        }

        [DataMember]
        [XmlAttribute]
        public int Number { get; set; }

        [DataMember]
        [XmlAttribute]
        public double Distance { get; set; }

        [XmlAttribute]
        [DataMember]
        public double AnchorLength { get; set; }

        [DataMember]
        [XmlAttribute]
        public string EndsType { get; set; }

        /// <summary>
        /// The opening is referenced by a string, and XmlSerializer omits an attribute whose string
        /// value is null, so an unset reference disappears from the XML and reads back as null.
        /// </summary>
        [DataMember]
        [XmlAttribute]
        public string MasterOpening { get; set; }

        [DataMember]
        [XmlAttribute]
        public bool AddDiagonalReinforcement { get; set; }

        [DataMember]
        [XmlAttribute]
        public double DiagonalDiameter { get; set; }

        [DataMember]
        [XmlAttribute]
        public double DiagonalDistance { get; set; }

        [DataMember]
        [XmlAttribute]
        public int DiagonalNumber { get; set; }

        [DataMember]
        [XmlAttribute]
        public double DiagonalLength { get; set; }

        [DataMember]
        [XmlAttribute]
        public string DiagonalEndsType { get; set; }
    }

    /// <summary>
    /// Abstract root of bars with separately typed begin and end ends; being abstract, only its
    /// concrete subclasses are ever created as objects, and its end types are strings that also go
    /// unwritten when null.
    /// </summary>
    [DataContract]
    public abstract class TopologyDRDesignReinforcementSingleBar : TopologyDRDesignReinforcementBase
    {
        /// <summary>
        /// Protected because the class is abstract; serializers build the concrete subclasses
        /// through their own public constructors, which chain to this one.
        /// </summary>
        protected TopologyDRDesignReinforcementSingleBar()
        {
        }

        [DataMember]
        [XmlAttribute]
        public string EndsTypeBeg { get; set; }

        [DataMember]
        [XmlAttribute]
        public string EndsTypeEnd { get; set; }
    }

    /// <summary>
    /// Bar laid along one edge: MasterEdge is an int, unlike the string component references of
    /// other classes, and each end pairs an extend type with an extend distance.
    /// </summary>
    [DataContract]
    public class TopologyDRDesignReinforcementSingleBarOnEdge : TopologyDRDesignReinforcementSingleBar
    {
        public TopologyDRDesignReinforcementSingleBarOnEdge()
        {
        }

        [DataMember]
        [XmlAttribute]
        public int MasterEdge { get; set; }

        [DataMember]
        [XmlAttribute]
        public TypeEdgePosition TypeEdgePosition { get; set; }

        [DataMember]
        [XmlAttribute]
        public EdgeOrientationType EdgePositionType { get; set; }

        [DataMember]
        [XmlAttribute]
        public double Position { get; set; }

        [DataMember]
        [XmlAttribute]
        public double Length { get; set; }

        [DataMember]
        [XmlAttribute]
        public BarEndExtendType ExtendTypeBegin { get; set; }

        [DataMember]
        [XmlAttribute]
        public double ExtendDistanceBegin { get; set; }

        [DataMember]
        [XmlAttribute]
        public BarEndExtendType ExtendTypeEnd { get; set; }

        [DataMember]
        [XmlAttribute]
        public double ExtendDistanceEnd { get; set; }

        /// <summary>
        /// The property bears the same name as its enum type, which C# allows; the XML attribute is
        /// named ConcreteCoverType and holds the enum member name, and reading a name the enum
        /// lacks makes XmlSerializer fail.
        /// </summary>
        [DataMember]
        [XmlAttribute]
        public ConcreteCoverType ConcreteCoverType { get; set; }

        [DataMember]
        [XmlAttribute]
        public double Cover { get; set; }
    }

    /// <summary>
    /// Inherits every single-bar edge setting and adds the same three members (NamberOfLayers,
    /// Distance, TypeBarDistance) that TopologyDRDesignReinforcementGroupOfBarsByTwoPoints adds to
    /// its own parent; the two groups share no common type for them, so a change to one trio must
    /// be repeated on the other.
    /// </summary>
    [DataContract]
    public class TopologyDRDesignReinforcementGroupOfBarsOnEdge : TopologyDRDesignReinforcementSingleBarOnEdge
    {
        public TopologyDRDesignReinforcementGroupOfBarsOnEdge()
        {
        }

        /// <summary>
        /// Both serializers take the stored name from the property, so renaming this property,
        /// spelling included, changes the attribute or member name and existing files would no
        /// longer fill it.
        /// </summary>
        [DataMember]
        [XmlAttribute]
        public int NamberOfLayers { get; set; }

        [DataMember]
        [XmlAttribute]
        public double Distance { get; set; }

        [DataMember]
        [XmlAttribute]
        public TypeBarDistanceVector TypeBarDistance { get; set; }
    }

    /// <summary>
    /// Keeps its edge list and covers as strings, and pairs each end with a bool flag and a
    /// position: FromFirst with PositionFromFirst and FromLast with PositionFromLast.
    /// </summary>
    [DataContract]
    public class TopologyDRDesignReinforcementSingleBarOnMoreEdges : TopologyDRDesignReinforcementSingleBar
    {
        public TopologyDRDesignReinforcementSingleBarOnMoreEdges()
        {
        }

        /// <summary>
        /// A list of edges held in one string so it can be an XML attribute, since XmlAttribute
        /// only accepts simple values; the format of the text is set by the code that writes and
        /// parses it.
        /// </summary>
        [DataMember]
        [XmlAttribute]
        public string MasterEdges { get; set; }

        [DataMember]
        [XmlAttribute]
        public bool FromFirst { get; set; }

        [DataMember]
        [XmlAttribute]
        public double PositionFromFirst { get; set; }

        [DataMember]
        [XmlAttribute]
        public bool FromLast { get; set; }

        [DataMember]
        [XmlAttribute]
        public double PositionFromLast { get; set; }

        [DataMember]
        [XmlAttribute]
        public ConcreteCoverType ConcreteCoverType { get; set; }

        /// <summary>
        /// Several covers packed into one string for the same reason as MasterEdges, alongside a
        /// single ConcreteCoverType value.
        /// </summary>
        [DataMember]
        [XmlAttribute]
        public string Covers { get; set; }

        [DataMember]
        [XmlAttribute]
        public double MandrelDiameter { get; set; }
    }

    /// <summary>
    /// Bar defined by a begin and an end point, each given as a string component, an int vertex and
    /// X and Z positions; there is no Y, unlike the polyline class below.
    /// </summary>
    [DataContract]
    public class TopologyDRDesignReinforcementSingleBarByTwoPoints : TopologyDRDesignReinforcementSingleBar
    {
        public TopologyDRDesignReinforcementSingleBarByTwoPoints()
        {
        }

        [DataMember]
        [XmlAttribute]
        public string MasterComponentBeg { get; set; }

        [DataMember]
        [XmlAttribute]
        public int MasterVertexBeg { get; set; }

        [DataMember]
        [XmlAttribute]
        public double PositionXBeg { get; set; }

        [DataMember]
        [XmlAttribute]
        public double PositionZBeg { get; set; }

        [DataMember]
        [XmlAttribute]
        public string MasterComponentEnd { get; set; }

        [DataMember]
        [XmlAttribute]
        public int MasterVertexEnd { get; set; }

        [DataMember]
        [XmlAttribute]
        public double PositionXEnd { get; set; }

        [DataMember]
        [XmlAttribute]
        public double PositionZEnd { get; set; }
    }

    [DataContract]
    public class TopologyDRDesignReinforcementSingleBarPolyline : TopologyDRDesignReinforcementSingleBar
    {
        public TopologyDRDesignReinforcementSingleBarPolyline()
        {
        }

        [DataMember]
        [XmlAttribute]
        public bool Is3D { get; set; }

        [DataMember]
        [XmlAttribute]
        public int MasterVertex { get; set; }

        [DataMember]
        [XmlAttribute]
        public double PositionX { get; set; }

        [DataMember]
        [XmlAttribute]
        public double PositionY { get; set; }

        [DataMember]
        [XmlAttribute]
        public double PositionZ { get; set; }
    }

    /// <summary>
    /// Reuses every two-point field from its parent and adds the layering trio also found on the
    /// edge group.
    /// </summary>
    [DataContract]
    public class TopologyDRDesignReinforcementGroupOfBarsByTwoPoints : TopologyDRDesignReinforcementSingleBarByTwoPoints
    {
        public TopologyDRDesignReinforcementGroupOfBarsByTwoPoints()
        {
        }

        [DataMember]
        [XmlAttribute]
        public int NamberOfLayers { get; set; }

        [DataMember]
        [XmlAttribute]
        public double Distance { get; set; }

        [DataMember]
        [XmlAttribute]
        public TypeBarDistanceVector TypeBarDistance { get; set; }
    }

    /// <summary>
    /// Inclined bar hangs off one int MasterPoint and can add bars on top and bottom, each flag
    /// paired with its own length.
    /// </summary>
    [DataContract]
    public class TopologyDRDesignReinforcementInclinatedBar : TopologyDRDesignReinforcementSingleBar
    {
        public TopologyDRDesignReinforcementInclinatedBar()
        {
        }

        [DataMember]
        [XmlAttribute]
        public InclinedReinfBarType InclinedReinfBarType { get; set; }

        [DataMember]
        [XmlAttribute]
        public int MasterPoint { get; set; }

        [DataMember]
        [XmlAttribute]
        public bool AddBarOnTop { get; set; }

        [DataMember]
        [XmlAttribute]
        public bool AddBarOnBottom { get; set; }

        [DataMember]
        [XmlAttribute]
        public double LengthTop { get; set; }

        [DataMember]
        [XmlAttribute]
        public double LengthBottom { get; set; }

        [DataMember]
        [XmlAttribute]
        public double Angle { get; set; }

        [DataMember]
        [XmlAttribute]
        public double MandrelDiameter { get; set; }
    }

    /// <summary>
    /// Derives from the reinforcement base, so it also carries Diameter, NumberInLayer, IsActive
    /// and RelatedToFixingDevice, and keeps separate end types for open and closed shapes.
    /// </summary>
    [DataContract]
    public class TopologyDRDesignGroupOfStirrups : TopologyDRDesignReinforcementBase
    {
        public TopologyDRDesignGroupOfStirrups()
        {
        }

        [DataMember]
        [XmlAttribute]
        public StirrupCutType CutType { get; set; }

        [DataMember]
        [XmlAttribute]
        public EdgeOrientationType EdgePositionType { get; set; }

        /// <summary>
        /// Several positions in one string attribute; as with the other list-like strings here, no
        /// parsing happens in this class.
        /// </summary>
        [DataMember]
        [XmlAttribute]
        public string Positions { get; set; }

        [DataMember]
        [XmlAttribute]
        public StirrupEndType OpenShapeEndsType { get; set; }

        [DataMember]
        [XmlAttribute]
        public StirrupEndType ClosedShapeEndsType { get; set; }
    }

    /// <summary>
    /// Mirrors the begin and end fields of the two-point bar but derives from TopologyDRDesignBase,
    /// so it has no Diameter or NumberInLayer and declares its own IsActive; it also names a load
    /// case by string and holds begin and end sigma values.
    /// </summary>
    [DataContract]
    public class TopologyDRDesignPrestressingTendonShapeByTwoPoints : TopologyDRDesignBase
    {
        public TopologyDRDesignPrestressingTendonShapeByTwoPoints()
        {
        }

        [DataMember]
        [XmlAttribute]
        public bool IsActive { get; set; }

        [DataMember]
        [XmlAttribute]
        public int Number { get; set; }

        [DataMember]
        [XmlAttribute]
        public string LoadCaseName { get; set; }

        [DataMember]
        [XmlAttribute]
        public double BegPointSigma { get; set; }

        [DataMember]
        [XmlAttribute]
        public double EndPointSigma { get; set; }

        [DataMember]
        [XmlAttribute]
        public string MasterComponentBeg { get; set; }

        [DataMember]
        [XmlAttribute]
        public int MasterVertexBeg { get; set; }

        [DataMember]
        [XmlAttribute]
        public double PositionXBeg { get; set; }

        [DataMember]
        [XmlAttribute]
        public double PositionZBeg { get; set; }

        [DataMember]
        [XmlAttribute]
        public string MasterComponentEnd { get; set; }

        [DataMember]
        [XmlAttribute]
        public int MasterVertexEnd { get; set; }

        [DataMember]
        [XmlAttribute]
        public double PositionXEnd { get; set; }

        [DataMember]
        [XmlAttribute]
        public double PositionZEnd { get; set; }
    }

    /// <summary>
    /// Stores one vertex index and one X, Y, Z triple, the same fields as the polyline bar, next to
    /// its own IsActive, Number and LoadCaseName.
    /// </summary>
    [DataContract]
    public class TopologyDRDesignPrestressingTendonShapePolyline : TopologyDRDesignBase
    {
        public TopologyDRDesignPrestressingTendonShapePolyline()
        {
        }

        [DataMember]
        [XmlAttribute]
        public bool IsActive { get; set; }

        [DataMember]
        [XmlAttribute]
        public int Number { get; set; }

        [DataMember]
        [XmlAttribute]
        public string LoadCaseName { get; set; }

        [DataMember]
        [XmlAttribute]
        public bool Is3D { get; set; }

        [DataMember]
        [XmlAttribute]
        public int MasterVertex { get; set; }

        [DataMember]
        [XmlAttribute]
        public double PositionX { get; set; }

        [DataMember]
        [XmlAttribute]
        public double PositionY { get; set; }

        [DataMember]
        [XmlAttribute]
        public double PositionZ { get; set; }
    }

    /// <summary>
    /// The class has no DataContract attribute while its properties still carry DataMember;
    /// XmlSerializer writes all four as attributes regardless.
    /// </summary>
    public class TopologyDRDesignCalculationCase
    {
        public TopologyDRDesignCalculationCase()
        {
        }

        [DataMember]
        [XmlAttribute]
        public string Name { get; set; }

        [DataMember]
        [XmlAttribute]
        public LoadInputType LoadInputType { get; set; }

        [DataMember]
        [XmlAttribute]
        public CalcCaseType CalcCaseType { get; set; }

        [DataMember]
        [XmlAttribute]
        public bool IsActive { get; set; }
    }

    /// <summary>
    /// Keeps the design code as an enum and the predefined check combination and rules as plain
    /// strings; IsULS reads back as false when its attribute is missing.
    /// </summary>
    public class TopologyDRDesignCombination
    {
        public TopologyDRDesignCombination()
        {
        }

        [DataMember]
        [XmlAttribute]
        public CodeType DesignCode { get; set; }

        [DataMember]
        [XmlAttribute]
        public string Name { get; set; }

        [DataMember]
        [XmlAttribute]
        public bool IsULS { get; set; }

        [DataMember]
        [XmlAttribute]
        public string PredefinedCheckCombination { get; set; }

        [DataMember]
        [XmlAttribute]
        public string CombinationRules { get; set; }
    }

    /// <summary>
    /// Common base for the three load classes; CalcCase is a string, so any link it forms is by
    /// text and nothing here checks it.
    /// </summary>
    public class TopologyDRDesignLoadBase
    {
        public TopologyDRDesignLoadBase()
        {
        }

        [XmlAttribute]
        [DataMember]
        public string CalcCase { get; set; }

        [XmlAttribute]
        [DataMember]
        public string Name { get; set; }
    }

    /// <summary>
    /// Attaches to a device through a string path and adds a value, a direction, an inclination and
    /// an eccentricity to the inherited case and name.
    /// </summary>
    public class TopologyDRDesignPointLoad : TopologyDRDesignLoadBase
    {
        public TopologyDRDesignPointLoad()
        {
        }

        [DataMember]
        [XmlAttribute]
        public double Value { get; set; }

        [DataMember]
        [XmlAttribute]
        public DirectionType DirectionType { get; set; }

        [DataMember]
        [XmlAttribute]
        public double Inclination { get; set; }

        [DataMember]
        [XmlAttribute]
        public string MasterDevicePath { get; set; }

        [DataMember]
        [XmlAttribute]
        public double Eccentricity { get; set; }
    }

    /// <summary>
    /// Stores both edge-based placement (MasterComponent, MasterEdge, edge position types,
    /// Position, Length) and two relative point objects, with separate values at begin and end.
    /// </summary>
    public class TopologyDRDesignLineLoad : TopologyDRDesignLoadBase
    {
        public TopologyDRDesignLineLoad()
        {
        }

        [DataMember]
        [XmlAttribute]
        public double ValueBeg { get; set; }

        [DataMember]
        [XmlAttribute]
        public double ValueEnd { get; set; }

        [DataMember]
        [XmlAttribute]
        public DirectionType DirectionType { get; set; }

        [DataMember]
        [XmlAttribute]
        public double Inclination { get; set; }

        [DataMember]
        [XmlAttribute]
        public TypeLinePosition TypePosition { get; set; }

        [DataMember]
        [XmlAttribute]
        public string MasterComponent { get; set; }

        [DataMember]
        [XmlAttribute]
        public int MasterEdge { get; set; }

        [DataMember]
        [XmlAttribute]
        public TypeEdgePosition TypeEdgePosition { get; set; }

        [DataMember]
        [XmlAttribute]
        public EdgeOrientationType EdgePositionType { get; set; }

        [DataMember]
        [XmlAttribute]
        public double Position { get; set; }

        [DataMember]
        [XmlAttribute]
        public double Length { get; set; }

        /// <summary>
        /// No XmlAttribute here because an attribute can only hold a simple value; XmlSerializer
        /// writes this object as a child element named BeginPoint, and when it is null the element
        /// is left out and reads back as null.
        /// </summary>
        [DataMember]
        public TopologyRelativeInputPointData BeginPoint { get; set; }

        [DataMember]
        public TopologyRelativeInputPointData EndPoint { get; set; }
    }

    /// <summary>
    /// Point given relative to a component or opening by a vertex index and offsets along three
    /// axes; line loads nest it as an element rather than an attribute.
    /// </summary>
    [DataContract]
    public class TopologyRelativeInputPointData
    {
        public TopologyRelativeInputPointData()
        {
        }

        [DataMember]
        [XmlAttribute]
        public string MasterComponent { get; set; }

        [DataMember]
        [XmlAttribute]
        public string MasterOpening { get; set; }

        [DataMember]
        [XmlAttribute]
        public int VertexInx { get; set; }

        [DataMember]
        [XmlAttribute]
        public double DistanceX { get; set; }

        [DataMember]
        [XmlAttribute]
        public double DistanceY { get; set; }

        [DataMember]
        [XmlAttribute]
        public double DistanceZ { get; set; }
    }

    /// <summary>
    /// Applies one value with direction and inclination to a component named by string.
    /// </summary>
    public class TopologyDRDesignSurfaceLoad : TopologyDRDesignLoadBase
    {
        public TopologyDRDesignSurfaceLoad()
        {
        }

        [DataMember]
        [XmlAttribute]
        public double Value { get; set; }

        [DataMember]
        [XmlAttribute]
        public DirectionType DirectionType { get; set; }

        [DataMember]
        [XmlAttribute]
        public double Inclination { get; set; }

        [DataMember]
        [XmlAttribute]
        public string MasterComponent { get; set; }
    }

    /// <summary>
    /// Keyed by a case name and a component given both as a string and as an int id, with a
    /// position, a position type and a support name.
    /// </summary>
    public class TopologyDRDesignInternalForces
    {
        public TopologyDRDesignInternalForces()
        {
        }

        [DataMember]
        [XmlAttribute]
        public string CalcCase { get; set; }

        [DataMember]
        [XmlAttribute]
        public string MasterComponent { get; set; }

        [DataMember]
        [XmlAttribute]
        public int MasterComponentId { get; set; }

        [DataMember]
        [XmlAttribute]
        public double N { get; set; }

        [DataMember]
        [XmlAttribute]
        public double Vz { get; set; }

        [DataMember]
        [XmlAttribute]
        public double My { get; set; }

        [DataMember]
        [XmlAttribute]
        public double Position { get; set; }

        [DataMember]
        [XmlAttribute]
        public string MasterSupport { get; set; }

        [DataMember]
        [XmlAttribute]
        public InternalForcesPosType PositionType { get; set; }
    }

    /// <summary>
    /// Groups one-dimensional members with a cross-section described by a form code, a name and a
    /// parameter string, plus trim and remove settings.
    /// </summary>
    [DataContract]
    public class TopologyDRDesignFrameJoint : TopologyDRDesignBase
    {
        public TopologyDRDesignFrameJoint()
        {
        }

        [DataMember]
        [XmlAttribute]
        public FrameJointType FrameJointType { get; set; }

        [DataMember]
        [XmlAttribute]
        public TopoCssFormcode CssFormCode { get; set; }

        [DataMember]
        [XmlAttribute]
        public string CssName { get; set; }

        [DataMember]
        [XmlAttribute]
        public string CssParams { get; set; }

        /// <summary>
        /// Stored as a string, unlike the double Length of the edge bar and line load, so any
        /// number in it is parsed elsewhere.
        /// </summary>
        [DataMember]
        [XmlAttribute]
        public string Length { get; set; }

        [DataMember]
        [XmlAttribute]
        public TrimMemberType TrimMember { get; set; }

        [DataMember]
        [XmlAttribute]
        public string RemoveMembers { get; set; }

        /// <summary>
        /// In XML the list becomes a Members element whose items are each written as a Member
        /// element of type TopologyDRDesignMember1D; the constructor does not create the list, so
        /// code reading it must allow for null.
        /// </summary>
        [XmlArrayItem(Type = typeof(TopologyDRDesignMember1D), ElementName = "Member")]
        [DataMember]
        public List<TopologyDRDesignMember1D> Members { get; set; }
    }
}
