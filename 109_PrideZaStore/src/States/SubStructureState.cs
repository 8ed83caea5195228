/*
 * Tracks per-substructure edit, calculation and result flags keyed by id, extending the connection
 * RState with a calculation result. Copies are made lazily: a collection is cloned only when some
 * entry is both edited and marked as a project change, and only those entries get new objects.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace PrideZa.Store.States
{
    [DebuggerDisplay("{IsConProjectChange}")]
    public class SubStructureReducerState : RState
    {
        public SubStructureResult Result { get; set; }
        /// <summary>
        /// The base copy keeps IsCalculated and IsConProjectChange but resets IsEdited to false;
        /// Result is then copied over.
        /// </summary>
        public SubStructureReducerState(SubStructureReducerState sR) : base(sR) 
        {
            Result = sR.Result;
        }

        public SubStructureReducerState()
        {
            this.Result = SubStructureResult.NotCalcuated;
        }
    }

    /// <summary>
    /// This state represents  substructure data and all the corresponding states
    /// </summary>
    public class SubStructureStates
    {
        public Dictionary<int, SubStructureReducerState> States { get; set; }

        public SubStructureStates()
        {
            States = new Dictionary<int, SubStructureReducerState>();
        }

        /// <summary>
        /// Makes a copy of itself just if there are any interesting changes to the data.
        /// </summary>
        /// <returns></returns>
        public SubStructureStates ShallowCopy()
        {
            // When nothing qualifies, the same instance is returned, so callers can compare
            // references to detect that no copy was made.
            if (States.Values.Any(x => x.IsEdited && x.IsConProjectChange))
                return Clone();
            return this;
        }

        public SubStructureStates Clone()
        {
            SubStructureStates clone = new SubStructureStates();
            if (States is null)
                return clone;
            foreach (var st in States)
            {
                // An entry with IsEdited true and IsConProjectChange true is replaced by a copy
                // with IsEdited false; any other entry is shared with the source.
                if (st.Value.IsEdited && st.Value.IsConProjectChange)
                {
                    SubStructureReducerState sR = new SubStructureReducerState(st.Value);
                    clone.States.Add(st.Key, sR);
                }
                else
                {
                    clone.States.Add(st.Key, st.Value);
                }
            }
            return clone;
        }
    }
}
