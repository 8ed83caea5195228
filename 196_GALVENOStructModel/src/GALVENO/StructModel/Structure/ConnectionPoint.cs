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

		/// <summary>Places the connection point at the point.</summary>
		public void SetPosition(IPoint3D point)
		{
			this.Node = point;
		}

		/// <summary>True when the point lies on the geometry of one of the design member's members.</summary>
		public bool IsRelatedWith(CI.Common.CheckMember.IDesignMember designMember)
		{
			double position = 0.0;
			foreach (IModelItem item in designMember.Members)
			{
				if (item is IMember1D member && member.Geometry != null && GeomOperation.GetRelativePosition(member.Geometry, this.node, ref position, GeomOperation.Tolerance))
				{
					return true;
				}
			}

			return false;
		}
	}
}
