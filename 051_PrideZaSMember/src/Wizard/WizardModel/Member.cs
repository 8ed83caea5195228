namespace PrideZa.SMember.Wizard.WizardModel
{
	using System.Windows.Media.Media3D;
	using System.Xml.Serialization;

	/// <summary>
	/// Member
	/// </summary>
	public class Member : Model
    {
        /// <summary>
        /// Begin and End hold member IDs of nodes rather than node objects.
        /// </summary>
        private int begin;
        private int end;

        /// <summary>
        /// Initializes a new instance of the <see cref="Member"/> class.
        /// </summary>
        public Member()
        {
        }

        /// <summary>
        /// Gets or sets CrossSection.
        /// </summary>
        public int CrossSection { get; set; }

        /// <summary>
        /// Gets or sets Begin.
        /// </summary>
        public int Begin
        {
            get { return this.begin; }
            set
            {
                // The change is raised even when the value is the same, so listeners can fire
                // without a real change.
                this.begin = value;
                this.NotifyPropertyChanged(nameof(this.Begin));
            }
        }

        /// <summary>
        /// Gets or sets End.
        /// </summary>
        public int End
        {
            get { return this.end; }
            set
            {
                this.end = value;
                this.NotifyPropertyChanged(nameof(this.End));
            }
        }
    }
}
