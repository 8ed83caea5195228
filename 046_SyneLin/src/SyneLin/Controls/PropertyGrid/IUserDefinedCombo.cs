namespace SyneLin.Controls.PropertyGrid
{
    using System.Collections.Generic;

    /// <summary>
    /// An item whose value is picked from a list, in a <see cref="UserDefinedCombo"/>.
    /// </summary>
    public interface IUserDefinedCombo
    {
        IEnumerable<object> ArrayItems { get; }
    }
}
