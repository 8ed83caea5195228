using System;
using System.Collections.Generic;

namespace SyneLin.Common
{
    /// <summary>
    /// Settings wrapper of a task or view: its settings stand as named properties
    /// (<see cref="GetProperty{X}"/>, <see cref="SetProperty{X}"/>) beside the data contract T. A
    /// change raises OnChanged, OnClientChange and OnWrapperChanged, and, once the wrapper is
    /// registered with an undo/redo service, is recorded there unless its name is in
    /// <see cref="myStopUndoProperties"/>.
    /// </summary>
    public class UrClientComplex<T> : IUrClient where T : class, new()
    {
        /// <summary>Names of properties whose changes are never recorded for undo.</summary>
        protected static List<string> myStopUndoProperties;

        private readonly Dictionary<string, object> myProperties = new Dictionary<string, object>();
        private IUrService myService;
        private bool myRecord;

        public UrClientComplex(UrClientType type)
        {
            ClientType = type;
            Data = new T();
        }

        public UrClientType ClientType { get; private set; }

        public T Data { get; set; }

        public event UrClientComplexChangedProperty OnChanged;

        public event UrClientComplexChangedProperty OnWrapperChanged;

        public UrClientComplexChangedProperty OnClientChange { get; set; }

        public bool IsPropertyMissing(string key) => !myProperties.ContainsKey(key);

        /// <summary>The property's value; the type's default while it is missing.</summary>
        public X GetProperty<X>(string key)
        {
            object value;
            return myProperties.TryGetValue(key, out value) && value is X ? (X)value : default(X);
        }

        public void SetProperty<X>(string key, X value)
        {
            bool missing = IsPropertyMissing(key);
            object old = missing ? null : myProperties[key];
            if (!missing && Equals(old, value))
                return;
            myProperties[key] = value;
            if (myService != null && myRecord && (myStopUndoProperties == null || !myStopUndoProperties.Contains(key)))
                myService.Record(this, key, old, missing, value);
            RaiseChanged(key, typeof(X), old, value);
        }

        void IUrClient.ConnectUndoRedo(IUrService service, bool record)
        {
            myService = service;
            myRecord = record;
        }

        void IUrClient.RestoreProperty(string key, object value, bool missing)
        {
            object old;
            myProperties.TryGetValue(key, out old);
            if (missing)
                myProperties.Remove(key);
            else
                myProperties[key] = value;
            RaiseChanged(key, value?.GetType() ?? old?.GetType(), old, value);
        }

        private void RaiseChanged(string key, Type type, object oldValue, object newValue)
        {
            OnChanged?.Invoke(this, key, type, oldValue, newValue);
            OnClientChange?.Invoke(this, key, type, oldValue, newValue);
            OnWrapperChanged?.Invoke(this, key, type, oldValue, newValue);
        }

        /// <summary>
        /// The data contract with the settings as they stand now: each property that is set is
        /// written into the contract's property of the same name (a wrapper's keys are spelled as
        /// the properties they back); the others keep what the contract holds.
        /// </summary>
        public T GetValue()
        {
            foreach (KeyValuePair<string, object> pair in myProperties)
            {
                var property = typeof(T).GetProperty(pair.Key);
                if (property != null && property.CanWrite && (pair.Value == null ? !property.PropertyType.IsValueType : property.PropertyType.IsInstanceOfType(pair.Value)))
                    property.SetValue(Data, pair.Value, null);
            }
            return Data;
        }

        /// <summary>The value of the property that the expression names (its name is the key).</summary>
        public X GetProperty<X>(System.Linq.Expressions.Expression<Func<X>> property) => GetProperty<X>(PropertyKey(property));

        /// <summary>Sets the property that the expression names (its name is the key).</summary>
        public void SetProperty<X>(System.Linq.Expressions.Expression<Func<X>> property, X value) => SetProperty(PropertyKey(property), value);

        private static string PropertyKey<X>(System.Linq.Expressions.Expression<Func<X>> property) => ((System.Linq.Expressions.MemberExpression)property.Body).Member.Name;
    }
}
