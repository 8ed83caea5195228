using System.Runtime.InteropServices;
using SyneLin.WsLib;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// The tongue plate command of the version before TonguePlateLibCmd2, under its own id, so that
	/// the operations stored under that id still open: it works as TonguePlateLibCmd2 does.
	/// </summary>
	[Guid("a2b89329-ece7-4e70-b814-93d51ee922e6")]
	public class TonguePlateLibCmd : TonguePlateLibCmd2
	{
		/// <summary>The entity selections of this version's data (the ids that the version 17 upgrade adds).</summary>
		public const int R1Entity = 49;
		public const int R2Entity = 50;

		public TonguePlateLibCmd(IConnectionEditorContextProvider contextProvider)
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
