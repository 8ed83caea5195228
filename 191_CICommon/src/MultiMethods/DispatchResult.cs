namespace CI.Common.MultiMethods
{
	/// <summary>
	/// What a multi-method call gives: whether an overload took the arguments, and its result.
	/// </summary>
	/// <typeparam name="T">The type of the result.</typeparam>
	public struct DispatchResult<T>
	{
		/// <summary>Initializes a new instance of the <see cref="DispatchResult{T}"/> struct.</summary>
		public DispatchResult(bool success, T returnValue)
		{
			this.Success = success;
			this.ReturnValue = returnValue;
		}

		/// <summary>Gets whether an overload took the arguments.</summary>
		public bool Success { get; }

		/// <summary>Gets the result of the overload, or the default where none took the arguments.</summary>
		public T ReturnValue { get; }
	}
}
