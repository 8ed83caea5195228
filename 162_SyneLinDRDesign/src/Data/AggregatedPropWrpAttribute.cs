using System;

namespace SyneLin.DRDesign.Data
{
    /// <summary>
    /// Marks a property of a command's data that holds data of its own, naming (separated by
    /// commas) the parameter interface, the wrapper and the parameter class the property is shown
    /// through.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class AggregatedPropWrpAttribute : Attribute
    {
        public AggregatedPropWrpAttribute(string typeNames)
        {
        }
    }
}
