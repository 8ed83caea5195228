namespace FrameModeler.Wizard.Beam
{
    /// <summary>
    /// The kind of beam the beam wizard makes; it decides whether the setup follows the wizard.
    /// </summary>
    public enum TypeBeamModel : int
    {
        ReinforcedConcrete, Prestressed, Bridge
    }
}
