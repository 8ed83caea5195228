namespace ConModeler.ConnectionPlugIn.DataContract
{
	using System.Collections.Generic;
	using System.Runtime.Serialization;
	using CI.Geometry3D;
	using GALVENO.StructModel;
	using GALVENO.StructModel.Entities;
	using GALVENO.StructModel.PartModel; 

	/// <summary>
	/// Arguments for applying a connection template.
	/// </summary>
	[DataContract]
    public class ApplyTemplateArg
    {
        /// <summary>
        /// Gets or sets the template file path base on FileDir path
        /// including extension 
        /// </summary>
        /// <value>
        /// The template file path.
        /// </value>
        [DataMember]
        public string TemplateFilePath { get; set; }

        /// <summary>
        /// Gets or sets the template setting.
        /// </summary>
        /// <value>
        /// The setting.
        /// </value>
        [DataMember]
        public TemplateSetting Setting { get; set; }

        /// <summary>
        /// Gets or sets the main member UniqID.
        /// </summary>
        /// <value>
        /// The main member.
        /// </value>
        [DataMember]
        public int MainMember { get; set; }

        /// <summary>
        /// Gets or sets the list of attached memebers UniqID.
        /// </summary>
        /// <value>
        /// The attached members.
        /// </value>
        [DataMember]
        public List<int> AttachedMembers { get; set; }
    }
}
