using System;
using CI.DataModel;
using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A 1D element of a member, on one segment of the member's axis.
	/// </summary>
	[Serializable]
	public class Element1D : ElementBase, IElement1D
	{
		private ISegment3D segment;

		/// <inheritdoc/>
		public ISegment3D Segment
		{
			get
			{
				return this.segment;
			}

			set
			{
				this.segment = value;
				this.NotifyPropertyChanged(nameof(this.Segment));
			}
		}

		/// <inheritdoc/>
		public GALVENO.StructModel.Libraries.CrossSection.ICrossSection CrossSectionBegin { get; set; }

		/// <inheritdoc/>
		public GALVENO.StructModel.Libraries.CrossSection.ICrossSection CrossSectionEnd { get; set; }
	}
}
