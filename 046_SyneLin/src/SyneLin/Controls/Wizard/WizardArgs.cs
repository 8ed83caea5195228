namespace SyneLin.Controls
{
    /// <summary>
    /// How a <see cref="Wizard"/> ended: true when it was finished, false when it was cancelled.
    /// </summary>
    public class WizardArgs
    {
        public bool? Result { get; set; }
    }
}
