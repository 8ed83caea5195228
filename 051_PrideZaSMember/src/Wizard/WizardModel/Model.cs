namespace PrideZa.SMember.Wizard.WizardModel
{
	using CI.Common;

	/// <summary>
	/// Model.
	/// </summary>
	public abstract class Model : NotifyPropertyChangedImpl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Model"/> class.
        /// </summary>
        protected Model()
        {
        }

        /// <summary>
        /// Gets or sets ID.
        /// </summary>
        public int ID { get; set; }
    }
}
