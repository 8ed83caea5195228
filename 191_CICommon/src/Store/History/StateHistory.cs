using System.Collections.Generic;
using System.Linq;

namespace CI.Common.Store.History
{
	/// <summary>
	/// The states that an application went through, to step back and forth among them.
	/// </summary>
	/// <typeparam name="T">The type of the state.</typeparam>
	public class StateHistory<T> : IStateHistory<T>
		where T : class
	{
		private readonly List<T> past = new List<T>();
		private readonly Stack<T> future = new Stack<T>();

		/// <inheritdoc/>
		public T Present => this.past.LastOrDefault();

		/// <inheritdoc/>
		public T Saved { get; private set; }

		/// <inheritdoc/>
		public int NumberOfHistoricalSteps => this.past.Count;

		/// <inheritdoc/>
		public bool CanUndoAction => this.past.Count > 1;

		/// <inheritdoc/>
		public bool CanRedoAction => this.future.Count > 0;

		/// <inheritdoc/>
		public void Add(T state)
		{
			this.CreateCheckPoint(state);
			this.CleanRedoList();
		}

		/// <inheritdoc/>
		public void CreateCheckPoint(T state)
		{
			this.past.Add(state);
		}

		/// <inheritdoc/>
		public void CleanRedoList()
		{
			this.future.Clear();
		}

		/// <inheritdoc/>
		public T GetStepByIndex(int index)
		{
			return this.past[index];
		}

		/// <inheritdoc/>
		public T Undo()
		{
			if (this.CanUndoAction)
			{
				this.future.Push(this.past[this.past.Count - 1]);
				this.past.RemoveAt(this.past.Count - 1);
			}

			return this.Present;
		}

		/// <inheritdoc/>
		public T Redo()
		{
			if (this.CanRedoAction)
			{
				this.past.Add(this.future.Pop());
			}

			return this.Present;
		}

		/// <inheritdoc/>
		public void ResetUndoRedo()
		{
			var present = this.Present;
			this.Clear();
			if (present != null)
			{
				this.past.Add(present);
			}
		}

		/// <inheritdoc/>
		public void Clear()
		{
			this.past.Clear();
			this.future.Clear();
		}

		/// <inheritdoc/>
		public void Reset()
		{
			this.Clear();
			this.Saved = null;
		}

		/// <inheritdoc/>
		public void MarkSaved()
		{
			this.Saved = this.Present;
		}
	}
}
