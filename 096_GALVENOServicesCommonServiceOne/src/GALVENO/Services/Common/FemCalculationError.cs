namespace GALVENO.Services.Common
{
	/// <summary>
	/// An error that an FE calculation reported, with the item and the number it concerns.
	/// </summary>
	public class FemCalculationError : IFemCalculationError
	{
		/// <summary>
		/// Initializes an error.
		/// </summary>
		/// <param name="item">The item the error concerns, or null for the whole calculation.</param>
		/// <param name="number">The number of the error.</param>
		/// <param name="description">The text of the error.</param>
		public FemCalculationError(object item, int number, string description)
		{
			this.Item = item;
			this.Number = number;
			this.Description = description;
		}

		/// <summary>Gets the item the error concerns.</summary>
		public object Item { get; }

		/// <summary>Gets the number of the error.</summary>
		public int Number { get; }

		/// <inheritdoc/>
		public string Description { get; }
	}
}
