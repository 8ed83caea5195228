/*
 * Keeps the status bar fields in step with the Redux store. A subscription set up in the
 * constructor copies the connection flag, the project's design code and subcode, and the BIM
 * host's application name when the relevant parts of the state change. The DesignCode and Subcode
 * setters also re-announce DesignCodeWithSubcode, which is computed on read from both values.
 */
using GALVENO;
using GALVENO.StructModel;
using GALVENO.UI.Common.Mvvm;
using SyneLin;
using SyneLin.IdeaProject;
using SyneLin.WsLibCssService;
using PrideZa.BimApi;
using PrideZa.Diagnostics;
using PrideZa.Plugin;
using PrideZa.Store;
using PrideZa.Store.States;
using Prism.Events;
using Redux;
using System;
using System.Reactive.Linq;

namespace PrideZa.ViewModels
{
	internal sealed class StatusBarViewModel : StatusBarViewModelBase
	{
		private static readonly IIdeaLogger ideaLogger = IdeaLoggerManager.CreateLogger("StatusBarViewModel", LoggerCreationOptions.CaptureLoggingCallersWarningsAsExceptionDisabled);

		private bool connected;

		private CountryCode designCode;

		private AmericanSubcode subcode;

		private string bimApplicationName;

		public bool IsConnected
		{
			get
			{
				return connected;
			}
			set
			{
				SetProperty(ref connected, value, "IsConnected");
			}
		}

		public CountryCode DesignCode
		{
			get
			{
				return designCode;
			}
			set
			{
				SetProperty(ref designCode, value, "DesignCode");
				NotifyPropertyChanged("DesignCodeWithSubcode");
			}
		}

		public AmericanSubcode Subcode
		{
			get
			{
				return subcode;
			}
			set
			{
				SetProperty(ref subcode, value, "Subcode");
				NotifyPropertyChanged("DesignCodeWithSubcode");
			}
		}

		public Tuple<CountryCode, AmericanSubcode> DesignCodeWithSubcode => DesignOptions.GetCountryCodeWithSubcode(DesignCode, Subcode);

		public string BimApplicationName
		{
			get
			{
				return bimApplicationName;
			}
			set
			{
				SetProperty(ref bimApplicationName, value, "BimApplicationName");
			}
		}

		public StatusBarViewModel(IStore<PrideZa.Store.States.State> store, IEventAggregator ea, IBIMPluginClient<IApplicationBIM> pluginHosting)
			: base(ea)
		{
			// The anonymous projection compares by value, so the subscriber runs only when
			// IsConnected changes or the ProjectInfo changes as judged by its Equals; other state
			// updates are ignored.
			store.DistinctUntilChanged(delegate(PrideZa.Store.States.State s)
			{
				bool item = s.IsConnected;
				IIdeaProject project = s.Project;
				ProjectInfo item2 = project?.ProjectInfo;
				return new
				{
					IsConnected = item,
					ProjectInfo = item2
				};
			}).Subscribe(delegate(PrideZa.Store.States.State s)
			{
				ideaLogger.Debug($"Connected={s.IsConnected}");
				IsConnected = s.IsConnected;
				ProjectInfo projectInfo = s.Project?.ProjectInfo;
				// Without project info, the previous code and subcode stay as they were rather
				// than being cleared.
				if (projectInfo != null)
				{
					DesignCode = s.Project.ProjectInfo.DesignCode;
					Subcode = s.Project.ProjectInfo.DesignSubCode;
				}
				IBIMPluginClient<IApplicationBIM> obj = pluginHosting;
				// A missing host or a host without an application gives an empty name, not null.
				if (((obj != null) ? obj.Application : null) != null)
				{
					BimApplicationName = pluginHosting.Application.Name;
				}
				else
				{
					BimApplicationName = string.Empty;
				}
			});
		}
	}
}
