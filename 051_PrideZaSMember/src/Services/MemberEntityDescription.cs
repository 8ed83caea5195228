namespace PrideZa.SMember.Services
{
	using System;
	using System.Linq;

	using PrideZa.Plugin;
	using PrideZa.EyeshotTools.Services;

	/// <summary>
	/// Description of an entity that can be clicked in <see cref="BrepVisual"/>
	/// </summary>
	public class MemberEntityDescription : EntityDescription
	{
		/// <summary>
		/// Gets or sets operation id get from CBRep model.
		/// Index is unique whole BrepModel
		/// </summary>
		public int OperationId { get; set; }

		/// <summary>
		/// Gets or sets operation sub id get from CBRep model.
		/// Index is unique whole BrepModel
		/// </summary>
		public int OperationSubId { get; set; }

		/// <summary>
		/// Gets or sets plate index.
		/// </summary>
		public int PlateIndex { get; set; }
	}
}
