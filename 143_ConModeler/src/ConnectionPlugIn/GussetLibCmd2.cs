using System.Runtime.InteropServices;
using SyneLin.WsLib;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// The gusset plate command of the version before GussetLibCmd3, under its own id, so that the
	/// operations stored under that id still open: it works as GussetLibCmd3 does.
	/// </summary>
	[Guid("d585d285-627c-4552-8c5d-b2f507f991d5")]
	public class GussetLibCmd2 : GussetLibCmd3
	{
		/// <summary>The entity selections of this version's data (the ids that the version 17 upgrade adds).</summary>
		public const int R1Entity = 31;
		public const int R2Entity = 32;

		public GussetLibCmd2(IConnectionEditorContextProvider contextProvider)
			: base(contextProvider)
		{
		}

		/// <summary>
		/// Version 17: the bottom and the side object, each stored as its kind, member and plate,
		/// become one entity selection each.
		/// </summary>
		public static void UpdateToV17(LibItemData libData)
		{
			LibCmdTools.WriteRelatedEntity(libData, (int)myID.PlateBottomObjType, (int)myID.PlateBottomBeam, (int)myID.PlateBottomPlate, R1Entity);
			LibCmdTools.WriteRelatedEntity(libData, (int)myID.PlateSideObjType, (int)myID.PlateSideBeam, (int)myID.PlateSidePlate, R2Entity);
		}
	}
}
