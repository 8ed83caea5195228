using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.WsLib
{
    /// <summary>
    /// What the validation of a library item's parameters gives back: whether they hold, the
    /// message, the item's data as validation left it, and per parameter number what is hidden,
    /// enabled, valid and how its choices are filtered.
    /// </summary>
    [DataContract, Serializable]
    public class ValidateResult
    {
        /// <summary>True while the parameters hold.</summary>
        [DataMember]
        public bool Result { get; set; } = true;

        /// <summary>The message of the validation (an error where <see cref="Result"/> is false).</summary>
        [DataMember]
        public string Message { get; set; }

        /// <summary>The item's data after validation.</summary>
        [DataMember]
        public LibItemData ResData { get; set; }

        /// <summary>Parameter number: true where the parameter is hidden.</summary>
        [DataMember]
        public Dictionary<int, bool?> UnVisibility { get; set; } = new Dictionary<int, bool?>();

        /// <summary>Parameter number: whether it is enabled (null: read only).</summary>
        [DataMember]
        public Dictionary<int, bool?> Enabled { get; set; } = new Dictionary<int, bool?>();

        /// <summary>Parameter number: false where its value is wrong, null where it holds.</summary>
        [DataMember]
        public Dictionary<int, bool?> Results { get; set; } = new Dictionary<int, bool?>();

        /// <summary>Parameter number: the filter of its choices, as a record of its value (the grid's rows read it through DataWrapper).</summary>
        [DataMember]
        public Dictionary<int, DataRec> Filtering { get; set; } = new Dictionary<int, DataRec>();

        /// <summary>Hides (or shows) a parameter.</summary>
        public void SetUnVisibility(int id, bool unVisible = true)
        {
            UnVisibility[id] = unVisible;
        }

        /// <summary>Sets the filter of a parameter's choices.</summary>
        public void SetFiltering<T>(int id, T filter)
        {
            Filtering[id] = new DataRec { Id = id, DefineId = id, Type = typeof(T).Name, TypeName = typeof(T).FullName, TypeValue = TypeValue.XSPECIAL, Data = SyneLin.Common.DataSerializer.WriteBIN(filter, typeof(T)) };
        }

        /// <summary>Fails the validation with the message.</summary>
        public void SetErrorMessage(string message)
        {
            Result = false;
            Message = message;
        }

        /// <summary>Fails the validation and adds the message unless it is there already.</summary>
        public void AddOnceError(string message)
        {
            Result = false;
            if (string.IsNullOrEmpty(Message))
                Message = message;
            else if (!Message.Contains(message))
                Message = Message + Environment.NewLine + message;
        }

        /// <summary>The items of the result, in the order they were added.</summary>
        public List<ValidateResultItem> Items { get; } = new List<ValidateResultItem>();

        /// <summary>Adds an item to the result.</summary>
        public void Add(ValidateResultItem item)
        {
            Items.Add(item);
        }

        /// <summary>Adds a check's outcome: a failed check fails the whole result.</summary>
        public void Add(bool result)
        {
            Result = Result && result;
        }
    }
}
