using System;
using SyneLin.Common;

namespace SyneLin.WsBase
{
    /// <summary>
    /// The view model of a Ws project of model data D and UI status S, as the controllers watch it:
    /// its change events, its undo and redo, its calculation state and its status wrapper.
    /// </summary>
    public interface IDataViewModel<D, S>
        where D : class
        where S : class, new()
    {
        /// <summary>Raised when something the UI shows has changed.</summary>
        event EventHandler OnChangedForUI;

        /// <summary>Raised when the model data has changed.</summary>
        event EventHandler OnChangedData;

        IUrService UndoRedo { get; }

        /// <summary>True when the project's results are calculated.</summary>
        bool IsCalculate { get; }

        /// <summary>The undoable wrapper of the UI status.</summary>
        UrClientComplex<S> GetStatusWrapper();
    }
}
