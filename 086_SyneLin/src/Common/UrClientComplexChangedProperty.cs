using System;

namespace SyneLin.Common
{
    /// <summary>A property of an undo/redo client changed from the old value to the new one.</summary>
    public delegate void UrClientComplexChangedProperty(object sender, string propName, Type propType, object oldValue, object newValue);
}
