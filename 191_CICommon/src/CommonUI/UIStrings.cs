namespace CI.CommonUI
{
	/// <summary>
	/// The tags of the shared UI's buttons, compared by the dialogs that handle their clicks.
	/// </summary>
	public static class UIStrings
	{
		/// <summary>The tag of the button that creates a design of a frame joint.</summary>
		public const string CreateDesignButtonFrame = "CreateDesignButtonFrame";

		/// <summary>The tag of the button that creates an empty design.</summary>
		public const string CreateDesignButtonDRD = "CreateDesignButtonDRD";
	}
}
