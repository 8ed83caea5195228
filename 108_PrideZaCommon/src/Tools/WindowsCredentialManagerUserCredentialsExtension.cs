namespace PrideZa.Common.Tools;

/// <summary>
/// The credentials' user name under the name that 115's authentication classes read and write it
/// by; an extension member, so the stored form keeps its own properties only.
/// </summary>
public static class WindowsCredentialManagerUserCredentialsExtension
{
	extension(WindowsCredentialManagerUserCredentials credentials)
	{
		/// <summary>
		/// The user name (<see cref="WindowsCredentialManagerUserCredentials.Username"/>).
		/// </summary>
		public string UserName
		{
			get { return credentials.Username; }
			set { credentials.Username = value; }
		}
	}
}
