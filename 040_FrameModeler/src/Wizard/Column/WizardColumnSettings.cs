namespace FrameModeler.Wizard.Column
{
    /// <summary>
    /// What the column wizard's first page chooses: a one-storey or a multi-storey column.
    /// </summary>
    public class WizardColumnSettings
    {
        public TypeGeom TypeGeom { get; set; }
    }
}
