namespace PrideZa.SMember.ViewModels.Report
{
	using PrideZa.Structure.Presentation;
	using GALVENO.UI.Common.Events;
	using Redux;
	using PrideZa.SMemberStore.Actions;
	using Prism.Events;
	using Prism.Services.Dialogs;
	using System.Reactive.Linq;
	using SMemberStore.States;
	using System;
	using System.Collections.Generic;
	using SyneLin.WsBasicTypes.Report;

	/// <summary>
	/// View model for report data.
	/// </summary>
	public class ReportDataViewModel : ReduxViewModelBase
	{
		private readonly IEventAggregator eventAggregator;
		private ReportSettings model;

		/// <summary>
		/// Initializes a new instance of the <see cref="ReportDataViewModel" /> class.
		/// </summary>
		public ReportDataViewModel(IStore<SMemberState> store, IEventAggregator ea)
			: base(store, (IDialogService)null)
		{
			// The model can be null when there is no input model; getters then return defaults,
			// but setters dereference it.
			this.model = store.State.InputModel?.ReportSetup;
			this.eventAggregator = ea;
		}

		/// <summary>
		/// Gets a value indicating whether [steel report].
		/// </summary>
		/// <value>
		///   <c>true</c> if [steel report]; otherwise, <c>false</c>.
		/// </value>
		public bool SteelReport => this.store.State.ProjectProperties.Material == SyneLin.WsLibCssService.MaterialType.Steel;

