using SyneLin.WsLib.PlugIn;
using Unity;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Makes the DRD material items by the id of their type (a DRD material record's
	/// <c>TypeId</c>). Each item made is handed this factory
	/// (<see cref="IDRDMaterialItem.Initialize"/>).
	/// </summary>
	public class DRDMaterialFactory : WsLibFactory<IDRDMaterialItem>
	{
		public DRDMaterialFactory(IUnityContainer container)
			: base(container)
		{
		}

		protected override void Initialize()
		{
			RegistrationByType(typeof(DRDMaterialItemPressStressSteelEN));
		}

		protected override void InitializeTypeItem(IDRDMaterialItem newItem)
		{
			newItem.Initialize(this);
		}
	}
}
