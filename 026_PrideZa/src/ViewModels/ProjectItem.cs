/*
 * Wraps one model item for the project view as a bindable object whose setters raise change
 * notifications. Its type group comes from the runtime interface of the wrapped model object, and
 * Name falls back to that object's text or to DefaultName. Initialize picks a DoInit overload by
 * the runtime type of its argument. That overload fills the toolbar entries and the lock, load and
 * operation flags, then returns an image path. An existing image is then decoded on a worker
 * thread while a lock file is held. Setting IsEdited to true raises ItemIsEdited once and resets
 * the flag.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Prism.Mvvm;
using Redux;
using PrideZa.Store.States;
using SelectedItemType = PrideZa.Store.States.SelectedItemType;
using PrideZa.Store.Actions;
using PrideZa.Modules;
using PrideZa.Structure.Presentation.ResultsData;
using PrideZa.Store;
using PrideZa.Diagnostics;
using System.Collections.Generic;
using CI.DataModel;
using CI.GraphicModel.Drawables;
using PrideZa.FileLocking;
using ConModeler.Data;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using CI.Common.Calculation;
using CI.Common.CheckMember;
using System.Linq;
using CI.ServicesCommon;
using System.Threading.Tasks;

namespace PrideZa.ViewModels
{
	[DebuggerDisplay("{DebuggerDisplay, nq}")]
	public partial class ProjectItem : BindableBase
	{
		private ImageSource imageSource;
		private bool isEdited;
		/// <summary>
		/// Event arguments handed to ItemIsEdited handlers when the item becomes edited.
		/// </summary>
		private System.EventArgs isEditedArgs;
		private bool isInitialized;
		private bool isReadOnly;
		private IEnumerable messageData;
		private string name;
		private IEnumerable resultsData;

		/// <summary>
		/// Redux store; OnNameChanged reads its ObjectManager and dispatches the rename command
		/// through it.
		/// </summary>
		protected readonly IStore<State> store;
		private static readonly IIdeaLogger ideaLogger = Logger.CreateLogger<ProjectItem>(default(LoggerCreationOptions));
		private bool _hasOperation;
		private bool _hasLoad;

		public event EventHandler ItemIsEdited;

		public ProjectItem(IStore<State> store, IModelItem modelItem)
		{
			this.store = store;
			this.Data = modelItem;

			// The backing field is already false, so SetProperty sees no change and
			// OnEditedChanged does not run here.
			this.IsEdited = false;
			this.IsReadOnly = true;
		}

		/// <summary>
		/// Gets data for connection.
		/// </summary>
		public ConnData ConnectionData { get; private set; }

		/// <summary>
		/// Gets data.
		/// </summary>
		public IModelItem Data { get; }

		/// <summary>
		/// Gets or sets default name.
		/// </summary>
		public string DefaultName { get; set; }

		/// <summary>
		/// Gets id from <see cref="Data"/>.
		/// </summary>
		public int Id => this.Data?.GetFromIdMap() ?? 0;

		/// <summary>
		/// Gets or sets image based on data.
		/// </summary>
		public ImageSource ImageSource
		{
			get
			{
				return this.imageSource;
			}

			set
			{
				this.SetProperty(ref this.imageSource, value);
			}
		}

		/// <summary>
		/// Gets value indicating whether item is configured.
		/// </summary>
		public bool IsConfigured => this.IsInitialized && this.IsZLocked;

		/// <summary>
		/// Set by the connection DoInit from its operations count, and notified again at the end of
		/// Initialize.
		/// </summary>
		public bool HasOperation
		{
			get { return _hasOperation; }
			set { SetProperty(ref _hasOperation, value); }
		}

		public bool HasLoad
		{
			get { return _hasLoad; }
			set { SetProperty(ref _hasLoad, value); }
		}

		/// <summary>
		/// Gets or sets value indicating whether is edited.
		/// </summary>
		public bool IsEdited
		{
			get
			{
				return this.isEdited;
			}

			set
			{
				// Prism calls OnEditedChanged only when the stored value actually changes.
				SetProperty(ref this.isEdited, value, OnEditedChanged);
			}
		}

		public EventArgs IsEditedArgs
		{
			get { return this.isEditedArgs; }
			set { this.SetProperty(ref this.isEditedArgs, value); }
		}

		/// <summary>
		/// Gets or sets value indicating whether is readonly.
		/// </summary>
		public bool IsReadOnly
		{
			get
			{
				return this.isReadOnly;
			}

			set
			{
				this.SetProperty(ref this.isReadOnly, value);
			}
		}

		public bool IsUnderParent { get; set; } = false;

		/// <summary>
		/// A connection item that is also a structure member is grouped as MEMBER; every other type
		/// keeps its own ItemType.
		/// </summary>
		public SelectedItemType ItemGroup
		{
			get
			{
				if (this.ItemType == SelectedItemType.CONNECTION)
				{
					if (this.IsStructureMemberItem)
					{
						return SelectedItemType.MEMBER;
					}

					return SelectedItemType.CONNECTION;
				}

				return this.ItemType;
			}
		}

		/// <summary>
		/// Gets item type.
		/// </summary>
		public SelectedItemType ItemType => ProjectItem.GetSelectedItemType(this.Data);

		/// <summary>
		/// Gets message data.
		/// </summary>
		public IEnumerable MessageData
		{
			get
			{
				return this.messageData;
			}

			internal set
			{
				this.SetProperty(ref this.messageData, value);
			}
		}

		/// <summary>
		/// Gets or sets name.
		/// </summary>
		public string Name
		{
			get
			{
				// With no explicit name, the wrapped object's text is used, e.g. Data printing
				// "B1" gives "B1", while a null Data or empty text gives DefaultName.
				if (string.IsNullOrEmpty(name))
				{
					return string.IsNullOrEmpty(this.Data?.ToString()) ? this.DefaultName : this.Data?.ToString();
				}

				return this.name;
			}

			set
			{
				this.SetProperty(ref this.name, value);
			}
		}

		/// <summary>
		/// The Name setter does not call this, so it must be run separately to push the current
		/// Name, which may be the fallback text, to the store as a command.
		/// </summary>
		internal void OnNameChanged()
		{
			this.store.Dispatch(
						CommandModule.SetCommand(this.store.GetState().ObjectManager, this.Data, Name));
		}

		/// <summary>
		/// Gets or sets properties description.
		/// </summary>
		public object PropertiesDescription { get; internal set; }

		/// <summary>
		/// Gets results data.
		/// </summary>
		public IEnumerable ResultsData
		{
			get
			{
				return this.resultsData;
			}

			internal set
			{
				this.SetProperty(ref this.resultsData, value);
			}
		}


		/// <summary>
		/// Gets unique ID.
		/// </summary>
		public string UniqueID => $"{this.Id} {this.Name} {this.Data?.GetType().Name} {this.IsStructureMemberItem}";

		/// <summary>
		/// Text shown for this item in the debugger through the DebuggerDisplay attribute.
		/// </summary>
		private string DebuggerDisplay => $"ID: {this.Data?.GetType().Name} {this.Data} {this.Data?.GetFromIdMap()}";


		/// <summary>
		/// The first matching case wins, so an object implementing both IConnectionPoint and
		/// IPoint3D is CONNECTION. Null matches no type pattern and gives NONE.
		/// </summary>
		public static SelectedItemType GetSelectedItemType(IModelItem input)
		{
			switch (input)
			{
				case IConnectionPoint _:
					return SelectedItemType.CONNECTION;

				case ISubStructure _:
					return SelectedItemType.MEMBER;

				case IPoint3D _:
					return SelectedItemType.CONNECTIONCHECK;

				case IMember1D _:
					return SelectedItemType.MEMBER1D;

				case IDesignMember _:
					return SelectedItemType.DESIGNMEMBER;

				default:
					return SelectedItemType.NONE;
			}
		}

		/// <summary>
		/// Gets unique ID by <see cref="IModelItem"/> object.
		/// </summary>
		/// <param name="input">Input object.</param>
		/// <returns>Unique ID.</returns>
		public static string GetUniqueID(IModelItem input)
		{
			// Follows the UniqueID layout but uses ToString instead of Name and always false for
			// the member flag. It therefore equals an item's UniqueID only when that item's Name
			// is the object's text and it is not a structure member item.
			return string.Format(
				"{0} {1} {2} {3}",
				input?.GetFromIdMap(),
				input?.ToString(),
				input?.GetType().Name,
				false);
		}

		/// <summary>
		/// Initializes project item data.
		/// </summary>
		/// <param name="itemData">Item data.</param>
		/// <param name="force">Indicates whether force to inicialization.</param>
		public void Initialize(object itemData, bool force = false)
		{
			// Runs once per item unless forced; without force, an item with no Data is never
			// initialized.
			if (!force && (this.isInitialized || this.Data == null))
			{
				return;
			}

			if ((dynamic)itemData == null)
			{
				return;
			}

			// Dynamic dispatch chooses the DoInit overload at run time; argument types without a
			// dedicated overload reach the object overload, which returns an empty path and loads
			// no image.
			string imagePath = DoInit((dynamic)itemData);
			// The image is loaded only when the path is not blank and the file exists on disk.
			if (!string.IsNullOrWhiteSpace(imagePath) && File.Exists(imagePath))
			{
				ideaLogger.LogDebug("Loading item image.");
				this.LoadConnectionBitmap(imagePath);
			}

			// Raised unconditionally so bindings refresh even when DoInit left these flags
			// unchanged.
			this.RaisePropertyChanged(nameof(this.HasOperation));
			this.RaisePropertyChanged(nameof(this.HasLoad));
		}


		/// <summary>
		/// Decodes the bitmap on a thread-pool task and assigns ImageSource after the await
		/// completes.
		/// </summary>
		private async void LoadConnectionBitmap(string imagePath)
		{
			var bm = await Task.Run(
				() =>
				{
					// Holds a companion "<path>.lock" file for the whole read, and the finally
					// block releases it.
					PrideZa.FileLocking.LockFile lockFile = FileLock.LockFileHard(imagePath + ".lock");
					try
					{
						BitmapImage image = null;

						try
						{
							ideaLogger.LogTrace("Thread ID: {0}.");

							image = new BitmapImage();
							image.BeginInit();
							image.UriSource = new Uri(imagePath);
							// OnLoad reads the whole file during EndInit, so nothing keeps the
							// file open after the lock is released. IgnoreImageCache forces a
							// fresh read even for a URI decoded before. Freeze lets the bitmap be
							// used from a thread other than the one that created it.
							image.CacheOption = BitmapCacheOption.OnLoad;
							image.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
							image.EndInit();
							image.Freeze();
						}
						catch (Exception ex)
						{
							// Decoding errors are logged here rather than propagated out of the
							// task.
							ideaLogger.LogError("Thread ID: {0}.", ex);
						}

						return image;
					}
					finally
					{
						lockFile?.Dispose();
					}
				});

			this.ImageSource = bm;
		}

		/// <summary>
		/// Handles connection data; a null argument leaves every flag untouched and returns an
		/// empty path, so no image is loaded.
		/// </summary>
		private string DoInit(PrideZa.Modules.ProjItemConnectionData data)
		{
			if (data == null)
			{
				return string.Empty;
			}

			this.AllowedForChecking = data.AllowedForChecking;

			string resultImagePath = data.ImagePath;

			this.ToolbarEnumerator = data.ToolbarItems;
			this.IsLocked = data.IsLocked;

			// HasLoad is true only when ConnectionData exists and reports IsHeadStock.
			this.HasLoad = this.ConnectionData?.IsHeadStock() == true;
			// The lifted comparison gives false when ConnectionData is null.
			this.HasOperation = this.ConnectionData?.Operations.Count > 0;
			this.isInitialized = true;
			return resultImagePath;
		}

		private string DoInit(PrideZa.Modules.ProjItemMemberData data)
		{
			if (data == null)
			{
				return string.Empty;
			}

			// Load is evaluated only for substructures: HasLoad is true when at least one load
			// case is used in calculation.
			if (this.Data is ISubStructure substruct)
			{
				var loadCases = substruct.GetSubStructureLoading()?.GetSubStructureLoadCases();
				this.HasLoad = loadCases?.Count > 0 && loadCases.Any(lc => lc.IsUsedInCalculation);
			}

			// Entries are added in a fixed order: internal stability check and its plates,
			// buckling factor, then plate stress and its plates, each pair only when its results
			// flag is set.
			List<object> items = new();
			SummaryResults resultsData = data.ResultsData;
			if (resultsData != null)
			{
				if (resultsData.IsInternalStabilityResults)
				{
					var internalStabilityItem = new CheckInfoViewModel()
					{
						Name = CBStringResources.InternalStabilityCheck,
						Info = resultsData.InternalStability,
					};

					items.Add(internalStabilityItem);

					var internalStabilityPlatesItem = new PlatesInfoViewModel()
					{
						Name = "Plates",
						Info = resultsData.InternalStabilityPlates,
					};

					items.Add(internalStabilityPlatesItem);
				}

				if (resultsData.IsCheckBucklingResults)
				{
					var bucklingCheckItem = new BucklingInfoViewModel()
					{
						Name = CBStringResources.BucklingCheckItemText,
						Value = resultsData.BucklingFactor,
					};
					items.Add(bucklingCheckItem);
				}

				if (resultsData.IsCheckPlateResults)
				{
					var plateStressItem = new CheckInfoViewModel()
					{
						Name = CBStringResources.PlateStressItemText,
						Info = resultsData.PlateStress,
					};
					items.Add(plateStressItem);

					var plateStressPlatesItem = new PlatesInfoViewModel()
					{
						Name = "Plates",
						Info = resultsData.PlateStressPlates,
					};
					items.Add(plateStressPlatesItem);
				}

				// Replaced only when summary results exist; otherwise the previous toolbar entries
				// stay.
				this.ToolbarEnumerator = items;
			}

			// Marked initialized even when no summary results were supplied.
			this.isInitialized = true;
			return data.ImagePath;
		}

		/// <summary>
		/// Fallback for argument types without a dedicated overload; it initializes nothing and
		/// leaves isInitialized false, so a later unforced call tries again.
		/// </summary>
		private string DoInit(object data)
		{
			return string.Empty;
		}

		/// <summary>
		/// On a change to true, handlers run first and the field is then reset to false without a
		/// notification. Because of that reset, the next assignment of true counts as a change and
		/// fires the event again. A change to false does nothing.
		/// </summary>
		private void OnEditedChanged()
		{
			if (this.isEdited)
			{
				var handler = ItemIsEdited;
				handler?.Invoke(this, this.IsEditedArgs);
				this.isEdited = false;
			}
		}
	}
}
