/*
 * View model over a WizardSettings instance. Every property reads and writes the wrapped object
 * directly and raises a change notification, so GetModel returns the same instance carrying all
 * edits. Two commands open material and fastener pickers and store the picked value back through
 * these properties, which also notifies bindings.
 */
using CI.Common;
using ConModeler.ConnectionPlugIn.DataContract;
using static ConModeler.ConnectionPlugIn.ConnectionHeaderData;
using SyneLin.WsLibCssClient;
using SyneLin.WsLibCssService;
using Prism.Commands;
using System.Windows.Input;

namespace ConModeler.PlugIn.NewConItemWizard
{
	public class SettingsVM : NotifyPropertyChangedImpl
	{
		/// <summary>
		/// Passed in by the caller and never replaced, so edits land in the caller's object.
		/// </summary>
		private WizardSettings mySettings;


		public SettingsVM(WizardSettings settings)
		{
			mySettings = settings;
			// The command parameter names which default material to edit.
			ExchangeMaterialCommand = new DelegateCommand<string>(OnExchangeMaterial);
			ExchangeBoltAssemblyCommand = new DelegateCommand(OnExchangeBoltAssembly);
		}

		public ICommand ExchangeMaterialCommand { get; private set; }

		public DelegateCommand ExchangeBoltAssemblyCommand { get; private set; }

		public AnalysisCheckType AnalysisType
		{
			get
			{
				return mySettings.AnalysisType;
			}
			set
			{
				mySettings.AnalysisType = value;
				OnPropertyChanged("AnalysisType");
			}
		}

		public string ConnectionName
		{
			get
			{
				return mySettings.ConnectionName;
			}
			set
			{
				mySettings.ConnectionName = value;
				OnPropertyChanged("ConnectionName");
			}
		}

		public string Description
		{
			get
			{
				return mySettings.Description;
			}
			set
			{
				mySettings.Description = value;
				OnPropertyChanged("Description");
			}
		}

		public CodeType DesignCode
		{
			get
			{
				return mySettings.DesignCode;
			}
			set
			{
				mySettings.DesignCode = value;
				OnPropertyChanged("DesignCode");
			}
		}

		public AmericanSubcode DesignSubcode
		{
			get
			{
				return mySettings.DesignSubcode;
			}
			set
			{
				mySettings.DesignSubcode = value;
				OnPropertyChanged("DesignSubcode");
			}
		}

		public MaterialData DefaultSteel
		{
			get
			{
				return mySettings.DefaultSteel;
			}
			set
			{
				mySettings.DefaultSteel = value;
				OnPropertyChanged("DefaultSteel");
			}
		}

		public MaterialData DefaultConcrete
		{
			get
			{
				return mySettings.DefaultConcrete;
			}
			set
			{
				mySettings.DefaultConcrete = value;
				OnPropertyChanged("DefaultConcrete");
			}
		}

		public MaterialData DefaultWeldingMaterial
		{
			get
			{
				return mySettings.DefaultWeldingMaterial;
			}
			set
			{
				mySettings.DefaultWeldingMaterial = value;
				OnPropertyChanged("DefaultWeldingMaterial");
			}
		}

		public FastenerMprlData DefaultBoltAssembly
		{
			get
			{
				return mySettings.DefaultBoltAssembly;
			}
			set
			{
				mySettings.DefaultBoltAssembly = value;
				OnPropertyChanged("DefaultBoltAssembly");
			}
		}

		public WizardSettings GetModel()
		{
			return mySettings;
		}

		private void OnExchangeMaterial(string param)
		{
			// Steel is the fallback for unrecognised names. The assignment switch below matches
			// only the three exact names, so any other parameter opens the dialog and stores
			// nothing.
			MaterialData mdata = DefaultSteel;
			switch (param)
			{
			case "DefaultConcrete":
				mdata = DefaultConcrete;
				break;
			case "DefaultWeldingMaterial":
				mdata = DefaultWeldingMaterial;
				break;
			}
			MprlNavigator.MaterialTypeDialog(mdata.IdMprl, delegate(MaterialMprlData ret)
			{
				// A null result leaves the setting unchanged.
				if (ret != null)
				{
					// The picked catalogue entry takes over the old entry's Id, and a new
					// MaterialData is built with that same Id, so the previous MaterialData object
					// itself is not modified.
					ret.Id = mdata.IdMprl.Id;
					mdata = new MaterialData
					{
						Id = mdata.IdMprl.Id,
						IdMprl = ret
					};
					switch (param)
					{
					case "DefaultSteel":
						DefaultSteel = mdata;
						break;
					case "DefaultConcrete":
						DefaultConcrete = mdata;
						break;
					case "DefaultWeldingMaterial":
						DefaultWeldingMaterial = mdata;
						break;
					}
				}
			}, false);
		}

		private void OnExchangeBoltAssembly()
		{
			// The current assembly is passed to the dialog, and a null result leaves it unchanged.
			MprlNavigator.FastenerTypeDialog(DefaultBoltAssembly, delegate(FastenerMprlData id)
			{
				if (id != null)
				{
					DefaultBoltAssembly = id;
				}
			}, false);
		}
	}
}
