namespace PrideZa.Diagnostics.Internal;

/// <summary>
/// Reads the user information of the Windows account that runs this process.
/// </summary>
public class IdeaCurrentUserInformationGetter : IIdeaCurrentUserInformationGetter
{
    public UserInformation GetCurrentUserInformation() => UserInformation.Current;
}
