namespace FrameModeler.Wizard.Beam
{
    /// <summary>
    /// How a cast-in-situ beam of the beam wizard is prestressed.
    /// </summary>
    public enum TypePrestressLoadCase : int
    {
        NoPrestress
    }
}
