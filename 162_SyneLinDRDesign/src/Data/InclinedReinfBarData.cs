namespace SyneLin.DRDesign.Data
{
    using System.Runtime.Serialization;

    /// <summary>
    /// As with the tendon data, these defaults hold only for new objects, because
    /// DataContractSerializer skips constructors on deserialization.
    /// </summary>
    [DataContract]
    public class InclinedReinfBarData : ReinforcementData
    {
        #region Constructors

        public InclinedReinfBarData()
        {
            MasterComponentPath = string.Empty;
            MasterOpeningPath = string.Empty;
            MasterDappedEndPath = string.Empty;
            // Diameter, lengths, offset and cover are in the same unit. With the defaults, 0.02 is
            // the bar diameter and the cover, against 0.5 leg lengths.
            Diameter = 0.02d;
            DiameterName = null;
            Number = 2;
            BarType = InclinedReinfBarType.BendUp;
            IsOnLeft = true;
            LengthTop = 0.5d;
            LengthBottom = 0.5d;
            // This is π/4 radians, i.e. 45°, so Angle is stored in radians, not degrees.
            Angle = 0.7853981633974483d;
            EndsTypeBeg = LongReinfEndType.None;
            EndsTypeEnd = LongReinfEndType.None;
            Offset = 0.1d;
            Cover = 0.02d;
            ConcreteCoverType = ConcreteCoverType.FromMemberData;
            AddBarOnBottom = false;
            AddBarOnTop = false;
            AddBentUpAnchor = false;
            BentUpAnchorLength = 0.5d;
            RelatedToFixingDevice = false;
            UserDiameterOfMandrel = false;
            // The value 4 is in a different range from the metre-scale lengths above, so it is not
            // an absolute diameter in the same unit as Diameter.
            DiameterOfMandrel = 4d;
        }

        #endregion

        #region Properties

        [DRDesignItem(typeof(MemberPart2D))]
        [DataMember]
        public string MasterComponentPath { get; set; }

        [DRDesignItem(typeof(IOpeningParam))]
        [DataMember]
        public string MasterOpeningPath { get; set; }

        [DataMember]
        [DRDesignItem(typeof(IDappedEndParam))]
        public string MasterDappedEndPath { get; set; }

        [DataMember]
        public double Diameter { get; set; }

        /// <summary>
        /// Nazwa srednicy 
        /// </summary>
        [DataMember]
        public string DiameterName { get; set; }

        /// <summary>
        /// Number is a double here but an int in PrestressingTendonData, so code shared between the
        /// two cannot assume one type.
        /// </summary>
        [DataMember]
        public double Number { get; set; }

        [DataMember]
        public InclinedReinfBarType BarType { get; set; }

        [DataMember]
        public bool IsOnLeft { get; set; }

        [DataMember]
        public double LengthTop { get; set; }

        [DataMember]
        public double LengthBottom { get; set; }

        [DataMember]
        public double Angle { get; set; }

        /// <summary>
        /// Type of the end of reinforcement in the beginning
        /// </summary>
        [DataMember]
        public LongReinfEndType EndsTypeBeg { get; set; }

        /// <summary>
        /// Type of the end of reinforcement at the end
        /// </summary>
        [DataMember]
        public LongReinfEndType EndsTypeEnd { get; set; }

        [DataMember]
        public double Offset { get; set; }

        /// <summary>
        /// Grubość otuliny zbrojenia
        /// </summary>
        [DataMember]
        public double Cover { get; set; }

        /// <summary>
        /// The default FromMemberData suggests the Cover value above is not the one used in that
        /// mode.
        /// </summary>
        [DataMember]
        public ConcreteCoverType ConcreteCoverType { get; set; }

        /// <summary>
        /// MasterPoint is not set in the constructor, so it starts at 0.
        /// </summary>
        [DataMember]
        public int MasterPoint { get; set; }

        /// <summary>
        /// Umieszczenie zbrojenia dolnego
        /// </summary>
        [DataMember]
        public bool AddBarOnBottom { get; set; }

        [DataMember]
        public bool AddBarOnTop { get; set; }

        /// <summary>
        /// Wygiecie zakotwień w górnej części wygiętego prętu
        /// </summary>
        [DataMember]
        public bool AddBentUpAnchor { get; set; }

        /// <summary>
        /// Długość wygiętego zakotwienia
        /// </summary>
        [DataMember]
        public double BentUpAnchorLength { get; set; }

        /// <summary>
        /// Ustalj czy wygięty pręt ma być powiązany z urządzeniem mocującym
        /// </summary>
        [DataMember]
        public bool RelatedToFixingDevice { get; set; }

        /// <summary>
        /// Określa czy średnica trzpienia określana jest poprzez użytkownika
        /// </summary>
        [DataMember]
        public bool UserDiameterOfMandrel { get; set; }

        /// <summary>
        ///  Określa średnicę trzpienia w przypadku ustawienia wartości UserDiameterOfMandrel na True
        /// </summary>
        [DataMember]
        public double DiameterOfMandrel { get; set; }
        #endregion
    }
}
