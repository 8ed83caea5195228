namespace PrideZa.License
{
	/// <summary>
	/// The licence settings that a configuration storage hands to its caller for editing.
	/// </summary>
	public interface IIdeaLicenseConfigurationOptions
	{
		string Username { get; set; }

		string Password { get; set; }
	}
}
