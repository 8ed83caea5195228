namespace CI.Common.MultiMethods
{
	/// <summary>
	/// The delegates that <see cref="Dispatcher"/> makes: each calls the overload that fits the
	/// arguments' run-time types best.
	/// </summary>
	public static class MultiMethod
	{
		/// <summary>A multi-method of one argument with a result.</summary>
		public delegate DispatchResult<TResult> Func<in T1, TResult>(T1 arg1);

		/// <summary>A multi-method of two arguments with a result.</summary>
		public delegate DispatchResult<TResult> Func<in T1, in T2, TResult>(T1 arg1, T2 arg2);

		/// <summary>A multi-method of two arguments; it gives whether an overload took them.</summary>
		public delegate bool Action<in T1, in T2>(T1 arg1, T2 arg2);
	}
}
