namespace ConModeler.ConnectionPlugIn.DataContract
{
	using System.Runtime.Serialization;
	using System.Security;
	using GALVENO.StructModel.Connection.Inspection;
	using GALVENO.StructModel.Libraries.CrossSection;
	using ConModeler.GeneralDataContract.ConnectionDataContract;

	/// <summary>
	/// Class holding information about relations between beams in a connection.
	/// </summary>
	[DataContract]
    public class RelationsBetweenBeams
    {
        #region Si*8 Topology names
        /// <summary>
        /// Topology corner 8 Topology IDs.
        /// </summary>
        public const string Corner = "Corner";

        /// <summary>
        /// Topology T 8 Topology IDs.
        /// </summary>
        public const string T = "T";

        /// <summary>
        /// Topology T2 8 Topology IDs.
        /// </summary>
        public const string T2 = "T2";

        /// <summary>
        /// Topology Line 8 Topology IDs.
        /// </summary>
        public const string Line = "Line";

        /// <summary>
        /// Topology Cross 8 Topology IDs.
        /// </summary>
        public const string X = "Cross";
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the topology ID - based on defined constants.
        /// </summary>
        [DataMember]
        public string Topology { get; set; }

        /// <summary>
        /// Gets or sets the cross-section type of the primary beam - not the extended one.
        /// </summary>
        [DataMember]
        public CrossSectionType ConnectedMemberCSS { get; set; }

        /// <summary>
        /// Gets or sets the main member cross-section type - not the extended one.
        /// </summary>
        [DataMember]
        public CrossSectionType MainMemberCSS { get; set; }
        #endregion
    }
}
