namespace FrameModeler.Wizard.Beam
{
    /// <summary>
    /// What the beam wizard's pages choose: the kind of beam, its prestressing and its geometry.
    /// </summary>
    public class WizardSettings
    {
        public TypeBeamModel TypeBeamModel { get; set; }

        public TypePrestressLoadCase TypeCastInSituCase { get; set; }

        public TypeGeom TypeGeom { get; set; }
    }
}
