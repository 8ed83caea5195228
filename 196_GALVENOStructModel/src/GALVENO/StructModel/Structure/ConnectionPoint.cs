using System;
using System.Collections.Generic;
using CI.DataModel;
using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A point of the structure where members meet and a connection is designed.
	/// </summary>
	[Serializable]
	public class ConnectionPoint : ElementBase, IConnectionPoint
	{
		private IPoint3D node;

		/// <inheritdoc/>
		public IPoint3D Node
		{
			get
			{
				return this.node;
			}

			set
			{
				this.node = value;
				this.NotifyPropertyChanged(nameof(this.Node));
			}
		}

		/// <inheritdoc/>
		public IList<IConnectedMember> ConnectedMembers { get; } = new List<IConnectedMember>();

		/// <inheritdoc/>
		public string ProjectFileName { get; set; }
	}
}
