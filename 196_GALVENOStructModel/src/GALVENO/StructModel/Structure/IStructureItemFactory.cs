using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// Makes the items of the structure. A factory on a storage puts each item it makes into the
	/// item's container there; one on no storage only makes them.
	/// </summary>
	public interface IStructureItemFactory
	{
		IMember1D CreateMember1D();

		IMember1D CreateMember1D(int id);

		IElement1D CreateElement1D();

		IConnectionPoint CreateConnectionPoint();

		IConnectionPoint CreateConnectionPoint(int id);

		ISteelMemberData CreateSteelMemberData(IMember1D member);

		void AddSteelMemberData(ISteelMemberData memberData);

		ILTBRestraintPoint CreateLTBRestraintPoint(IPointOnLine point);

		void AddLTBRestraintPoint(ILTBRestraintPoint restraint);

		ILTBRestraintLine CreateLTBRestraintLine(IPolyLine3D geometry);

		void AddLTBRestraintLine(ILTBRestraintLine restraint);

		/// <summary>Stores the web opening.</summary>
		void AddWebOpening(IWebOpening webOpening);

		/// <summary>Makes a descriptor of an analysis model; the model's manager takes it with AddDescriptor.</summary>
		IAnalysisModelDescriptor CreateAnalysisModelDescriptor();

		/// <summary>Creates a single bar and keeps it in the storage.</summary>
		IRebarSingle CreateRebarSingle();

		/// <summary>Creates stirrups and keeps them in the storage.</summary>
		IRebarStirrups CreateRebarStirrups();

		/// <summary>Creates a substructure under the id and keeps it in the storage.</summary>
		ISubStructure CreateSubstructure(int id);

		/// <summary>Creates a reinforced design member under the id and keeps it in the storage.</summary>
		IReinforcedDesignMember CreateReinforcedDesignMember(int id);

		/// <summary>Creates a design member of a substructure under the id; the substructure's geometry holds it.</summary>
		IDesignMemberInSubStructure CreateDesMemInSubStructure(int id);

		/// <summary>
		/// Creates a post-tensioned tendon and keeps it in the storage; given a prototype (the last
		/// tendon, or the one copied), it is stressed and made as the prototype is.
		/// </summary>
		IBondedTendon CreateBondedTendon(GALVENO.StructModel.Libraries.Prestress.IPrestressItemFactory prestressFactory, IBondedTendon prototype);
	}
}
