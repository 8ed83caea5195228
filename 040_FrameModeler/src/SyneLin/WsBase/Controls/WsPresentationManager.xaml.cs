using System;
using System.Windows;
using System.Windows.Controls;
using Unity;
using SyneLin.Common;
using Prism.Events;

namespace SyneLin.WsBase.Controls
{
	/// <summary>
	/// Interaction logic for WsPresentationManager.xaml
	/// </summary>
	public partial class WsPresentationManager : UserControl
	{
		#region Fields
		/// <summary>
		/// Kept for derived presentation managers; this base class only stores it.
		/// </summary>
		protected IWsPipe myDalModel;
		private IUnityContainer myContainer;
		private IEventAggregator myEventAggregator;
		#endregion

		#region Construction
		public WsPresentationManager(IUnityContainer container, IWsPipe dalModel)
		{
			myContainer = container;
			myDalModel = dalModel;

			InitializeComponent();
		}
		#endregion

		#region Properties
		public IEventAggregator EventAggregator
		{
			// Resolved on first use and cached; the constructor of PresentationManagerBase reaches
			// this before any event is wired.
			get
			{
				if (myEventAggregator == null)
					myEventAggregator = Container.Resolve<IEventAggregator>();
				return myEventAggregator;
			}
		}

		public IUnityContainer Container
		{
			get => myContainer;
			protected set => myContainer = value;
		}
		#endregion
	}

	/// <summary>
	/// D is the navigator payload type and VM the view model type; both pick which event instances
	/// this view listens to.
	/// </summary>
	public class PresentationManagerBase<D, VM> : WsPresentationManager
	{
		#region Fields
		protected VM myViewModel;
		#endregion

		#region Construction
		public PresentationManagerBase(IUnityContainer container, IWsPipe dalModel) : base(container, dalModel)
		{
			// Both subscriptions run on the UI thread with a strong reference, so handlers keep
			// this control alive until unsubscribed.
			this.EventAggregator.GetEvent<NavigatorEvent<D>>().Subscribe(OnUIStatusChanged, ThreadOption.UIThread, true);
			this.EventAggregator.GetEvent<ProjectChangedEvent<VM>>().Subscribe(OnProjectChanged, ThreadOption.UIThread, true);
		}
		#endregion

		#region Properties
		public VM ViewModel
		{
			get => myViewModel;
			set 
			{
				// Assigning always reapplies the data context, even when the same view model is
				// set again.
				myViewModel = value;
				OnNewViewModel();
			}
		}
		#endregion

		#region Methods
		public virtual void OnNewViewModel()
		{
			this.DataContext = ViewModel;
		}
		
		/// <summary>
		/// Empty by default; derived views override to react to navigation.
		/// </summary>
		public virtual void OnUIStatusChanged(NavigatorEventArg<D> newStatus)
		{
		}

		private void OnProjectChanged(ProjectChangedEventArg<VM> arg)
		{
			// Any project change replaces the view model, so DataContext follows it.
			ViewModel = arg.ViewModel;
		}
		#endregion
	}
}
