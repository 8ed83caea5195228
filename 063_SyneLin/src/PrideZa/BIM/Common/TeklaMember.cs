using CI.Geometry3D;

namespace PrideZa.BIM.Common
{
	/// <summary>
	/// SD Interface: ISelectionDataMember
	/// </summary>
	public class TeklaMember : Member
	{
		/// <summary>
		/// Passes the parent and local coordinate system unchanged to the Member base constructor.
		/// </summary>
		public TeklaMember(object parent, IMatrix44 lcs)
			: base(parent, lcs)
		{
		}
	}
}
