using System;

namespace PropertyGrid.Interfaces
{
	/// <summary>
	/// A ready-made validation of a grid item: its rule, its message pattern and its limits (null for
	/// none).
	/// </summary>
	public interface IPredefinedValidator
	{
		string ErrorMessage { get; }

		IComparable MaxValue { get; }

		IComparable MinValue { get; }

		IValidationClass ValidationClass { get; }

		IComparable Value { get; }
	}
}
