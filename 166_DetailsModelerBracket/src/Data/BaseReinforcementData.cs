using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.WsLibCssService;

namespace DetailsModeler.Bracket.Data
{
    /// <summary>
    /// Reinforcement basic parameters
    /// </summary>
    [DataContract]
    public class BaseReinforcementData
    {
        /// <summary>
        /// Flag whether to add rebar
        /// </summary>
        [DataMember]
        public bool Add { get; set; }

        /// <summary>
        /// Rebar diameter in mm
        /// </summary>
        [DataMember]
        public double Diameter { get; set; }

        /// <summary>
        /// Material
        /// </summary>
        [DataMember]
        public MaterialMprlData Material { get; set; }

        /// <summary>
        /// Flag if the diameter of mandrel is calculated by code
        /// </summary>
        [DataMember]
        public bool DiameterOfMandrelByCode { get; set; }

        /// <summary>
        /// Diameter of mandrel [mm]
        /// </summary>
        [DataMember]
        public double DiameterOfMandrel { get; set; }

        /// <summary>
        /// Copy method
        /// </summary>
        /// <param name="from">From</param>
        /// <param name="to">To</param>
        public static void Copy(BaseReinforcementData from, BaseReinforcementData to)
        {
            // Every field of from is written onto to, so to ends up with no state of its own; both
            // arguments must be non-null.
            to.Add = from.Add;
            to.Diameter = from.Diameter;
            // The material goes through MaterialMprlData.Copy instead of a plain assignment, so
            // the target gets its own material object rather than sharing the source's.
            to.Material = MaterialMprlData.Copy(from.Material);
            to.DiameterOfMandrelByCode = from.DiameterOfMandrelByCode;
            to.DiameterOfMandrel = from.DiameterOfMandrel;
        }

        /// <summary>
        /// Get the default steel material
        /// </summary>
        /// <param name="code">Code of materials, default 1 (EC)</param>
        /// <returns>Material instance</returns>
        public static MaterialMprlData DefaultMaterial(CodeType code = CodeType.ECEN_EN_1992_2004)
        {
            // With no argument the material is the default for ECEN_EN_1992_2004.
            return MaterialMprlData.GetDefaultMaterial(code);
        }

        /// <summary>
        /// Update material of db
        /// </summary>
        /// <param name="matDb">Database instance</param>
        public void UpdateDbMaterial(Dictionary<int, MaterialData> matDb)
        {
            // ConnectToDb returns a pair; only its second part, the material data matched to this
            // bar's current material, is used.
            var foundMaterial = matDb.ConnectToDb(this.Material);
            // The found material is copied before it is applied, so the bar gets its own material
            // object rather than sharing the database entry.
            this.UpdateMaterial(MaterialMprlData.Copy(foundMaterial.Item2));
        }
    }
}
