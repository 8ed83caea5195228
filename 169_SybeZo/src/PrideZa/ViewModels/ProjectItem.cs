/*
 * Wraps model items (substructures and connection points) as bindable tree nodes for a project
 * view, and holds shared commands and small result-row types. The ProjectItem constructor builds
 * child nodes for a substructure from its connection points. A later Initialize call takes loosely
 * typed data and picks a DoInit overload by its runtime type. That overload fills the connection
 * data, result rows and messages and returns an image path, which Initialize then loads.
 * ProjectItemCommands is a static hub whose RaiseCanExecuteChanged refreshes the commands
 * registered on its composite commands.
 */
using GALVENO;
using CI.DataModel;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;
using ConModeler.Data;
using PrideZa.Modules;
using PrideZa.Store.States;
using PrideZa.Structure.Presentation.ResultsData;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace PrideZa.ViewModels
{
	public class ProjectItem : BindableBase
	{
		/// <summary>
		/// UniqueIdFormat joins id, name, runtime type name and the IsUnderParent flag. GetUniqueID
		/// always passes False as the flag, so it matches an item's UniqueID only when that item is
		/// not under a parent and its Name comes from Data.Name.
		/// </summary>
		private const string UniqueIdFormat = "{0}_{1}_{2}_{3}";
		private const string DefaultImageUri = "pack://application:,,,/SybeZo;component/Resources/ProjectItem.png";
		private const string ConnectionCheckLabel = "Check";
		private const string ConnectionPlatesLabel = "Plates{0}";
		private const string BucklingLabel = "Buckling";
		private const string MemberCheckLabel = "Member check";
		private const string MemberPlatesLabel = "Member plates{0}";

		/// <summary>
		/// Set only by the two typed DoInit overloads; once true, Initialize ignores further calls
		/// unless force is passed.
		/// </summary>
		private bool isInitialized;
		private ImageSource imageSource;
		private IEnumerable resultsData;
		private IEnumerable messageData;
		private string name;
		private bool isReadOnly;

		public ProjectItem(IModelItem modelItem)
		{
			Data = modelItem;
			IsReadOnly = false;

			// Each visible connection point of a substructure becomes a child node, and its
			// IsInSubStructure flag is copied into IsUnderParent. Any other item gets null
			// ModelItems rather than an empty list.
			if (Data is ISubStructure subStructure)
				ModelItems = ((IEnumerable<IConnectionPoint>)subStructure.ConnectionPoints.Items)
					.Where(IsVisibleConnectionPoint)
					.Select(item =>
					{
						ProjectItem projectItem = new ProjectItem(item);
						projectItem.IsUnderParent = item.IsInSubStructure;
						return projectItem;
					})
					.ToList();
			else
				ModelItems = null;

			IsConfigured = true;
		}

		public ConnData ConnectionData { get; private set; }
		public IModelItem Data { get; }
		public string DefaultName { get; set; }
		public int Id => Data?.Id ?? 0;
		public ImageSource ImageSource
		{
			get => imageSource;
			set => SetProperty(ref imageSource, value);
		}
		public bool IsReadOnly
		{
			get => isReadOnly;
			set => SetProperty(ref isReadOnly, value);
		}
		public bool IsConfigured { get; set; }
		public bool IsUnderParent { get; set; }
		public SelectedItemType ItemGroup
		{
			get
			{
				// A connection point that sits inside a substructure is grouped with structures,
				// so it is listed under its parent rather than with loose connection points.
				if (ItemType == SelectedItemType.ConnectionPoint)
					return IsUnderParent ? SelectedItemType.Structure : SelectedItemType.ConnectionPoint;

				return ItemType;
			}
		}
		/// <summary>
		/// Recomputed on every read from Data's runtime type; IConnectionPoint is tested first, so
		/// an object implementing both interfaces counts as a connection point.
		/// </summary>
		public SelectedItemType ItemType => GetSelectedItemType(Data);
		public IList<ProjectItem> ModelItems { get; }
		public string Name
		{
			get
			{
				// The name is cached lazily, falling back to DefaultName when Data.Name is empty.
				// After caching, later changes to Data.Name are not seen. While both names are
				// empty, the lookup is repeated on every read.
				if (string.IsNullOrEmpty(name))
					name = string.IsNullOrEmpty(Data.Name) ?
						DefaultName :
						Data.Name;
				return name;
			}
			set
			{
				// The setter writes through to the model and raises its change notice; setting
				// null or empty clears the cache, so the next read falls back again.
				SetProperty(ref name, value);
				Data.Name = value;
				Data.OnChanged();
			}
		}
		public IEnumerable ResultsData
		{
			get => resultsData;
			internal set => SetProperty(ref resultsData, value);
		}
		public IEnumerable MessageData
		{
			get => messageData;
			internal set => SetProperty(ref messageData, value);
		}

		/// <summary>
		/// For example, Id 5, Name "A", a data type named Foo and IsUnderParent true give
		/// "5_A_Foo_True".
		/// </summary>
		public string UniqueID => string.Format(UniqueIdFormat, Id, Name, Data.GetType().Name, IsUnderParent.ToString());

		public static SelectedItemType GetSelectedItemType(IModelItem input)
		{
			if (input is IConnectionPoint)
				return SelectedItemType.ConnectionPoint;

			if (input is ISubStructure)
				return SelectedItemType.Structure;

			return SelectedItemType.Unknown;
		}

		public static string GetUniqueID(IModelItem input) => string.Format(UniqueIdFormat, input.Id, input.Name, input.GetType().Name, false.ToString());

		/// <summary>
		/// Because itemData is dynamic, the DoInit overload is bound at run time. Data of any type
		/// other than the two known ones reaches the object overload, which returns empty, leaves
		/// isInitialized false and ends with the default image. Force skips both the
		/// already-initialized check and the null Data check.
		/// </summary>
		public void Initialize(dynamic itemData, bool force = false)
		{
			if (!force && (isInitialized || Data == null))
				return;

			if (itemData == null)
				return;

			string imageFile = DoInit(itemData);
			// OnLoad reads the whole file, so the file is not kept open, and IgnoreImageCache
			// re-reads a file overwritten at the same path. Freeze lets the image be used from
			// other threads.
			if (!string.IsNullOrEmpty(imageFile) && File.Exists(imageFile))
			{
				try
				{
					var source = new BitmapImage();
					source.BeginInit();
					source.UriSource = new Uri(imageFile);
					source.CacheOption = BitmapCacheOption.OnLoad;
					source.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
					source.EndInit();
					source.Freeze();

					ImageSource = source;
				}
				catch (Exception)
				{
					if (ImageSource == null)
						ImageSource = new BitmapImage(new Uri(DefaultImageUri, UriKind.RelativeOrAbsolute));
				}
				// Once an image file exists, a decode failure leaves the previous picture in place;
				// only an item with no picture yet falls back to the default one.
				return;
			}
			// With no path or no file on disk, the default image replaces any picture already
			// shown.
			Uri relative = new Uri(DefaultImageUri, UriKind.RelativeOrAbsolute);
			ImageSource = new BitmapImage(relative);
		}

		private static bool IsVisibleConnectionPoint(IConnectionPoint connectionPoint)
		{
			// Connection points outside a substructure are always shown; those inside one are
			// hidden when they contain concrete material.
			if (!connectionPoint.IsInSubStructure)
				return true;

			List<Type> materialTypes = new List<Type> { typeof(IMatConcrete) };
			return !ModelItemHelper.ContainsMaterial(materialTypes, connectionPoint);
		}

		private string DoInit(ProjItemConnectionData data)
		{
			if (data == null)
				return string.Empty;

			// Every field is replaced from the data, so a null ResultsData or MessageData in it
			// clears what was shown before.
			ConnectionData = data.ConnectionData;
			string image = data.ImageFile;
			ResultsData = data.ResultsData;
			MessageData = data.MessageData;

			isInitialized = true;
			return image;
		}

		private string DoInit(ProjItemMemberData data)
		{
			if (data == null)
				return string.Empty;

			// Rows are added in a fixed order: connection check, connection plates, buckling,
			// member check, member plates. Only flagged groups appear, so a result with only
			// HasBuckling gives a single row. With null SummaryResults, ResultsData is left
			// unchanged, and MessageData is never touched here.
			List<object> list = new List<object>();

			SummaryResults results = data.SummaryResults;

			if (results != null)
			{
				if (results.HasConnectionCheck)
				{
					list.Add(new CheckInfoViewModel { Name = ConnectionCheckLabel, Info = results.ConnectionCheck });
					// The format puts a newline after the word, giving "Plates" followed by
					// Environment.NewLine.
					list.Add(new PlatesInfoViewModel { Name = string.Format(ConnectionPlatesLabel, Environment.NewLine), Info = results.ConnectionPlates });
				}

				if (results.HasBuckling)
				{
					list.Add(new BucklingInfoViewModel { Name = BucklingLabel, Value = results.BucklingFactor });
				}

				if (results.HasMemberCheck)
				{
					list.Add(new CheckInfoViewModel { Name = MemberCheckLabel, Info = results.MemberCheck });
					list.Add(new PlatesInfoViewModel { Name = string.Format(MemberPlatesLabel, Environment.NewLine), Info = results.MemberPlates });
				}

				ResultsData = list;
			}

			isInitialized = true;
			return data.ImageFile;
		}

		/// <summary>
		/// Catches every other runtime type so the dynamic call always finds an overload.
		/// </summary>
		private string DoInit(object data) => string.Empty;
	}

	/// <summary>
	/// Value receives SummaryResults.BucklingFactor in the member DoInit, and the internal setters
	/// mean only this assembly fills these rows.
	/// </summary>
	internal sealed class BucklingInfoViewModel
	{
		public double Value { get; internal set; }
		public string Name { get; internal set; }
		public string Tooltip { get; internal set; }
	}

	internal static class ProjectItemCommands
	{
		public static CompositeCommand OpenCommand = new CompositeCommand();
		public static CompositeCommand ResetCommand = new CompositeCommand();
		public static CompositeCommand CalculateCommand = new CompositeCommand();
		public static CompositeCommand SynchronizeCommand = new CompositeCommand();
		public static CompositeCommand DeleteCommand = new CompositeCommand();
		public static CompositeCommand ProjectSettingsCommand = new CompositeCommand();

		/// <summary>
		/// Only registered commands deriving from DelegateCommandBase are refreshed; OfType
		/// silently skips any other ICommand.
		/// </summary>
		public static void RaiseCanExecuteChanged()
		{
            RaiseCanExecuteChanged(OpenCommand.RegisteredCommands);
            RaiseCanExecuteChanged(ResetCommand.RegisteredCommands);
            RaiseCanExecuteChanged(CalculateCommand.RegisteredCommands);
            RaiseCanExecuteChanged(SynchronizeCommand.RegisteredCommands);
            RaiseCanExecuteChanged(DeleteCommand.RegisteredCommands);
            RaiseCanExecuteChanged(ProjectSettingsCommand.RegisteredCommands);
        }

		private static void RaiseCanExecuteChanged(IList<ICommand> commands)
		{
			foreach (DelegateCommandBase command in commands.OfType<DelegateCommandBase>())
            {
                command.RaiseCanExecuteChanged();
            }
        }
	}

	internal sealed class PlatesInfoViewModel
	{
		public PlateResultData Info { get; internal set; }
		public string Name { get; internal set; }
	}

    internal sealed class CheckInfoViewModel
    {
        public AnalysisItemData Info { get; internal set; }
        public string Name { get; internal set; }
    }

    public class ProjectRecord
	{
		public System.DateTime Modified { get; set; }
		public System.DateTime Created { get; set; }
        public CountryCode Code { get; set; }
		public string Path { get; set; }
	}
}
