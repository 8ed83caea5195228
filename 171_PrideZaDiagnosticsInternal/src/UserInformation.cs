using System;
using System.Security.Principal;

namespace PrideZa.Diagnostics.Internal;

/// <summary>
/// Who runs the program: the Windows account's name, its domain and its security identifier.
/// </summary>
public class UserInformation
{
    private readonly SecurityIdentifier sid;

    public UserInformation(string userName, string domain, SecurityIdentifier sid)
    {
        UserName = userName;
        Domain = domain;
        this.sid = sid;
    }

    /// <summary>The account that runs this process.</summary>
    public static UserInformation Current
    {
        get
        {
            using WindowsIdentity identity = WindowsIdentity.GetCurrent();
            string name = identity.Name ?? Environment.UserName;
            int slash = name.IndexOf('\\');
            return slash < 0
                ? new UserInformation(name, Environment.UserDomainName, identity.User)
                : new UserInformation(name.Substring(slash + 1), name.Substring(0, slash), identity.User);
        }
    }

    public string UserName { get; }

    /// <summary>The account's domain, or the machine's name for a local account.</summary>
    public string Domain { get; }

    public SecurityIdentifier Sid() => sid;
}
