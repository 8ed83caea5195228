namespace SyneLin.DRDesignPresenter.ObjectsVM
{
    /// <summary>
    /// The kind of a reinforcement group in the reinforcement scheme: the text of a group around
    /// an opening or around a fixing device is written in its own form.
    /// </summary>
    public enum ReinforcementTypeVM
    {
        OpeningReinforcement,
        ReinforcementAroundDeviceDouble
    }
}
