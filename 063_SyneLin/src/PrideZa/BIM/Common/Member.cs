using CI.Geometry3D;
using System.Windows;

namespace PrideZa.BIM.Common
{
	/// <summary>
	/// SD Interface: ISelectionDataMember. A beam of the CAD model: its coordinate system, its
	/// end points and the bounds of its cross-section in the local y-z plane.
	/// </summary>
	public class Member : Item
	{
		public Member(object parent, IMatrix44 lcs) : base(parent)
		{
			LCS = lcs;
		}

		public Member(object parent, IMatrix44 lcs, IPoint3D beginPoint, IPoint3D endPoint, Rect crossSectionBounds) : this(parent, lcs)
		{
			BeginPoint = beginPoint;
			EndPoint = endPoint;
			CrossSectionBounds = crossSectionBounds;
		}

		public IMatrix44 LCS { get; }

		public IPoint3D BeginPoint { get; }

		public IPoint3D EndPoint { get; }

		public Rect CrossSectionBounds { get; }

		/// <summary>
		/// The sorter's name for LCS.
		/// </summary>
		public IMatrix44 CoordinateSystem => LCS;
	}
}
