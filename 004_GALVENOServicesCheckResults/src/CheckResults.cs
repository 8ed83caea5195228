namespace GALVENO.Services.CheckResults
{
	using System.Collections;
	using System.Collections.Generic;

	/// <summary>
	/// From client part are query with example
	/// </summary>
	internal class CheckResults : ICheckResults
	{
		/// <summary>
		/// Holds keys only; the Add method of the storage casts every element to CheckResult1DKey.
		/// </summary>
		private IList<CheckResult1DKey> results;

		/// <summary>
		/// Initializes a new instance of the <see cref="CheckResults"/> class.
		/// </summary>
		internal CheckResults()
		{
			this.results = new List<CheckResult1DKey>();
		}

		/// <summary>
		/// Gets the collection of <see cref="CheckResult1DKey"/>
		/// </summary>
		public ICollection Results
		{
			get
			{
				// List of T implements ICollection, so this cast does not yield null.
				return this.results as ICollection;
			}
		}
	}
}
