using SyneLin.WsBase.DataProvider;
using SyneLin.WsLib;
using Unity;
using Unity.Lifetime;
using System.ServiceModel;
using System.Collections.Generic;

namespace SyneLin.Common
{
	/// <summary> 
	/// Zaklada pro jednotlive WS-Modules 
	/// </summary>
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, AddressFilterMode = AddressFilterMode.Any)]
	public class WsServiceConfigurable : WsService, IWsServiceConfigurable
	{
		/// <summary>
		/// Reference na Unity container - pro moznost pouziti inject  
		/// </summary>
		protected IUnityContainer myUContainer;

		public WsServiceConfigurable()
		{
			myUContainer = new UnityContainer();
		}

		public WsServiceConfigurable(IWsServiceCallback callback) : base(callback)
		{
			myUContainer = new UnityContainer();
		}

		protected override void Initialize(byte[] initData)
		{
			// Register instance of callback channel for use in service
			myUContainer.RegisterInstance<IWsCallback>(this, new ExternallyControlledLifetimeManager());
			List<string> dataModules = DataSerializer<List<string>>.ReadBIN(initData);

			if (dataModules != null)
			{
				List<System.Type> types = new List<System.Type>();
				foreach (string module in dataModules)
				{
					types.Add(System.Type.GetType(module));
				}

				myModules = types;
			}

		}

		#region "Inicializace sluzby"
		/// <summary>
		/// Inicializace kontejneru - registrace modulu
		/// </summary>
		/// <returns></returns>
		protected override WsServiceContainer InitializeContainer()
		{
			WsServiceContainer container = new WsServiceContainer(myUContainer);
			RegistreModules(container, myModules);			
			return container;
		}


		/// <summary>
		/// Otevreni sluzby - uzaviraci sluzba nez bude moci delat cokoliv dulezityho
		/// </summary>
		/// <returns></returns>
		protected override byte[] OpenService()
		{
			return DataSerializer<BoolParam>.WriteBIN(new BoolParam() { Value = true });
		}
		#endregion

		#region "Close service"

		protected override void CloseService()
		{
			if (myUContainer != null)
			{
				myUContainer.Dispose();
				myUContainer = null;
			}

			base.CloseService();
		}
		#endregion
	}//WsServiceConfigurable
}
