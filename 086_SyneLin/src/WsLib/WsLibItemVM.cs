using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CI.SceneDrw2D;
using SyneLin.Common;
using SyneLin.Controls.PropertyGrid;

namespace SyneLin.WsLib
{
	/// <summary>
	/// The property grid of the one library item that a library service (<see cref="IDalLibModel"/>)
	/// keeps open, as the editors' item dialogs show it: the item is opened from its init data, its
	/// parameters become grid rows (<see cref="WsLibPropertyItem"/>, or <see cref="CreateUnknownObject"/>
	/// for the kinds that the grid does not know), and each edit is validated by the service before
	/// the new data goes to <see cref="OnChangedActualData"/>. <see cref="WsLibMultiItemVM"/> is the
	/// same over a service that keeps several items open.
	/// </summary>
	public class WsLibItemVM : INotifyPropertyChanged, IDisposable
	{
		protected IDalLibModel myDalLib;
		protected IDictionary<int, IUnitData> myUnits;
		/// <summary>False: the item's picture is not asked for after a validation.</summary>
		protected bool myIsDrawing = true;
		protected LibItemDefine myDefine;
		protected LibItemData myActualData;
		private LibItemData myValidData;
		/// <summary>The data as it stood when the editing started; a cancel goes back to it.</summary>
		private LibItemData myEditStartData;
		private readonly List<IPropertyGridItem> myPropertyList = new List<IPropertyGridItem>();
		private Scene2D myPicture;
		private string myMessage;

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>The item's data as the last validation left it.</summary>
		public LibItemData ActualData => myActualData;

		/// <summary>The grid's rows, in the order of the item's definition.</summary>
		public IEnumerable<IPropertyGridItem> PropertyList => myPropertyList;

		/// <summary>The item's picture for its actual data (none while drawing is off).</summary>
		public Scene2D Picture
		{
			get { return myPicture; }
			private set { myPicture = value; OnPropertyChanged(nameof(Picture)); }
		}

		/// <summary>The message of the last validation that failed (null while the data holds).</summary>
		public string Message
		{
			get { return myMessage; }
			private set { myMessage = value; OnPropertyChanged(nameof(Message)); }
		}

		/// <summary>Called with the item's data after each edit that the validation took.</summary>
		public virtual void OnChangedActualData(LibItemData newData)
		{
		}

		/// <summary>
		/// Makes the row of a parameter whose kind the grid does not know; none by default, so the
		/// row is left out.
		/// </summary>
		public virtual IPropertyGridItem CreateUnknownObject(DefineRec item, DataRec data, string cat, DataRec filter, IDictionary<int, IUnitData> units, Action<DataRec> action)
		{
			return null;
		}

		/// <summary>The dialog's OK: the edited data stands, and the next edit starts from it.</summary>
		public virtual void OnOK()
		{
			OnEditStart();
		}

		/// <summary>The dialog's cancel: the data goes back to what it was when the editing started.</summary>
		public virtual void OnCancel()
		{
			if (myEditStartData == null)
				return;
			RestoreDefaultFromCss(myEditStartData);
		}

		/// <summary>Whether the dialog may take OK: while the last validation held.</summary>
		public virtual bool CanActionOK()
		{
			return Message == null;
		}

		/// <summary>
		/// Opens the item on the service and builds the rows on the data (on the definition's init
		/// data when it is null); the callback gets false when the service opened nothing.
		/// </summary>
		public void Initialize(IDalLibModel dalLib, byte[] initData, IDictionary<int, IUnitData> units, LibItemData data, Action<bool> callback)
		{
			myDalLib = dalLib;
			myUnits = units;
			myDalLib.OpenLibItem(initData, define =>
			{
				if (define == null)
				{
					callback?.Invoke(false);
					return;
				}
				myDefine = define;
				myActualData = data ?? define.InitData.Clone();
				myDalLib.Validate(true, myActualData, result =>
				{
					if (result?.ResData != null)
						myActualData = result.ResData;
					myValidData = myActualData.Clone();
					OnEditStart();
					BuildProperties(result);
					AfterValidation(result);
					callback?.Invoke(true);
				});
			});
		}

