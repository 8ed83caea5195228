using System.Windows.Media.Media3D;

namespace PrideZa.SMember.Wizard.WizardModel
{
    /// <summary>
    /// ConnectedBeam
    /// </summary>
    public class ConnectedBeam
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectedBeam"/> class.
        /// </summary>
        public ConnectedBeam()
        {
        }

        /// <summary>
        /// Gets or sets ID
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Gets or sets Node
        /// </summary>
        public int Node { get; set; }

        /// <summary>
        /// Gets or sets Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets Alpha
        /// </summary>
        public double Alpha { get; set; }

        /// <summary>
        /// Gets or sets Beta
        /// </summary>
        public double Beta { get; set; }

        /// <summary>
        /// Gets or sets Gamma
        /// </summary>
        public double Gamma { get; set; }

        /// <summary>
        /// Gets or sets CrossSection
        /// </summary>
        public int CrossSection { get; set; }

        /// <summary>
        /// Gets or sets IsContinuous
        /// </summary>
        public bool IsContinuous { get; set; }
    }
}
