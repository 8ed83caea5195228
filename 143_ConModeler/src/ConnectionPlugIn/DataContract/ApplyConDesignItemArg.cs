/*
 * A serializable argument holding a template string, that template's typology, the settings to
 * apply it with and a second typology for the connection. Every property is a data member, so all
 * four go over the wire.
 */
using System.Runtime.Serialization;
using CI.SkyObjects.TransactionDoing.Service.Design;
using GALVENO.StructModel;
using GALVENO.StructModel.Entities;
using PrideZa.ConDesignProposer.Common;

namespace ConModeler.ConnectionPlugIn.DataContract
{
	using CI.Geometry3D;
	using CI.ProjectData;
	using GALVENO.StructModel.Connection.Model.Parts;
	using GALVENO.StructModel.PartModel;
	using GALVENO.StructModel.Service;
	using GALVENO.StructModel.Services;
	using Modifications;
	using ViewModel;

	/// <summary>
	/// Arguments for <see cref="ApplyConDesignItemService.Apply"/> method.
	/// </summary>
	[DataContract]
    public class ApplyConDesignItemArg
    {
        [DataMember]
        public string Template { get; set; }
        
        [DataMember]
        public ConTypology TemplateTypology { get; set; }

        /// <summary>
        /// This is the same TemplateSetting type that carries the default bolt, cleat, concrete and
        /// stiffener ids, the material names and the UseMatFromOrigin flag.
        /// </summary>
        [DataMember]
        public TemplateSetting Setting { get; set; }

        [DataMember]
        public ConTypology ConnectionTypology { get; set; }
    }
}
