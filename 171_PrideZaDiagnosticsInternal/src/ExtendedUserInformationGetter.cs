namespace PrideZa.Diagnostics.Internal;

/// <summary>
/// The user information of the Windows account that runs this process, under the name that 115's
/// licence services read it by (<see cref="IdeaCurrentUserInformationGetter"/>).
/// </summary>
public class ExtendedUserInformationGetter : IdeaCurrentUserInformationGetter
{
}
