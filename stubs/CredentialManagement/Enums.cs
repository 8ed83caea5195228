// Stand-in for the CredentialManagement library: how long and of what kind a credential is kept.
namespace CredentialManagement
{
    public enum PersistanceType
    {
        Session = 1,
        LocalComputer = 2,
        Enterprise = 3,
    }

    public enum CredentialType
    {
        Generic = 1,
    }
}
