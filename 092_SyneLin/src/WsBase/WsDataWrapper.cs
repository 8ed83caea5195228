using System.Collections.Generic;
using Unity;
using SyneLin.Common;

namespace SyneLin.WsBase
{

	/// <summary>
	/// Save all Data structures 
	/// </summary>
	public partial class WsDataWrapper<D> where D : class
	{
		/// <summary>
		/// Keyed by collection ID, with at most one collection per ID.
		/// </summary>
		private Dictionary<string, IDiWrapperCollection> myWrapperCollections;
		/// <summary>
		/// Collects adds, deletes and modifications until PopDataChangedBox hands them over.
		/// </summary>
		DataChangedEventArg myDataChangedBox;//ulozeni zmen behem operace 

		/// <summary>
		/// Data stays null until Initialize. Units starts as the library set.
		/// </summary>
		public WsDataWrapper()
		{
			myWrapperCollections = new Dictionary<string, IDiWrapperCollection>();
			Context = new UnityContainer();
			Units = Common.Units.LibraryI;
			myDataChangedBox = new DataChangedEventArg();
		}

		/// <summary>
		/// Container Dependency Injection 
		/// </summary>
		public IUnityContainer Context { get; private set; }


		/// <summary>
		/// All ItemsStorage data
		/// </summary>
		public D Data { get; private set; }

		/// <summary>
		/// All Units definitions
		/// </summary>
		public IDictionary<int, IUnitData> Units { get; private set; }

		public virtual string GetProjectDescription()
		{
			return string.Empty;
		}

		/// <summary>A wrapper of data D takes its collections from the new data here.</summary>
		protected virtual void OnUpdateData(D data, bool unitTransform)
		{
		}

		#region Event
		public event DiCollectionChangedDelegate OnAnyChanged;
		public event DiCollectionChangedDelegate OnGeometryChanged;
        public event DiCollectionChangedDelegate OnDrawingChanged;
        public event DiCollectionChangedDelegate OnCalcOff;
		#endregion

		/// <summary>
		/// Vrati a vyprazdni DataChangedBox.  Je treba udrzovat aktualni
		/// OnDataChange->pridavat a mazat uloziste
		/// </summary>
		/// <returns></returns>
		public DataChangedEventArg PopDataChangedBox()
		{
			// Returns null rather than an empty box when nothing changed. Otherwise it hands over
			// the box and starts a new one, so each change is returned only once.
			if (myDataChangedBox.Changes.Count == 0)
				return null;

			DataChangedEventArg ret = myDataChangedBox;
			myDataChangedBox = new DataChangedEventArg();
			return ret;
		}

		public void Initialize(D dataInput, bool unitTransform)
		{
			// Data is assigned before OnUpdateData runs, so that method sees the new input.
			Data = dataInput;

			//jen client si potrebuje Units registrovat, redundantni 
			if (unitTransform)
				Context.RegisterInstance(Units);

			OnUpdateData(Data, unitTransform);
		}

		/// <summary>
		/// Indexed Collection
		/// </summary>
		/// <param name="id">div id</param>
		public IDiWrapperCollection this[string id]
		{
			get
			{
				IDiWrapperCollection ret;
				// An unknown id yields null instead of throwing.
				if (myWrapperCollections.TryGetValue(id, out ret))
					return ret;
				return null;
			}
		}

		/// <summary>
		/// Registruje wrapper kolekci v teto tride
		/// </summary>
		public void RegistreWrapperCollection(IDiWrapperCollection newCollection)
		{
			// A collection whose ID is already registered is ignored and gets no handler, so its
			// changes are never recorded.
			if (myWrapperCollections.ContainsKey(newCollection.ID))
				return;
			else
				myWrapperCollections.Add(newCollection.ID, newCollection);

			//pokud je zaregistrovana trida i nove informace se ukladaji
			newCollection.OnChanged += newCollection_OnChanged;
		}

        /// <summary>
        /// Provede se, pokud se zmeni nektera ze zaregistrovanych kolekci
        /// </summary>
        void newCollection_OnChanged(object sender, DiCollectionChangedArgs e)
        {
            // The sender must be an IDiWrapperCollection, or the cast throws. Any other action is
            // not recorded but still reaches OnDataChanged.
            IDiWrapperCollection senderCollection = (IDiWrapperCollection)sender;

			switch (e.Action)
            {
                case DiCollectionChangedArgs.eAction.New:
					myDataChangedBox.InsertAdd(senderCollection.ID, e.IdItem);
					break;
                case DiCollectionChangedArgs.eAction.Delete:
					myDataChangedBox.InsertDelete(senderCollection.ID, e.IdItem);
					break;
                case DiCollectionChangedArgs.eAction.Modify:
					myDataChangedBox.InsertModif(senderCollection.ID, e.IdItem);
					break;
            }

            // Runs after the change is recorded, so overrides can already see it in the box.
            OnDataChanged(senderCollection, e);
        }

        /// <summary>
        /// Provede se pri zmene nektere z registrovanych kolekci
        /// </summary>
        /// <param name="collection">sender</param>
        /// <param name="arg">event info</param>
        public virtual void OnDataChanged(IDiWrapperCollection collection, DiCollectionChangedArgs arg)
		{
		}

		#region Undo Redo Support

		/// <summary>
		/// Project Service delegate new/modify/delete item in storage to Undo/Red service
		/// </summary>
		/// <param name="ur"></param>
		public virtual void ConnectUndoRedo(IUrService ur)
		{
		}

		#endregion

		#region RaiseEventFcts
		/// <summary>
		/// fires OnAnyChanged
		/// </summary>
		public void RaiseAnyChanged(object sender, DiCollectionChangedArgs e)
		{
			// Does nothing when no handler is attached. The three Raise methods below behave the
			// same way.
			if (OnAnyChanged != null)
				OnAnyChanged(sender, e);
		}
		/// <summary>
		/// Fires OnGeometryChanged
		/// </summary>
		public void RaiseGeometryChanged(object sender, DiCollectionChangedArgs e)
		{
			if (OnGeometryChanged != null)
				OnGeometryChanged(sender, e);
		}
        public void RaiseDrawingChanged(object sender, DiCollectionChangedArgs e)
        {
            if (OnDrawingChanged != null)
                OnDrawingChanged(sender, e);
        }
        public void RaiseCalcOff(object sender, DiCollectionChangedArgs e)
        {
            if (OnCalcOff != null)
                OnCalcOff(sender, e);
        }
        #endregion
    }
}
