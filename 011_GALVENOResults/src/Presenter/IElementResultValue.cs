using System.Collections.Generic;

namespace GALVENO.Results.Presenter {
    /// <summary>
    /// Node results of one element, keyed by node Id.
    /// </summary>
    public interface IElementResultValue {
        IDictionary<int, INodeResult> NodeResults { get; }
    }
}
