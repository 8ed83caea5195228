namespace CI.Common.Store.History
{
	/// <summary>
	/// The states that an application went through, to step back and forth among them.
	/// </summary>
	/// <typeparam name="T">The type of the state.</typeparam>
	public interface IStateHistory<T>
		where T : class
	{
		/// <summary>Gets the present state, or null.</summary>
		T Present { get; }

		/// <summary>Gets the state marked saved last, or null.</summary>
		T Saved { get; }

		/// <summary>Gets the number of states kept, the present one included.</summary>
		int NumberOfHistoricalSteps { get; }

		/// <summary>Gets whether there is a state to step back to.</summary>
		bool CanUndoAction { get; }

		/// <summary>Gets whether there is a state to step forth to.</summary>
		bool CanRedoAction { get; }

		/// <summary>Makes the state the present one and forgets the states stepped back from.</summary>
		void Add(T state);

		/// <summary>Makes the state the present one, keeping the states stepped back from.</summary>
		void CreateCheckPoint(T state);

		/// <summary>Forgets the states stepped back from.</summary>
		void CleanRedoList();

		/// <summary>Gets a kept state, counted from the oldest.</summary>
		T GetStepByIndex(int index);

		/// <summary>Steps back and returns the state that is present then.</summary>
		T Undo();

		/// <summary>Steps forth and returns the state that is present then.</summary>
		T Redo();

		/// <summary>Keeps only the present state.</summary>
		void ResetUndoRedo();

		/// <summary>Forgets all states.</summary>
		void Clear();

		/// <summary>Forgets all states and the saved one.</summary>
		void Reset();

		/// <summary>Marks the present state saved.</summary>
		void MarkSaved();
	}
}
