namespace PrideZa.Diagnostics.Internal;

/// <summary>
/// Gives the information of the user who runs the program.
/// </summary>
public interface IIdeaCurrentUserInformationGetter
{
    UserInformation GetCurrentUserInformation();
}
