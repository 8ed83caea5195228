using System;
using System.Runtime.Serialization;
using SyneLin.DRDesign.Data;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// The combination rule of a combination library command, with the operation and the command
	/// it belongs to, as the command's property keeps it.
	/// </summary>
	public class CombinationDataCmdProp
	{
		public CombinationRule CombinationRule { get; set; }

		public int OperationId { get; set; }

		/// <summary>The operation's id (the editor's name for <see cref="OperationId"/>).</summary>
		[IgnoreDataMember]
		public int Operation { get => OperationId; set => OperationId = value; }

		public Guid CommandId { get; set; }
	}
}
