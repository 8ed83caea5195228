/*
 * A credential pair of user name and password, and the contract for loading and saving such a pair
 * under a target name.
 */
namespace PrideZa.Common.Tools;

public class WindowsCredentialManagerUserCredentials
{
	public string Username
	{
		get; set;
	}

	public string Password
	{
		get; set;
	}
}

public interface IWindowsCredentialManager
{
	WindowsCredentialManagerUserCredentials LoadCredential(string target);

	void SaveCredential(string target, string description, WindowsCredentialManagerUserCredentials userCredentials);
}
