using System;
using CI.Common.Store.History;
using PrideZa.SMemberStore.States;
using Redux;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>
	/// Represent action to select certain step in model history
	/// </summary>
	public class UndoRedoAction : IAction
	{
		private readonly IStateHistory<SMemberState> _stateHistory;
		private readonly int _step;

		/// <summary>
		/// Represent history which should be updated
		/// in global redux store
		/// </summary>
		public IStateHistory<SMemberState> StateHistory
		{
			get
			{
				return _stateHistory;
			}
		}

		/// <summary>
		/// Represent step in history to which the state
		/// should be set (used for undo/redo actions)
		/// </summary>
		public int Step
		{
			get
			{
				return _step;
			}
		}

		/// <summary>
		/// The history to select in; another name of <see cref="StateHistory"/>.
		/// </summary>
		public IStateHistory<SMemberState> History => _stateHistory;

		/// <summary>
		/// The step to select: below zero undoes, zero or above redoes; another name of <see cref="Step"/>.
		/// </summary>
		public int Value => _step;

		/// <summary>
		/// Keeps a reference to the history plus the step to select; neither is validated here.
		/// </summary>
		public UndoRedoAction(IStateHistory<SMemberState> stateHistory, int step)
		{
			_stateHistory = stateHistory;
			_step = step;
		}

		/// <summary>
		/// Text is a checksum of the action's binary form as eight uppercase hex digits, so equal
		/// data prints equally without dumping the history.
		/// </summary>
		public override string ToString()
		{
			var crc32 = this.BinaryCheckSum();
			return String.Format("Data={0:X8}", crc32);
		}
	}
}
