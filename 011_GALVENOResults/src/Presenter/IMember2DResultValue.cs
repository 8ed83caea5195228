using System.Collections.Generic;

namespace GALVENO.Results.Presenter {
    /// <summary>
    /// Element results of one 2D member, keyed by element Id.
    /// </summary>
    public interface IMember2DResultValue {
        IDictionary<int, IElementResultValue> ElementResults { get; }
    }
}
