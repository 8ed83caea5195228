using Redux;
using SyneLin.OpenModel;
using PrideZa.Store.States;
using PrideZa.Store.Services;
using PrideZa.Store.Actions;
using GALVENO.StructModel.Structure;
using CI.DataModel;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel;
using GALVENO.StructModel.Material;
using PrideZa.Store.Model;
using PrideZa.Store.Utilities;
using PrideZa.Store.SyneLinApiModel.Connection;
using CI.DataProvider;
using CI.Geometry3D;
using SyneLin.OpenModel.Connection;
using System.Collections.Immutable;

namespace PrideZa.Store.Reducers
{
	/// <summary>
	/// Reducer for connection state; Invoke gets the previous state too, so it can compare the
	/// state before and after.
	/// </summary>
	public interface IConnectionReducer
    {
        /// <summary>
        /// Invokes the specified action and returns new state.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="state">The state.</param>
        /// <returns>New state.</returns>
        ReducerState Invoke(IAction action, State state, State previousState);

        /// <summary>
        /// Sets all not dirty state.
        /// </summary>
        /// <param name="connections">The connections.</param>
        /// <returns></returns>
        ReducerState SetAllNotDirtyState(ReducerState connections);
    }
}
