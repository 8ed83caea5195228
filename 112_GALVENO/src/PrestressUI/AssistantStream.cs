using System;

namespace GALVENO.PrestressUI
{
    /// <summary>internal class stores data of assistant</summary>
    internal class AssistantStream
    {
        /// <summary>name of assistant</summary>
        internal string Name { get => name; set => name = value; }
        string name;

        /// <summary>type of assistant</summary>
        internal string Type { get => type; set => type = value; }
        string type;

        /// <summary>date of assistant</summary>
        internal DateTime Date { get => date; set => date = value; }
        DateTime date;
    }
}
