namespace SyneLin.Services.DataProvider._20_DesignSummary.DataContract
{using SyneLin.Common;
    using System.Diagnostics;
    using System.Runtime.Serialization;

    /// <summary>
    /// Container for data related to applying the CSS section for specific members.
    /// </summary>
    [WsDataRecord]
    [DebuggerDisplay("Member,{Member} : Utilization,{Utilization} : Visible,{Visible}")]
    [DataContract]
    public class DesignMemberSummary
    {
        public DesignMemberSummary()
        { }

        [DataMember]
        public int Id { get; set; }


        /// <summary>
        /// Both arguments must be non-null. Strings are shared by reference and IsChecked is copied
        /// by value. ErrorDescription and TypeOfDM are not copied, so the target keeps its own
        /// values for those two.
        /// </summary>
        public static void Copy(DesignMemberSummary from, DesignMemberSummary to)
        {
            to.Id = from.Id;
            to.Member = from.Member;
            to.Css = from.Css;
            to.CssName = from.CssName;
            to.DGName = from.DGName;
            to.DGId = from.DGId;
            to.DMId = from.DMId;
            to.Length = from.Length;
            to.Utilization = from.Utilization;
            to.IsUniform = from.IsUniform;
            to.IsChecked = from.IsChecked;
            to.Visible = from.Visible;
        }

        /// <summary>
        /// Member Identifier
        /// </summary>
        [DataMember]
        public string Member { get; set; }

        /// <summary>
        /// Name of the design group in which the member belongs to
        /// </summary>
        [DataMember]
        public string DGName { get; set; }

        /// <summary>
        /// Id of the design group 
        /// </summary>
        [DataMember]
        public int DGId { get; set; }

        /// <summary>
        /// Member design identifier
        /// </summary>
        [DataMember]
        public int DMId { get; set; }

        /// <summary>
        /// Css Identifier
        /// </summary>
        [DataMember]
        public int Css { get; set; }
        /// <summary>
        /// Name of a css section
        /// </summary>
        [DataMember]
        public string CssName { get; set; }

        /// <summary>
        /// Flag that means if member has the same material properties along length or not 
        /// </summary>
        [DataMember]
        public bool IsUniform { get; set; }

        /// <summary>
        /// Length of a member used allong the x axis
        /// </summary>
        [DataMember]
        public double Length { get; set; }

        /// <summary>
        /// Maximal interaction ratio value 
        /// </summary>
        [DataMember]
        public double Utilization { get; set; }

        /// <summary>
        /// CSS or calculation result
        /// </summary>
        [DataMember]
        public PlugIn.DesignSummary.DataContract.CheckResult IsChecked { get; set; }

        /// <summary>
        /// Flag that concrete design is driving factor 
        /// </summary>
        [DataMember]
        public bool Visible { get; set; }

        /// <summary>
        /// Description of an error
        /// </summary>
        [DataMember]
        public string ErrorDescription { get; set; }

        /// <summary>
        /// Type of design member
        /// </summary>
        [DataMember]
        public PlugIn.DesignSummary.DataContract.TypeOfDM TypeOfDM { get; set; }
    }
}
