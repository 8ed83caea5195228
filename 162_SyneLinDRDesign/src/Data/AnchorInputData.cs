/*
 * Holds the serializable input for an anchor: its width, depth and angle, a flag named AnchorPLA,
 * and the material, diameter, layer spacing and count per layer of its bars. The constructor gives
 * every property a starting value, so an instance created in code can be used before any input is
 * edited.
 */
using System.Runtime.Serialization;
using SyneLin.DRDesign.Properties;

namespace SyneLin.DRDesign.Data
{
    [DataContract]
    public class AnchorInputData
    {
        /// <summary>
        /// DataContractSerializer does not call this constructor when it deserializes, so these
        /// defaults apply only to instances created in code, and members missing from stored data
        /// keep their type defaults.
        /// </summary>
        public AnchorInputData()
        {
            this.AnchorWidth = 0.2;
            this.AnchorPLA = false;
            this.AnchorDepth = 0.2;
            this.AnchorAngle = 2;
            // The bar material name is read from the resource strings, not from a literal.
            this.AnchorBarMaterialName = Resources.ResourcesString.StdBarString;
            this.AnchorBarDiameter = 0.02;
            this.AnchorBarLayersDistance = 0.06;
            this.AnchorNumOfBarsInLayer = 2;
        }

        [DataMember]
        public double AnchorWidth { get; set; }

        [DataMember]
        public bool AnchorPLA { get; set; }

        [DataMember]
        public double AnchorDepth { get; set; }

        [DataMember]
        public double AnchorAngle { get; set; }

        [DataMember]
        public string AnchorBarMaterialName { get; set; }

        [DataMember]
        public double AnchorBarDiameter { get; set; }

        [DataMember]
        public double AnchorBarLayersDistance { get; set; }

        [DataMember]
        public int AnchorNumOfBarsInLayer { get; set; }
    }
}
