/*
 * Input for reinforcement placed around a device. It stores the count, diameter and end type of
 * the bars, plus their distance from the device. It also holds the lengths of the bottom, inclined
 * and leg parts, the angle of the inclined parts, rotation and mirroring, and the mandrel
 * diameter. The base constructor runs first and sets the name, ratio and optimization flag; this
 * constructor then sets the geometric defaults.
 */
using System.Runtime.Serialization;

namespace SyneLin.DRDesign.Data
{
    [DataContract]
    public class ReinfAroundDeviceData : ReinforcementData
    {
        #region Constructors
        public ReinfAroundDeviceData()
        {
            // The bar count is held as a double, so the default of two bars is stored as 2.0.
            this.Number = 2.0;
            this.Diameter = 0.01;
            // MaterialPath starts as null, while MasterDevicePath starts as an empty string.
            this.MaterialPath = null;
            this.EndsType = LongReinfEndType.None;
            this.MasterDevicePath = string.Empty;
            this.DistanceFromDevice = 0.4;
            this.LengthBottomPart = 0.5;
            this.LengthInclinedParts = 0.6;
            this.LengthLegs = 0.5;
            this.AngleInclinedParts = 0.1;
            this.Rotation = 0;
            this.IsMirrored = false;
            this.UserDiameterOfMandrel = false;
            // The mandrel diameter starts at 4 while UserDiameterOfMandrel is false; the flag and
            // the value are stored separately.
            this.DiameterOfMandrel = 4;
        }
        #endregion Constructors

        #region Properties
        [DataMember]
        [DRDesignItem("SyneLin.DRDesign.Model2DBase")]
        public string MasterDevicePath { get; set; }

        /// <summary>
        /// MaterialPath has no DataMember attribute, so the data contract serializer skips it and
        /// it does not survive serialization.
        /// </summary>
        [DRDesignItem("System.Collections.Generic.IEnumerable<CI.StructModel.Libraries.Material.IMaterial>")]
        public string MaterialPath { get; set; }

        [DataMember]
        public double Diameter { get; set; }

        /// <summary>
        /// DiameterName is not set by the constructor, so it stays null until it is assigned.
        /// </summary>
        [DataMember]
        public string DiameterName { get; set; }

        [DataMember]
        public double Number { get; set; }

        [DataMember]
        public LongReinfEndType EndsType { get; set; }

        [DataMember]
        public double DistanceFromDevice { get; set; }

        [DataMember]
        public double LengthBottomPart { get; set; }

        [DataMember]
        public double LengthInclinedParts { get; set; }

        [DataMember]
        public double LengthLegs { get; set; }

        [DataMember]
        public double AngleInclinedParts { get; set; }

        [DataMember]
        public double Rotation { get; set; }

        [DataMember]
        public bool IsMirrored { get; set; }

        [DataMember]
        public bool UserDiameterOfMandrel { get; set; }

        [DataMember]
        public double DiameterOfMandrel { get; set; }
        #endregion Properties
    }
}
