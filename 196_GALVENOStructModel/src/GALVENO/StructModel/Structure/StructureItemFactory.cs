using CI.DataModel;
using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// Makes the items of the structure and puts them into their containers of the storage it is
	/// given (a new id each, or the id asked for); on no storage it only makes them.
	/// </summary>
	public class StructureItemFactory : IStructureItemFactory
	{
		private readonly IContainerStorage storage;

		public StructureItemFactory(IContainerStorage storage)
		{
			this.storage = storage;
		}

		/// <inheritdoc/>
		public IMember1D CreateMember1D() => this.Store<IMember1D>(new Member1D(), null);

		/// <inheritdoc/>
		public IMember1D CreateMember1D(int id) => this.Store<IMember1D>(new Member1D(), id);

		/// <inheritdoc/>
		public IElement1D CreateElement1D() => this.Store<IElement1D>(new Element1D(), null);

		/// <inheritdoc/>
		public IAnalysisModelDescriptor CreateAnalysisModelDescriptor() => new AnalysisModelDescriptor();

		/// <inheritdoc/>
		public IRebarSingle CreateRebarSingle() => this.Store<IRebarSingle>(new RebarSingle(), null);

		/// <inheritdoc/>
		public IRebarStirrups CreateRebarStirrups() => this.Store<IRebarStirrups>(new RebarStirrups(), null);

		/// <inheritdoc/>
		public ISubStructure CreateSubstructure(int id) => this.Store<ISubStructure>(new SubStructure { SubStructureNo = id }, id);

		/// <inheritdoc/>
		public IReinforcedDesignMember CreateReinforcedDesignMember(int id) => this.Store<IReinforcedDesignMember>(new ReinforcedDesignMember(), id);

		/// <inheritdoc/>
		public IDesignMemberInSubStructure CreateDesMemInSubStructure(int id) => new DesignMemberInSubStructure { Id = id };

		/// <inheritdoc/>
		public IConnectionPoint CreateConnectionPoint() => this.Store<IConnectionPoint>(new ConnectionPoint(), null);

		/// <inheritdoc/>
		public IConnectionPoint CreateConnectionPoint(int id) => this.Store<IConnectionPoint>(new ConnectionPoint(), id);

		/// <inheritdoc/>
		public ISteelMemberData CreateSteelMemberData(IMember1D member) => this.Store<ISteelMemberData>(new SteelMemberData(member), null);

		/// <inheritdoc/>
		public void AddSteelMemberData(ISteelMemberData memberData) => this.Store(memberData, null);

		/// <inheritdoc/>
		public ILTBRestraintPoint CreateLTBRestraintPoint(IPointOnLine point) => this.Store<ILTBRestraintPoint>(new LTBRestraintPoint { Point = point }, null);

		/// <inheritdoc/>
		public void AddLTBRestraintPoint(ILTBRestraintPoint restraint) => this.Store(restraint, null);

		/// <inheritdoc/>
		public ILTBRestraintLine CreateLTBRestraintLine(IPolyLine3D geometry)
		{
			var line = new LTBRestraintLine { BeginPoint = new PointOnLine(geometry, 0.0), EndPoint = new PointOnLine(geometry, 1.0) };
			return this.Store<ILTBRestraintLine>(line, null);
		}

		/// <inheritdoc/>
		public void AddLTBRestraintLine(ILTBRestraintLine restraint) => this.Store(restraint, null);

		/// <summary>
		/// A new notch, stored.
		/// </summary>
		public INotch CreateNotch() => this.Store<INotch>(new Notch(), null);

		/// <summary>
		/// Stores the notch.
		/// </summary>
		public void AddNotch(INotch notch) => this.Store(notch, null);

		/// <summary>
		/// A new web opening at the point on the member's line, stored.
		/// </summary>
		public IWebOpening CreateWebOpening(IPointOnLine point) => this.Store<IWebOpening>(new WebOpening { XPosition = point }, null);

		/// <inheritdoc/>
		public void AddWebOpening(IWebOpening webOpening) => this.Store(webOpening, null);

		/// <summary>
		/// Creates a post-tensioned tendon and keeps it in the storage. Given a prototype, it takes
		/// the prototype's steel, strands, load case, duct and how it is stressed, with a stressing
		/// procedure of its own of the prototype's kind made by the prestress factory.
		/// </summary>
		public IBondedTendon CreateBondedTendon(GALVENO.StructModel.Libraries.Prestress.IPrestressItemFactory prestressFactory, IBondedTendon prototype)
		{
			var tendon = new BondedTendon();
			if (prototype != null)
			{
				tendon.Material = prototype.Material;
				tendon.NumberOfStrand = prototype.NumberOfStrand;
				tendon.LoadCase = prototype.LoadCase;
				tendon.Duct.Diameter = prototype.Duct.Diameter;
				tendon.Duct.Material = prototype.Duct.Material;
				if (prototype is GALVENO.Services.Prestress.ITendonCalculationData data)
				{
					tendon.Indication = data.Indication;
					tendon.StressingProcedure = data.StressingProcedure == null || prestressFactory == null ? data.StressingProcedure : prestressFactory.CreateStressingProcedureType(data.StressingProcedure.ProcedureType);
					tendon.FrictionCoefficient = data.FrictionCoefficient;
					tendon.UnintendedAngularChangePerUnit = data.UnintendedAngularChangePerUnit;
					tendon.InitialStressBegin = data.InitialStressBegin;
					tendon.InitialStressEnd = data.InitialStressEnd;
					tendon.StressDuringCorrectingBegin = data.StressDuringCorrectingBegin;
					tendon.StressDuringCorrectingEnd = data.StressDuringCorrectingEnd;
					tendon.AnchorageSetBegin = data.AnchorageSetBegin;
					tendon.AnchorageSetEnd = data.AnchorageSetEnd;
					tendon.DurationOfKeepingStress = data.DurationOfKeepingStress;
					tendon.DurationOfShortTermRelaxation = data.DurationOfShortTermRelaxation;
				}
			}

			return this.Store<IBondedTendon>(tendon, null);
		}

		private T Store<T>(T item, int? id)
			where T : class, IModelItem
		{
			if (this.storage == null)
			{
				if (id.HasValue && item is ElementBase element)
				{
					element.Id = id.Value;
				}

				return item;
			}

			IContainer<T> container = this.storage.GetContainer<T>();
			if (id.HasValue)
			{
				container.AddWithId(item, id.Value);
			}
			else
			{
				container.Add(item);
			}

			return item;
		}
	}
}