		/// <summary>
		/// Gets or sets the Paragraphs order.
		/// </summary>
		/// <value>
		/// The Paragraphs order.
		/// </value>
		public List<ReportParagraph> ParagraphsOrder
		{
			// Every setter below follows the same order: write to the model, call OnChanged to
			// clone, dispatch and publish, then raise the property change.
			get => this.model?.ParagraphsOrder;
			set
			{
				this.model.ParagraphsOrder = value;
				this.OnChanged();
				this.RaisePropertyChanged();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [software information].
		/// </summary>
		/// <value>
		///   <c>true</c> if [SoftwareInfo]; otherwise, <c>false</c>.
		/// </value>
		public bool SoftwareInfo
		{
			get => this.model?.ReportSoftwareInfo ?? false;
			set
			{
				this.model.ReportSoftwareInfo = value;
				this.OnChanged();
				this.RaisePropertyChanged();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [Project data].
		/// </summary>
		/// <value>
		///   <c>true</c> if [Project data]; otherwise, <c>false</c>.
		/// </value>
		public bool ProjData
		{
			get => this.model?.ReportProjData ?? false;
			set
			{
				this.model.ReportProjData = value;
				this.OnChanged();
				this.RaisePropertyChanged();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [Project settings].
		/// </summary>
		/// <value>
		///   <c>true</c> if [Project settings]; otherwise, <c>false</c>.
		/// </value>
		public bool ProjectSettings
		{
			get => this.model?.ReportProjectSettings ?? false;
			set
			{
				this.model.ReportProjectSettings = value;
				this.OnChanged();
				this.RaisePropertyChanged();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [theoretical background].
		/// </summary>
		/// <value>
		///   <c>true</c> if [TheoBckg]; otherwise, <c>false</c>.
		/// </value>
		public bool TheoreticalBckg
		{
			get => this.model?.ReportTheoreticalBckg ?? false;
			set
			{
				this.model.ReportTheoreticalBckg = value;
				this.OnChanged();
				this.RaisePropertyChanged();
			}
		}

		/// <summary>
		/// Gets or sets the MNA.
		/// Within module RC
		/// </summary>
		/// <value>
		/// The MNA.
		/// </value>
		public ReportPresentation MNA
		{
			get => this.model?.MNADetailLevel;
			set
			{
				this.model.MNADetailLevel = value;
				this.OnChanged();
				this.RaisePropertyChanged();
			}
		}

		/// <summary>
		/// Gets or sets the LBA.
		/// </summary>
		/// <value>
		/// The LBA.
		/// </value>
		public ReportPresentation LBA
		{
			get => this.model?.LBADetailLevel;
			set
			{
				this.model.LBADetailLevel = value;
				this.OnChanged();
				this.RaisePropertyChanged();
			}
		}

		/// <summary>
		/// Gets or sets the GMNIA.
		/// </summary>
		/// <value>
		/// The GMNIA.
		/// </value>
		public ReportPresentation GMNIA
		{
			get => this.model?.GMNIADetailLevel;
			set
			{
				this.model.GMNIADetailLevel = value;
				this.OnChanged();
				this.RaisePropertyChanged();
			}
		}

		/// <summary>
		/// Gets or sets the LA.
		/// </summary>
		/// <value>
		/// The LA.
		/// </value>
		public ReportPresentation LA
		{
			get => this.model?.LADetailLevel;
			set
			{
				this.model.LADetailLevel = value;
				this.OnChanged();
				this.RaisePropertyChanged();
			}
		}

		/// <summary>
		/// Gets or sets the GMNIA Ash.
		/// </summary>
		/// <value>
		/// The GMNIA Ash.
		/// </value>
		public ReportPresentation GMNIAAsh
		{
			get => this.model?.GMNIAAshDetailLevel;
			set
			{
				this.model.GMNIAAshDetailLevel = value;
				this.OnChanged();
				this.RaisePropertyChanged();
			}
		}

		/// <summary>
		/// Gets or sets the CSFM2D.
		/// </summary>
		/// <value>
		/// The CSFM2D.
		/// </value>
		public ReportPresentation CSFM2D
		{
			get => this.model?.CSFM2DDetailLevel;
			set
			{
				this.model.CSFM2DDetailLevel = value;
				this.OnChanged();
				this.RaisePropertyChanged();
			}
		}

		/// <summary>
		/// Gets or sets the CSFM3D.
		/// </summary>
		/// <value>
		/// The CSFM3D.
		/// </value>
		public ReportPresentation CSFM3D
		{
			get => this.model?.CSFM3DDetailLevel;
			set
			{
				this.model.CSFM3DDetailLevel = value;
				this.OnChanged();
				this.RaisePropertyChanged();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [Mna opening 3D drawing].
		/// </summary>
		/// <value>
		///   <c>true</c> if [Mna opening 3D drawing]; otherwise, <c>false</c>.
		/// </value>
		public bool MNADrawing
		{
			get => this.model?.CreateMNADrawings ?? false;
			set
			{
				this.model.CreateMNADrawings = value;
				this.OnChanged();
				this.RaisePropertyChanged();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [LBA opening 3D drawing].
		/// </summary>
		/// <value>
		///   <c>true</c> if [LBA opening 3D drawing]; otherwise, <c>false</c>.
		/// </value>
		public bool LBADrawing
		{
			get => this.model?.CreateLBADrawings ?? false;
			set
			{
				this.model.CreateLBADrawings = value;
				this.OnChanged();
				this.RaisePropertyChanged();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [GMNIA opening 3D drawing].
		/// </summary>
		/// <value>
		///   <c>true</c> if [GMNIA opening 3D drawing]; otherwise, <c>false</c>.
		/// </value>
		public bool GMNIADrawing
		{
			get => this.model?.CreateGMNIADrawings ?? false;
			set
			{
				this.model.CreateGMNIADrawings = value;
				this.OnChanged();
				this.RaisePropertyChanged();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [LA opening 3D drawing].
		/// </summary>
		/// <value>
		///   <c>true</c> if [LA opening 3D drawing]; otherwise, <c>false</c>.
		/// </value>
		public bool LADrawing
		{
			get => this.model?.CreateLADrawings ?? false;
			set
			{
				this.model.CreateLADrawings = value;
				this.OnChanged();
				this.RaisePropertyChanged();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [GMNIA ash opening 3D drawing].
		/// </summary>
		/// <value>
		///   <c>true</c> if [GMNIA ash opening 3D drawing]; otherwise, <c>false</c>.
		/// </value>
		public bool GMNIAAshDrawing
		{
			get => this.model?.CreateGMNIAAshDrawings ?? false;
			set
			{
				this.model.CreateGMNIAAshDrawings = value;
				this.OnChanged();
				this.RaisePropertyChanged();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [CSFM2D opening 3D drawing].
		/// </summary>
		/// <value>
		///   <c>true</c> if [CSFM2D opening 3D drawing]; otherwise, <c>false</c>.
		/// </value>
		public bool CSFM2DDrawing
		{
			get => this.model?.CreateCSFM2DDrawings ?? false;
			set
			{
				this.model.CreateCSFM2DDrawings = value;
				this.OnChanged();
				this.RaisePropertyChanged();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [CSFM3D opening 3D drawing].
		/// </summary>
		/// <value>
		///   <c>true</c> if [CSFM3D opening 3D drawing]; otherwise, <c>false</c>.
		/// </value>
		public bool CSFM3DDrawing
		{
			get => this.model?.CreateCSFM3DDrawings ?? false;
			set
			{
				this.model.CreateCSFM3DDrawings = value;
				this.OnChanged();
				this.RaisePropertyChanged();
			}
		}

		#region Private methods

		private void OnChanged()
		{
			// The model is cloned before dispatching so the store receives a new reference; the
			// shallow copy still shares nested objects such as the paragraph list.
			this.model = this.model.ShallowClone();
			this.store.PassAction(new ModifyReportSetupAction()
			{
				NextReportSetup = this.model
			});

			// Passes the updated settings together with the current model id after the store has
			// been updated.
			PrideZa.SMember.Services.ProjectService.ExitAddin(model, store.State.ModelConCreationData.ModelId, null);

			// Notify subscribers that something is changed (e.g. ReportMainViewModel)
			this.eventAggregator.GetEvent<ReportRefreshNeedEvent>().Publish();
		}
		#endregion Private methods

		#region Middleware subscription

		/// <summary>
		/// Subscribes to the redux store
		/// Override in derived classes to subscribe to the redux store
		/// <see cref="ReduxViewModelBase.SubsribeStoreChanges" />
		/// <see cref="System.IDisposable" />.
		/// </summary>
		/// <param name="store">The store.</param>
		protected override IDisposable SubsribeStoreChangesInternal(IStore<SMemberState> store)
		{
			// Comparing an anonymous object compares the ReportSetup reference, so only a new
			// setup instance, like the clone from OnChanged, passes through.
			return store.DistinctUntilChanged(state => new { ReportSetup = state.InputModel?.ReportSetup })
				.Subscribe(state =>
				{
					// The store's setup replaces the local model, so after OnChanged both refer to
					// the dispatched clone.
					this.model = state.InputModel?.ReportSetup;
					if (this.model != null)
					{
						// An empty property name tells bindings that all properties changed; no
						// notification is raised when the setup becomes null.
						this.RaisePropertyChanged(string.Empty);
					}
				});
		}

		#endregion Middleware subscription
	}
}
