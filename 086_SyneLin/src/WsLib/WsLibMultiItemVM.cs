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
	/// The property grid of one library item that a multi-instance library service
	/// (<see cref="IDalWsLibMulti"/>) keeps open beside others: the item is opened from its init
	/// data, its parameters become grid rows (<see cref="WsLibPropertyItem"/>, or
	/// <see cref="CreateUnknownObject"/> for the kinds that the grid does not know), and each edit
	/// is validated by the service before the new data goes to <see cref="OnChangedActualData"/>.
	/// </summary>
	public class WsLibMultiItemVM : INotifyPropertyChanged, IDisposable
	{
		protected IDalWsLibMulti myDal;
		protected byte[] myInitData;
		protected IDictionary<int, IUnitData> myUnits;
		/// <summary>False: the item's picture is not asked for after a validation.</summary>
		protected bool myIsDrawing = true;
		protected LibItemDefine myDefine;
		protected LibItemData myActualData;
		private LibItemData myValidData;
		private Guid myLibId;
		private readonly List<IPropertyGridItem> myPropertyList = new List<IPropertyGridItem>();
		private double myPropertyGridWidth;
		private double myPropertyGridLabelWidth;
		private Scene2D myPicture;
		private string myMessage;

		public WsLibMultiItemVM(IDalWsLibMulti dalLib, byte[] initData, IDictionary<int, IUnitData> units)
		{
			myDal = dalLib;
			myInitData = initData;
			myUnits = units;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>The item's data as the last validation left it.</summary>
		public LibItemData ActualData => myActualData;

		/// <summary>The grid's rows, in the order of the item's definition.</summary>
		public IEnumerable<IPropertyGridItem> PropertyList => myPropertyList;

		public double PropertyGridWidth
		{
			get { return myPropertyGridWidth; }
			set { myPropertyGridWidth = value; OnPropertyChanged(nameof(PropertyGridWidth)); }
		}

		public double PropertyGridLabelWidth
		{
			get { return myPropertyGridLabelWidth; }
			set { myPropertyGridLabelWidth = value; OnPropertyChanged(nameof(PropertyGridLabelWidth)); }
		}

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

		/// <summary>
		/// Opens the item on the service and builds the rows on the data (on the definition's init
		/// data when it is null); the callback gets false when the service opened nothing.
		/// </summary>
		public void Initialize(Action<bool> callback, LibItemData data)
		{
			myDal.OpenLibItem(myInitData, define =>
			{
				if (define == null)
				{
					callback?.Invoke(false);
					return;
				}
				myDefine = define;
				myLibId = define.ItemId;
				myActualData = data ?? define.InitData.Clone();
				myDal.Validate(myLibId, true, myActualData, result =>
				{
					if (result?.ResData != null)
						myActualData = result.ResData;
					myValidData = myActualData.Clone();
					BuildProperties(result);
					AfterValidation(result);
					callback?.Invoke(true);
				});
			});
		}

		/// <summary>The same as <see cref="Initialize"/>, under the name other callers use.</summary>
		public void Refresh(Action<bool> callback, LibItemData data) => Initialize(callback, data);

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
			if (myLibId != Guid.Empty)
			{
				myDal.CloseLibItem(myLibId, b => { });
				myLibId = Guid.Empty;
			}
			myPropertyList.Clear();
		}

		public void CloseUC() => Dispose();

		/// <summary>
		/// A row changed its record (in the actual data): the changed data is validated; what the
		/// validation takes becomes the actual data and a copy of it goes to <see cref="OnChangedActualData"/>,
		/// otherwise the data goes back to what the last validation took and the rows show it.
		/// </summary>
		protected virtual void OnChangedData(DataRec changed)
		{
			if (myActualData == null)
				return;
			LibItemData newData = myActualData;
			myDal.Validate(myLibId, false, newData, result =>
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
			if (myIsDrawing)
				myDal.GetScene2D(myLibId, myActualData, scene => Picture = scene);
		}

		protected void OnPropertyChanged(string name)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
		}
	}
}
