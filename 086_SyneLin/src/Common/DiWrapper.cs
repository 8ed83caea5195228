using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using Unity;

namespace SyneLin.Common
{
    /// <summary>
    /// Editable wrapper over one data item of type T. A derived wrapper gives the item's id and copy;
    /// its setters write <see cref="myValue"/> and call <see cref="ManageChange"/> (or its other
    /// names), which drops temporary data, reports the modification to the holding collection and
    /// raises PropertyChanged.
    /// </summary>
    public abstract class DiWrapper<T> : DiWrapper_Base, IDiWrapper, INotifyPropertyChanged where T : class
    {
        /// <summary>
        /// The unit number (<see cref="DiWrapper_Base.getUnit"/>) of each of the item's values shown in
        /// units, by property name; one table for all wrappers of T, filled by the first of them.
        /// </summary>
        protected static Dictionary<string, int> myUnitPropertyTable;

        protected T myValue;

        /// <summary>A copy of the item as its collection last took it (<see cref="CloneSource"/>).</summary>
        private T mySource;

        public DiWrapper(IUnityContainer unity)
        {
            Container = unity;
        }

        public IUnityContainer Container { get; private set; }

        public IUnityContainer Unity => Container;

        /// <summary>The container where the collections of the item's siblings are registered by name.</summary>
        public IUnityContainer Context => Container;

        public IDiWrapperCollection Parent { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public abstract int GetID(T from);

        public abstract void SetID(T to, int id);

        public abstract void Copy(T from, T to);

        public int Id
        {
            get { return myValue == null ? 0 : GetID(myValue); }
            set { SetID(myValue, value); }
        }

        public T GetReal()
        {
            return myValue;
        }

        /// <summary>The wrapped data item (the same as <see cref="GetData"/>).</summary>
        public object Value => myValue;

        public object GetData()
        {
            return myValue;
        }

        object IDiWrapper.GetReal()
        {
            return myValue;
        }

        /// <summary>
        /// Sets the wrapped item and the collection that holds it; with setId the item takes the id.
        /// </summary>
        public virtual void SetDataAndParents(T data, int id, IDiWrapperCollection parent, bool setId)
        {
            myValue = data;
            Parent = parent;
            if (setId)
                SetID(myValue, id);
            KeepSource();
        }

        /// <summary>Copies every field of the item, so the target holds the same values.</summary>
        protected void CopyBase(T from, T to)
        {
            for (System.Type type = from.GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    field.SetValue(to, field.GetValue(from));
            }
        }

        /// <summary>Sets the wrapper on the item with the id, in the collection (null: outside any).</summary>
        public void Initialize(T data, int id, IDiWrapperCollection parent)
        {
            SetDataAndParents(data, id, parent, true);
        }

        /// <summary>The same, where the caller says whether the item takes the id.</summary>
        public void Initialize(T data, int id, IDiWrapperCollection parent, bool setId)
        {
            SetDataAndParents(data, id, parent, setId);
        }

        /// <summary>A copy of the item, that the wrapper and its callers don't share.</summary>
        public T CloneValue()
        {
            T copy = (T)System.Activator.CreateInstance(typeof(T));
            Copy(myValue, copy);
            return copy;
        }

        /// <summary>
        /// A copy of the item as its collection last took it: a change's AfterModify (which
        /// <see cref="CanUpdate"/> runs) compares it with the changed item.
        /// </summary>
        public T CloneSource()
        {
            if (mySource == null)
                return CloneValue();
            T copy = (T)System.Activator.CreateInstance(typeof(T));
            Copy(mySource, copy);
            return copy;
        }

        /// <summary>Takes the item as it now stands as the one its collection holds.</summary>
        public void KeepSource()
        {
            mySource = myValue == null ? null : CloneValue();
        }

        /// <summary>Hands the item to the collection that holds it, to be stored.</summary>
        public void WriteToSource()
        {
            CanUpdate();
        }

        /// <summary>Copies the other wrapper's item into this one's, keeping this id.</summary>
        public virtual void CopyFull(IDiWrapper from)
        {
            int id = Id;
            Copy((T)from.GetData(), myValue);
            SetID(myValue, id);
        }

        public virtual void AfterAdd()
        {
        }

        public virtual void AfterModify()
        {
        }

        public virtual void BeforeDelete()
        {
        }

        /// <summary>
        /// Data that a wrapper derives from its item and keeps until a change of the item drops it
        /// (its setters set it to null).
        /// </summary>
        public object TemporaryData { get; set; }

        /// <summary>Drops data derived from the item; called on each change.</summary>
        protected virtual void ClearTempData()
        {
        }

        /// <summary>
        /// Set by each change (after the change is handed on), cleared by the next
        /// <see cref="CanUpdate"/>: a wrapper's Commit hands such a change on again inside a recorded
        /// transaction.
        /// </summary>
        public bool IsChanged { get; private set; }

        public void CanUpdate()
        {
            IsChanged = false;
            if (Parent != null)
                Parent.UpdateItem(Id);
            KeepSource();
        }

        /// <summary>Tells bound views that every property may have changed.</summary>
        public virtual void Refresh()
        {
            RaisePropertyChanged(null);
        }

        /// <summary>A copy of the text, so that the item and its callers share no string.</summary>
        protected static string CopyString(string text)
        {
            return text == null ? null : string.Copy(text);
        }

        protected void ManageChange(string propertyName = null)
        {
            ClearTempData();
            CanUpdate();
            IsChanged = true;
            RaisePropertyChanged(propertyName);
        }

        protected void OnValueChanged(string propertyName = null)
        {
            ManageChange(propertyName);
        }

        protected void ChangedOn(string propertyName = null)
        {
            ManageChange(propertyName);
        }

        protected void SavePropertyChange(string propertyName = null)
        {
            ManageChange(propertyName);
        }

        /// <summary>Hands the item to the collection that holds it, to be stored.</summary>
        protected void Save()
        {
            CanUpdate();
        }

        protected void CommitChanges(string propertyName = null)
        {
            ManageChange(propertyName);
        }

        protected void OnScalarChanged(string propertyName = null)
        {
            ManageChange(propertyName);
        }

        protected void OnMemberChanged(string propertyName = null)
        {
            ManageChange(propertyName);
        }

        protected void RaisePropertyChanged(string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>The units the item's library values are shown in (101's BeamVM, OpCommandVM and DissipativeItemVM hand them to the item's library command).</summary>
        public IDictionary<int, IUnitData> Unit => Units.LibraryI;

        /// <summary>
        /// The item takes the values of the data (an item of its kind); the caller then tells the
        /// change with <see cref="CanUpdate"/> (101's editor rewrites a bolt assembly and the code setup so).
        /// </summary>
        public void RewriteFrom(object data)
        {
            Copy((T)data, myValue);
        }
    }
}
