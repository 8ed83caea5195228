using System;

namespace PrideZa.Diagnostics.Internal;

/// <summary>
/// Helpers over the user information.
/// </summary>
public static class Utils
{
    /// <summary>Reads the user information through the getter.</summary>
    public static UserInformation GetUserInformation(IIdeaCurrentUserInformationGetter getter) => getter.GetCurrentUserInformation();

    /// <summary>
    /// Whether the user signed in with an account of this machine rather than of a domain: the
    /// account's domain is the machine's name.
    /// </summary>
    public static bool IsUserLocal(UserInformation userInformation) =>
        string.IsNullOrEmpty(userInformation.Domain) || string.Equals(userInformation.Domain, Environment.MachineName, StringComparison.OrdinalIgnoreCase);
}
