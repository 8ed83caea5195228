namespace ValroTra
{
	/// <summary>
	/// The service's reader of its hidden message data. It decodes nothing: the data comes back as
	/// it is given, as a missing string table gives back its key.
	/// </summary>
	internal sealed class ConditionQueue
	{
		/// <summary>Gives back the hidden message data unread; the offset and separator are not applied.</summary>
		public string ToggleVector(string data, int offset, char separator)
		{
			return data;
		}
	}
}
