/*
 * Abstract base for reinforcement input that adds a material name, a reinforcement ratio and two
 * flags to DRDesignCmdData. Its protected constructor sets the name from the resource strings.
 */
using CI.BasicTypes;
using System.Runtime.Serialization;
using SyneLin.DRDesign.Properties;

namespace SyneLin.DRDesign.Data
{
    [DataContract]
    public abstract class ReinforcementData : DRDesignCmdData
    {
        #region Constructors
        protected ReinforcementData()
        {
            this.Name = Resources.ResourcesString.Reinforcement;
            // The ratio starts at -1 rather than 0, and IsOptimized starts as false.
            this.ReinfRatio = -1;
            this.IsOptimized = false;
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// The constructor leaves MaterialName and POM unset, so they start as null and false.
        /// </summary>
        [DataMember]
        public string MaterialName { get; set ; }

        [DataMember]
        public double ReinfRatio { get; set; }

        [DataMember]
        public bool IsOptimized { get; set; }

        [DataMember]
        public bool POM { get; set; }
        #endregion Properties
    }
}
