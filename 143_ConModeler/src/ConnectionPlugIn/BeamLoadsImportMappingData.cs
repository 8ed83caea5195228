/*
 * Pairs BeamID with CADBeamID and holds three coefficients, CoeffVM_X, CoeffVM_Y and CoeffVM_Z;
 * the constructor sets both IDs to 0 and each coefficient to 1.0, and all five are serialized as
 * data members.
 */
using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// The data object for loads import mapping.
	/// </summary>
	[DataContract]
    public class BeamLoadsImportMappingData
    {
		public BeamLoadsImportMappingData ()
		{
			this.BeamID = 0;
			this.CADBeamID = 0;
			this.CoeffVM_X = 1.0;
			this.CoeffVM_Y = 1.0;
			this.CoeffVM_Z = 1.0;
		}

        [DataMember]
        public int BeamID { get; set; }

        [DataMember]
        public int CADBeamID { get; set; }

		[DataMember]
		public double CoeffVM_Y { get; set; }

		[DataMember]
		public double CoeffVM_Z { get; set; }

		[DataMember]
		public double CoeffVM_X { get; set; }
	}
}
