using System;
using System.Collections.Generic;
using CI.DataModel;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// The system length of members that buckle together, kept in the model: its members, nodes
	/// and parts, and how the buckling values of each direction are given (worked out, unless the
	/// user says otherwise).
	/// </summary>
	[Serializable]
	public class SystemLength1D : ElementBase, ISystemLength1D
	{
		/// <inheritdoc/>
		public IList<IMember1D> Members1D { get; } = new List<IMember1D>();

		/// <inheritdoc/>
		public IList<INodeOnSystemLength> Nodes { get; } = new List<INodeOnSystemLength>();

		/// <inheritdoc/>
		public IList<ISystemLengthPart> Parts { get; } = new List<ISystemLengthPart>();

		/// <inheritdoc/>
		public bool UseTheSameBucklingSystemForZZandYZasLTB { get; set; }

		/// <inheritdoc/>
		public TypeOfInputBuckling TypeOfInputBucklingYY { get; set; }

		/// <inheritdoc/>
		public TypeOfInputBuckling TypeOfInputBucklingZZ { get; set; }

		/// <inheritdoc/>
		public TypeOfInputBuckling TypeOfInputBucklingYZ { get; set; }

		/// <inheritdoc/>
		public TypeOfInputBuckling TypeOfInputBucklingMcr { get; set; }

		/// <inheritdoc/>
		public TypeOfInputBuckling TypeOfInputBucklingZZBottomSide { get; set; }

		/// <inheritdoc/>
		public TypeOfInputBuckling TypeOfInputBucklingMcrBottomSide { get; set; }

		/// <inheritdoc/>
		public TypeOfInputBuckling TypeOfInputBucklingZZUpperSide { get; set; }

		/// <inheritdoc/>
		public TypeOfInputBuckling TypeOfInputBucklingMcrUpperSide { get; set; }
	}
}
