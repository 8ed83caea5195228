namespace SyneLin.OpenModel
{
	/// <summary>
	/// The open model's localized texts. No translation table ships with the parts, so each text
	/// is its key.
	/// </summary>
	public static class LocalizedMessages
	{
		public static string String_Max => nameof(String_Max);

		public static string String_Min => nameof(String_Min);

		public static string String_Center => nameof(String_Center);
	}
}
