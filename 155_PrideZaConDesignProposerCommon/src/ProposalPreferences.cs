/*
 * Filter passed to IConDesignProposer.ProposeItems, selecting by typology, manufacturing kind
 * flags and code.
 */
namespace PrideZa.ConDesignProposer.Common
{
	public class ProposalPreferences
	{
        /// <summary>
        /// Starts as an empty filter: every kind is allowed and there is no typology or code, so
        /// IsEmpty is true.
        /// </summary>
        public ProposalPreferences()
		{
			RequiredTypology = null;
			Bolted = true;
			Welded = true;
			Cleat = true;
			Anchoring = true;
			Code = string.Empty;
		}

		public ConTypology RequiredTypology { get; set; }

		public bool Bolted { get; set; }

		public bool Welded { get; set; }

		public bool Cleat { get; set; }

		public bool Anchoring { get; set; }

		/// <summary>
		/// Filter only for connections with SignatureId == Code
		/// </summary>
		public string Code { get; set; }

		/// <summary>
		/// Becomes false as soon as one kind is turned off, a typology is set or Code holds
		/// non-whitespace text; a Code of " " still counts as empty.
		/// </summary>
		public bool IsEmpty { get => string.IsNullOrWhiteSpace(Code) && Welded && Bolted && Cleat && Anchoring && RequiredTypology == null; }

		public override string ToString()
		{
			if (IsEmpty)
			{
				return "empty filter";
			}

			return $"required typology = {(RequiredTypology != null ? RequiredTypology.ToString() : "none")}, code = {Code}, bolted = {Bolted}, welded = {Welded}, cleat = {Cleat}, anchoring = {Anchoring}";
		}
	}
}
