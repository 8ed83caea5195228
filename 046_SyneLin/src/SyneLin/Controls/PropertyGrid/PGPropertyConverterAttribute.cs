namespace SyneLin.Controls.PropertyGrid
{
    using System;

    /// <summary>
    /// Tells the property grid how a row that picks from a list shows its choices: the member
    /// shown, the member taken as the value and the member the choices are sorted by.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class PGPropertyConverterAttribute : Attribute
    {
        /// <summary>Gets or sets the path of the member shown for a choice.</summary>
        public string DisplayMemberPath { get; set; }

        /// <summary>Gets or sets the path of the member taken as the row's value.</summary>
        public string ValueMemberPath { get; set; }

        /// <summary>Gets or sets the path of the member the choices are sorted by.</summary>
        public string SortMemberPath { get; set; }
    }
}
