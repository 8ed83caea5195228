using SyneLin.WsLib.PlugIn;
using Unity;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Makes the DRD library commands by the id of the command whose data they carry: a command
	/// item's type id is its command's id (as <c>PrestressingTendonLibCmd</c> and its command share
	/// theirs), so the editor asks with the command id of a stored record. Each item made is handed
	/// this factory (<see cref="ILibDataItem.Initialize"/>), through which it makes the items of the
	/// records it reads.
	/// </summary>
	public class LibDataFactory : WsLibFactory<ILibDataItem>
	{
		public LibDataFactory(IUnityContainer container)
			: base(container)
		{
		}

		protected override void Initialize()
		{
			RegistrationByType(typeof(CombinationLibCmd));
		}

		protected override void InitializeTypeItem(ILibDataItem newItem)
		{
			newItem.Initialize(this);
		}
	}
}
