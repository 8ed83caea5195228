/*
 * Extension helpers over the credential manager. The token methods keep a string in the Password
 * of one credential. The halved methods split a value across two credentials whose targets are the
 * given target with "1" and "2" appended. Loading joins the halves back, so a value saved by one
 * pair of methods must be loaded by the same pair.
 */
namespace PrideZa.Common.Tools;

public static class IWindowsCredentialManagerTokenExtension
{
	public static string LoadToken(this IWindowsCredentialManager windowsCredentialManager, string target)
	{
		var credentials = windowsCredentialManager.LoadCredential(target);
		// Returns null when no credential is found under the target.
		return credentials?.Password;
	}

	public static void SaveToken(this IWindowsCredentialManager windowsCredentialManager, string target, string description, string dummyUsername, string tokenValue)
	{
		// A null token passes null in place of the credentials; otherwise the dummy user name is
		// stored beside the token.
		windowsCredentialManager.SaveCredential(target, description, tokenValue == null ? null : new WindowsCredentialManagerUserCredentials()
		{
			Username = dummyUsername,
			Password = tokenValue
		});
	}

	public static WindowsCredentialManagerUserCredentials LoadHalvedCredential(this IWindowsCredentialManager windowsCredentialManager, string target)
	{
		// Example: target "Token" reads "Token1" and "Token2", and the password is their
		// concatenation in that order.
		var credential1 = windowsCredentialManager.LoadCredential(target + "1");
		var credential2 = windowsCredentialManager.LoadCredential(target + "2");
		// Both halves must exist and carry the same user name; otherwise the result is null rather
		// than a partial value.
		if (credential1 == null || credential2 == null || credential1.Username != credential2.Username) return null;

		return new WindowsCredentialManagerUserCredentials()
		{
			Username = credential1.Username,
			Password = credential1.Password + credential2.Password
		};
	}

	public static void SaveHalvedCredential(this IWindowsCredentialManager windowsCredentialManager, string target, string description, WindowsCredentialManagerUserCredentials userCredentials)
	{
		if (userCredentials != null)
		{
			// Integer division puts the extra character of an odd length into the second half, so
			// a 9-character password splits into 4 and 5 characters.
			int halfLength = userCredentials.Password.Length / 2;
			var password1 = userCredentials.Password.Substring(0, halfLength);
			var password2 = userCredentials.Password.Substring(halfLength);
			// Both halves keep the same user name, which LoadHalvedCredential checks when joining
			// them.
			windowsCredentialManager.SaveCredential(target + "1", description, new WindowsCredentialManagerUserCredentials()
			{
				Username = userCredentials.Username,
				Password = password1
			});
			windowsCredentialManager.SaveCredential(target + "2", description, new WindowsCredentialManagerUserCredentials()
			{
				Username = userCredentials.Username,
				Password = password2
			});
		}
		else
		{
			// With no credentials, null is passed for both targets.
			windowsCredentialManager.SaveCredential(target + "1", description, null);
			windowsCredentialManager.SaveCredential(target + "2", description, null);
		}
	}

	public static string LoadHalvedToken(this IWindowsCredentialManager windowsCredentialManager, string target)
	{
		var credentials = windowsCredentialManager.LoadHalvedCredential(target);
		// Null when either half is missing or the user names differ.
		return credentials?.Password;
	}

	public static void SaveHalvedToken(this IWindowsCredentialManager windowsCredentialManager, string target, string description, string dummyUsername, string tokenValue)
	{
		// Same mapping as SaveToken, with null passed on for a null token.
		windowsCredentialManager.SaveHalvedCredential(target, description, tokenValue == null ? null : new WindowsCredentialManagerUserCredentials()
		{
			Username = dummyUsername,
			Password = tokenValue
		});
	}

	/// <summary>
	/// The credentials stored for the machine under the target (115's Windows credential storage).
	/// </summary>
	public static WindowsCredentialManagerUserCredentials LoadForMachine(this IWindowsCredentialManager windowsCredentialManager, string target) => windowsCredentialManager.LoadCredential(target);

	/// <summary>
	/// The credentials stored for the user under the target (115's Windows credential storage).
	/// </summary>
	public static WindowsCredentialManagerUserCredentials LoadForUser(this IWindowsCredentialManager windowsCredentialManager, string target) => windowsCredentialManager.LoadCredential(target);

	/// <summary>
	/// Stores the machine's credentials under the target with no description; null clears it.
	/// </summary>
	public static void WriteForMachine(this IWindowsCredentialManager windowsCredentialManager, string target, WindowsCredentialManagerUserCredentials userCredentials) => windowsCredentialManager.SaveCredential(target, string.Empty, userCredentials);

	/// <summary>
	/// Stores the user's credentials under the target with no description; null clears it.
	/// </summary>
	public static void WriteForUser(this IWindowsCredentialManager windowsCredentialManager, string target, WindowsCredentialManagerUserCredentials userCredentials) => windowsCredentialManager.SaveCredential(target, string.Empty, userCredentials);

	/// <summary>
	/// As <see cref="LoadToken"/> (115's Windows seat storage).
	/// </summary>
	public static string GetFromFile(this IWindowsCredentialManager windowsCredentialManager, string target) => windowsCredentialManager.LoadToken(target);

	/// <summary>
	/// As <see cref="SaveToken"/> (115's Windows seat storage).
	/// </summary>
	public static void SaveInFile(this IWindowsCredentialManager windowsCredentialManager, string target, string description, string dummyUsername, string tokenValue) => windowsCredentialManager.SaveToken(target, description, dummyUsername, tokenValue);
}
