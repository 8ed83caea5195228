/*
 * Holds the settings of a line support on a connection part as a serializable data contract, with
 * SupportedPlate tagged as referring to a plate. The constructor fills every member except
 * SupportedPlate with a default, so new instances start usable.
 */
namespace SyneLin.Connections.Data
{
	using GALVENO.StructModel.Structure;
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// Data model for Line support
	/// </summary>
	[DataContract]
	[ConParamInterfacesAttribute("SyneLin.Connections.Data.IConnectionPartData")]
	public class LineSupportData : ConnectionPartDataBase
	{
		/// <summary>
		/// Default values apply only to instances built here, since DataContractSerializer does not
		/// run constructors when deserializing.
		/// </summary>
		public LineSupportData() : base()
		{
			this.FullMemberLength = false;
			this.SupportXposition = 0.0;
			this.SupportLength = 0.5;
			this.LineSupportType = SupportType.Continuous;
			this.DiscreteSpacing = 0.1;
			// Each restraint gets its own PointSupportNode, so changing one never alters the
			// other.
			this.TorsionalRestraint = new PointSupportNode();
			this.LateralRestraint = new PointSupportNode();
		}

		#region DataMembers

		/// <summary>
		/// Gets or sets the supported plate.		
		/// </summary>
		[DataMember]
		[ConnectionItemAttribute("SyneLin.Connections.Model.IPlate")]
		public String SupportedPlate { get; set; }


		[DataMember]
		public bool FullMemberLength { get; set; }


		[DataMember]
		public double SupportXposition { get; set; }


		[DataMember]
		public double SupportLength { get; set; }


		[DataMember]
		public SupportType LineSupportType { get; set; }


		[DataMember]
		public double DiscreteSpacing { get; set; }


		[DataMember]
		public ISupportGeneral TorsionalRestraint { get; set; }


		[DataMember]
		public ISupportGeneral LateralRestraint { get; set; }

		#endregion
	}
}
