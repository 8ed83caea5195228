/*
 * Two result holders for presenting: one maps int keys to node results for an element, the other
 * maps int keys to element results for a 2D member. The dictionaries are made in the constructors
 * and can't be replaced, so callers fill them in place.
 */
using System.Collections.Generic;
using GALVENO.Results.Presenter;

namespace GALVENO.Results.Presenter {
    public class ElementResultValue : IElementResultValue {
        public ElementResultValue() {
            this.NodeResults = new Dictionary<int, INodeResult>();
        }

        public IDictionary<int, INodeResult> NodeResults { get; private set; }
    }

    public class Member2DResultValue : IMember2DResultValue {
        public Member2DResultValue() {
            this.ElementResults = new Dictionary<int, IElementResultValue>();
        }

        public IDictionary<int, IElementResultValue> ElementResults { get; private set; }
    }
}
