namespace PrideZa.SMember.Wizard.WizardModel
{
	using SyneLin.WsLibCssService;

	/// <summary>
	/// Material.
	/// </summary>
	public class Material : Model
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Material"/> class.
        /// </summary>
        public Material()
        {
        }

        /// <summary>
        /// Gets or sets MprlMaterial
        /// </summary>
        public MaterialData MprlMaterial { get; set; }
    }
}