		/// <summary>The editing starts (again) from the actual data: a cancel later goes back to it.</summary>
		public void OnEditStart()
		{
			myEditStartData = myActualData?.Clone();
		}

		/// <summary>
		/// The item takes the given (default) data: it is validated, shown in the rows and handed to
		/// <see cref="OnChangedActualData"/>.
		/// </summary>
		public void RestoreDefaultFromCss(LibItemData defaultData)
		{
			if (defaultData == null)
				return;
			myActualData = defaultData.Clone();
			OnChangedData(null);
		}

		/// <summary>Shows the actual data's values again in every row.</summary>
		public void RefreshAll()
		{
			foreach (var row in myPropertyList.OfType<WsLibPropertyItem>())
				row.UpdateData(myActualData?.FindData(row.Id));
			OnPropertyChanged(nameof(PropertyList));
		}

		/// <summary>Closes the item on the service and drops the rows.</summary>
		public void Dispose()
		{
			if (myDefine != null)
			{
				myDalLib.CloseLibItem(b => { });
				myDefine = null;
			}
			myPropertyList.Clear();
		}

		public void CloseUC() => Dispose();

		/// <summary>Asks the service for the item's picture of the actual data, while drawing is on.</summary>
		protected virtual void GoGetPicture()
		{
			if (myDalLib != null && myIsDrawing)
				myDalLib.GetScene2D(OnPictureChanged);
		}

		protected void OnPictureChanged(Scene2D scene)
		{
			Picture = scene;
		}

		/// <summary>
		/// A row changed its record (in the actual data): the changed data is validated; what the
		/// validation takes becomes the actual data and a copy of it goes to <see cref="OnChangedActualData"/>,
		/// otherwise the data goes back to what the last validation took and the rows show it.
		/// </summary>
		protected virtual void OnChangedData(DataRec changed)
		{
			if (myActualData == null || myDalLib == null)
				return;
			LibItemData newData = myActualData;
			myDalLib.Validate(false, newData, result =>
			{
				if (result != null && !result.Result)
				{
					myActualData = myValidData?.Clone();
					Message = result.Message;
					RefreshAll();
					return;
				}
				myActualData = result?.ResData ?? newData;
				myValidData = myActualData.Clone();
				Message = null;
				RefreshAll();
				ApplyStates(result);
				AfterValidation(result);
				// The owner gets a copy of its own: the rows go on editing the grid's data.
				OnChangedActualData(myValidData.Clone());
			});
		}

		private void BuildProperties(ValidateResult result)
		{
			myPropertyList.Clear();
			string category = null;
			foreach (DefineRec def in myDefine.Define)
			{
				TypeValue kind = WsLibPropertyItem.ParseType(def);
				if (kind == TypeValue.Header)
					category = def.Header;
				DataRec data = myActualData.FindData(def.Id);
				IPropertyGridItem row;
				if (kind == TypeValue.Unknown)
				{
					DataRec filter = null;
					result?.Filtering?.TryGetValue(def.Id, out filter);
					row = CreateUnknownObject(def, data, category, filter, myUnits, OnChangedData);
				}
				else
				{
					row = new WsLibPropertyItem(def, data, category, myUnits, OnChangedData);
				}
				if (row != null)
					myPropertyList.Add(row);
			}
			ApplyStates(result);
			OnPropertyChanged(nameof(PropertyList));
		}

		/// <summary>Hides and locks the rows as the validation says.</summary>
		private void ApplyStates(ValidateResult result)
		{
			if (result == null)
				return;
			foreach (var row in myPropertyList.OfType<WsLibPropertyItem>())
			{
				row.Show = !(result.UnVisibility.TryGetValue(row.Id, out bool? hidden) && hidden == true);
				if (result.Enabled.TryGetValue(row.Id, out bool? enabled))
					row.CanWrite = enabled == true;
			}
		}

		private void AfterValidation(ValidateResult result)
		{
			if (result != null && !result.Result)
				Message = result.Message;
			GoGetPicture();
		}

		protected void OnPropertyChanged(string name)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
		}
	}
}
