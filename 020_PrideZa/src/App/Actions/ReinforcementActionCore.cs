namespace App.Actions
{
    /// <summary>
    /// The actions that change a member's reinforcement (ReinforcementActionBase and the actions
    /// derived from it); the reducers tell them apart by this type and rebuild the analysis model
    /// and the member state for them.
    /// </summary>
    public abstract class ReinforcementActionCore
    {
    }
}
