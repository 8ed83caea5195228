using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using GALVENO.PresenterSetup.Settings;
using GALVENO.Services.CheckResults;
using GALVENO.Services.Common;
using GALVENO.Services.Setup;
using GALVENO.Services.Setup.Steel.ECEN;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using Unity;

namespace GALVENO.Services.Steel.ServiceOne.DataModel
{
	/// <summary>
	/// The steel member check's model (125's service): the service input it was started with, the
	/// structural model and check results in it, and the steel setup, palette and view settings
	/// kept in the model's containers.
	/// </summary>
	public class SteelServiceOneModel : IModel
	{
		/// <summary>The id under which the model keeps its EN steel setup.</summary>
		private const int SteelSetupId = 1;

		private SteelSetupECEN steelSetup;

		/// <summary>Makes the model over the service's input.</summary>
		/// <param name="serviceInputParam">The structural model, its analysis model and results the check works on.</param>
		/// <param name="container">The container the service resolves its parts from.</param>
		public SteelServiceOneModel(IServiceInputParam serviceInputParam, IUnityContainer container)
		{
			this.ServiceInputParam = serviceInputParam;
			this.Container = container;
			this.ProjectFileName = serviceInputParam.ProjectName;
		}

		/// <summary>Gets the container the service resolves its parts from.</summary>
		public IUnityContainer Container { get; }

		/// <summary>Gets the service's input.</summary>
		public IServiceInputParam ServiceInputParam { get; }

		/// <summary>Gets the structural model of the service's input.</summary>
		public IStructuralModel StructModel
		{
			get { return this.ServiceInputParam.StructuralModel; }
		}

		/// <summary>Gets the storage of the check results of the service's input.</summary>
		public ICheckResultStorage CheckResults
		{
			get { return this.ServiceInputParam.CheckResultStorage; }
		}

		/// <summary>Gets or sets the project's file name, the name the protocol's document takes.</summary>
		public string ProjectFileName { get; set; }

		/// <summary>Gets or sets whether the model was handed over by the structural model program.</summary>
		public bool ProjectFromEPW { get; set; }

		/// <summary>Gets or sets the members to check; null checks every 1D member of the model.</summary>
		public IList<IMember1D> Member1DSelectionList { get; set; }

		/// <summary>Gets the model's EN steel setup (the one kept under id 1).</summary>
		public SteelSetupECEN SteelSetupECEN
		{
			get
			{
				if (this.steelSetup == null)
				{
					this.StructModel.ContainerStorage.GetContainer<ISteelSetupECEN>().TryGetValue(SteelSetupId, out ISteelSetupECEN setup);
					this.steelSetup = setup as SteelSetupECEN;
				}

				return this.steelSetup;
			}
		}

		/// <summary>Gets the palette kept in the model, the first one stored; null where none is.</summary>
		public IPaletteSettingItems PaletteSettingItems { get; private set; }

		/// <summary>Gets the view settings kept in the model, the first ones stored; null where none are.</summary>
		public IViewSetting ViewSettings { get; private set; }

		/// <summary>
		/// Readies the model after its structural model was read: a model without an EN steel setup
		/// gets the default one under id 1, and the stored palette and view settings are taken up.
		/// </summary>
		public void InitializeDataAfterRead()
		{
			IContainerStorage storage = this.StructModel.ContainerStorage;
			IContainer<ISteelSetupECEN> setups = storage.GetContainer<ISteelSetupECEN>();
			if (!setups.TryGetValue(SteelSetupId, out ISteelSetupECEN setup))
			{
				setup = new SteelSetupECEN();
				setups.AddWithId(setup, SteelSetupId);
			}

			this.steelSetup = setup as SteelSetupECEN;
			this.PaletteSettingItems = storage.GetContainer<IPaletteSettingItems>().GetElements().Values.FirstOrDefault();
			this.ViewSettings = storage.GetContainer<IViewSetting>().GetElements().Values.FirstOrDefault();
		}

		/// <summary>
		/// Closes the model when its window closes: it lets go of the selection and the settings it
		/// took up; the structural model stays with the program that handed it over.
		/// </summary>
		public void Close()
		{
			this.Member1DSelectionList = null;
			this.steelSetup = null;
			this.PaletteSettingItems = null;
			this.ViewSettings = null;
		}
	}
}
