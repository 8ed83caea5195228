namespace PrideZa.SMember.Wizard.WizardModel
{
	using System.Collections.Generic;

	/// <summary>
	/// DesignMember
	/// </summary>
	public class DesignMember : Model
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DesignMember"/> class.
        /// </summary>
        public DesignMember()
        {
            // Starts as an empty list so callers can add member IDs without a null check; a setter
            // may still replace it with null.
            this.Members = new List<int>();
        }

        /// <summary>
        /// Gets or sets Members
        /// </summary>
        public List<int> Members { get; set; }
    }
}
