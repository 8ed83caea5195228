namespace GALVENO.Services.CheckResults
{
	using System;
	using System.Collections.Generic;

	using Perst;

	/// <summary>
	/// Index of result key for data storage
	/// </summary>
	internal class CheckResult1DKey : Persistent, ICheckResult1DKey
	{
		/// <summary>
		/// Member key
		/// </summary>
		public int memberKey;

		/// <summary>
		/// Loading key
		/// </summary>
		public int loadingKey;

		/// <summary>
		/// Unique type identificator
		/// </summary>
		public Guid checkType;

		/// <summary>
		/// Persisted together with the key fields, so every stored key carries its own list of
		/// check results.
		/// </summary>
		private List<Results.Checks.IResultCheckBase> results;

		/// <summary>
		/// Initializes a new instance of the <see cref="CheckResult1DKey"/> class.
		/// </summary>
		/// <param name="memberKey">member key</param>
		/// <param name="loadingKey">Combi key</param>
		/// <param name="checkType">Guid type</param>
		internal CheckResult1DKey(int memberKey, int loadingKey, Guid checkType)
		{
			// These public fields are the ones named by string in the field indices of
			// CheckResultStorage; renaming them breaks those indices.
			this.memberKey = memberKey;
			this.loadingKey = loadingKey;
			this.checkType = checkType;
			// Starts empty so Add can append without a null check.
			this.results = new List<Results.Checks.IResultCheckBase>();
		}

		/// <summary>
		/// Unique type magnitude
		/// </summary>
		public Guid CheckType
		{
			get
			{
				return this.checkType;
			}
		}

		/// <summary>
		/// Loading tyepe identification
		/// </summary>
		public int LoadingKey
		{
			get
			{
				return this.loadingKey;
			}
		}

		/// <summary>
		/// Element model 1d key
		/// </summary>
		public int MemberKey
		{
			get
			{
				return this.memberKey;
			}
		}

		/// <summary>
		/// Gets the collection of <see cref="Results.Checks.IResultCheckBase"/>
		/// </summary>
		public ICollection<Results.Checks.IResultCheckBase> Results
		{
			get
			{
				return this.results;
			}
		}
	}
}
