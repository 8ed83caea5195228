using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Input;
using Prism.Commands;
using PrideZa.Common.Proxy;
using PrideZa.Diagnostics;
using PrideZa.License.Tools;

namespace PrideZa.ViewModels
{
	/// <summary>
	/// The launcher window's view model: its four sections with their module tiles, which modules are
	/// installed beside the launcher and which the licence grants for each section's product.
	/// </summary>
	internal class ViewModel : INotifyPropertyChanged
	{
		private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("PrideZa.ViewModels.ViewModel", LoggerCreationOptions.Default);
		public ViewModel(ProxyHttpClientHandler proxy)
		{
			this.ActivateModuleCommand = new DelegateCommand<Module?>(this.OnActivateModule, this.CanActivateModule);
			this.OpenInBrowserCommand = new DelegateCommand<string>(OnHyperLink);
			this.LicenseManager = new LicenseManager();
			this.InstalledModules = Enum.GetValues(typeof(Module)).Cast<Module>().ToDictionary(m => m, ProcessHelper.IsModulePathExist);
			this.Licencovat = new Dictionary<ProductModule, bool>(new ProMoEqualityComparer());
			this.Products = new[]
			{
				new ProductViewModel { Product = Product.Home, ViewModel = new HomeSectionViewModel(this, proxy?.Proxy) },
				new ProductViewModel { Product = Product.Concrete, ViewModel = new ConcreteSectionViewModel(this) },
				new ProductViewModel { Product = Product.Steel, ViewModel = new SteelSectionViewModel(this) },
				new ProductViewModel { Product = Product.Bim, ViewModel = new BimSectionViewModel(this) },
			};
			this.RefreshLicencedModules();
		}

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Starts the module of a tile (its command parameter).
		/// </summary>
		public DelegateCommand<Module?> ActivateModuleCommand { get; }

		/// <summary>
		/// Opens a tile's web page (its command parameter) in the browser.
		/// </summary>
		public ICommand OpenInBrowserCommand { get; }

		/// <summary>
		/// Each module and whether its program stands beside the launcher.
		/// </summary>
		public Dictionary<Module, bool> InstalledModules { get; }

		/// <summary>
		/// Each section's product with each of its modules (and the BIM product with the importers) and
		/// whether the reserved seat grants it.
		/// </summary>
		public Dictionary<ProductModule, bool> Licencovat { get; }

		public LicenseManager LicenseManager { get; }

		public IEnumerable<ProductViewModel> Products { get; }

		/// <summary>
		/// True when the licence comes from the licence service: a seat of it is reserved.
		/// </summary>
		public bool IsCloudLicense => this.LicenseManager.SeatStatus != null;

		/// <summary>
		/// Opens the address in the user's browser.
		/// </summary>
		internal static void OnHyperLink(string url)
		{
			try
			{
				Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
			}
			catch (Exception ex)
			{
				ideaLogger.LogError("PrideZa.ViewModels OnHyperLink " + url, ex);
			}
		}

		/// <summary>
		/// Opens a project file in the module its name belongs to.
		/// </summary>
		internal void OpenFile(string fileName)
		{
			Module? module = ProcessHelper.GetModuleFromFileName(fileName);
			if (module.HasValue)
			{
				ProcessStartInfo psInfo = ProcessHelper.CreateProcessInfo(module.Value, "\"" + fileName + "\"");
				if (psInfo != null)
				{
					ProcessHelper.StartProcess(psInfo);
				}
			}
		}

		/// <summary>
		/// Reserves a seat unless one is held and reads again what the licence grants.
		/// </summary>
		internal void TryReserveSeat()
		{
			try
			{
				this.LicenseManager.Refresh(true);
			}
			catch (Exception ex)
			{
				ideaLogger.LogError("PrideZa.ViewModels TryReserveSeat", ex);
			}

			this.RefreshLicencedModules();
		}

		/// <summary>
		/// Takes this process off the licence's list of registered processes.
		/// </summary>
		internal void TryUnregisterCurrentProcess()
		{
			try
			{
				LicenseObjectFactory.CreateInstance<ICrossProcessCommunication>().CommunicateAsync(data =>
				{
					data.ThisProcessIsRegistered = false;
					return System.Threading.Tasks.Task.CompletedTask;
				}).Wait();
			}
			catch (Exception ex)
			{
				ideaLogger.LogError("PrideZa.ViewModels TryUnregisterCurrentProcess", ex);
			}
		}

		private void RefreshLicencedModules()
		{
			this.Licencovat.Clear();
			foreach (ProductViewModel product in this.Products)
			{
				foreach (Module module in product.ViewModel.Modules.Where(m => m.Module.HasValue).Select(m => m.Module.Value))
				{
					this.Licencovat[new ProductModule(product.Product, module)] = this.LicenseManager.IsLicensed(module);
				}
			}

			foreach (Module module in MessageBoxResources.ImportModules)
			{
				this.Licencovat[new ProductModule(Product.Bim, module)] = this.LicenseManager.IsLicensed(module);
			}

			this.ActivateModuleCommand.RaiseCanExecuteChanged();
			foreach (ProductViewModel product in this.Products)
			{
				product.ViewModel.RefreshCommands();
			}

			this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.Licencovat)));
		}

		private bool CanActivateModule(Module? module)
		{
			return module.HasValue && SectionViewModel.ModuleExist(module.Value, this) && this.Licencovat.Any(l => l.Key.Module == module.Value && l.Value);
		}

		private void OnActivateModule(Module? module)
		{
			ProcessStartInfo psInfo = module.HasValue ? ProcessHelper.CreateProcessInfo(module.Value, null) : null;
			if (psInfo != null)
			{
				ProcessHelper.StartProcess(psInfo);
			}
		}
	}
}
