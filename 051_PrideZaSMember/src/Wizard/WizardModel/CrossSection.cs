namespace PrideZa.SMember.Wizard.WizardModel
{
	using SyneLin.WsLibCssService;

	/// <summary>
	/// CrossSection.
	/// </summary>
	public class CrossSection : Model
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CrossSection"/> class.
        /// </summary>
        public CrossSection()
        {
        }

        /// <summary>
        /// Gets or sets CSS.
        /// </summary>
        public CrossSectionData CSS { get; set; }
    }
}
