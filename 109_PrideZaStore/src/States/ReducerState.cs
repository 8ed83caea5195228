using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace PrideZa.Store.States
{
    /// <summary>
    /// This state represents both connection and substructure data and all the corresponding states
    /// </summary>
    public class ReducerState
    {
        /// <summary>
        /// Keyed by connection or substructure id.
        /// </summary>
        public Dictionary<int, RState> States { get; set; }

        public ReducerState()
        {
            States = new Dictionary<int, RState>();
        }

        /// <summary>
        /// Makes a copy of itself just if there are any interesting changes to the data.
        /// </summary>
        /// <returns></returns>
        public ReducerState ShallowCopy()
        {
            // Copies only when some item is both edited and changed. Otherwise the same instance
            // is returned and shared by both states.
            if (States.Values.Any(x => x.IsEdited && x.IsConProjectChange))
                return Clone();
            return this;
        }

        public ReducerState Clone()
        {
            ReducerState clone = new ReducerState();
            // A null States gives an empty clone rather than a copy.
            if (States is null)
                return clone;
            foreach (var st in States)
            {
                // Edited items get new RState objects with IsEdited reset; unedited ones are
                // shared with the source.
                if (st.Value.IsEdited)
                {
                    clone.States.Add(st.Key, new RState(st.Value));
                }
                else
                {
                    clone.States.Add(st.Key, st.Value);
                }
            }
            return clone;
        }


    }

    [DebuggerDisplay("{IsConProjectChange}")]
    public class RState
    {
        /// <summary>
        /// The connection/substructure has been edited.
        /// </summary>
        public bool IsEdited { get; private set; }

        /// <summary>
        /// This flag says whether this item has been calculated since the last change of data.
        /// </summary>
        public bool IsCalculated { get; set; }

        /// <summary>
        /// This flag determines whether the data of this connection/substructure has really changed since the calculation and it also determines whether it is necessary to synchronize the project data.
        /// </summary>
        public bool IsConProjectChange { get; set; }

        public RState()
        {
            IsCalculated = false;
            IsEdited = false;
            IsConProjectChange = false;
        }

        /// <summary>
        /// The copy always starts not edited, while the calculation and change flags carry over.
        /// </summary>
        public RState(RState rS)
        {
            IsCalculated = rS.IsCalculated;
            IsEdited = false;
            IsConProjectChange = rS.IsConProjectChange;
        }

        public void SetEdited(bool newVal)
        {
            IsEdited = newVal;
            // The change flag only turns on here; setting edited to false does not clear it.
            IsConProjectChange = IsConProjectChange || IsEdited;
        }

        /// <summary>
        /// Returns the same instance when already clean; otherwise a copy with both dirty flags
        /// cleared and IsCalculated kept.
        /// </summary>
        internal RState GetNotDirtyState()
        {
            if (!IsConProjectChange)
                return this;

            return new RState(this)
            {
                IsEdited = false,
                IsConProjectChange = false
            };
        }
    }
}
