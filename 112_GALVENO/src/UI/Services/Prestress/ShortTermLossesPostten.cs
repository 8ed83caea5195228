using GALVENO.Services.Prestress;

namespace GALVENO.UI.Services.Prestress
    {
    /// <summary>
    /// This is the post-tensioned counterpart of ShortTermLossesPreten. The sequential loss takes
    /// the place of the elastic loss.
    /// </summary>
    class ShortTermLossesPostten : IShortTermLosses
        {
        private double sequential, sigmaTransfer, sigmaLTL;
        IShortTermLosses stl;

        public ShortTermLossesPostten(IShortTermLosses stl, double sequential, double sigmaTransfer, double sigmaLTL)
            {
            this.stl = stl;
            this.sequential = sequential;
            this.sigmaTransfer = sigmaTransfer;
            this.sigmaLTL = sigmaLTL;
            }

        /// <summary>
        /// Total sequential prestress losses on the full tendon [MPa]
        /// </summary>
        public double Sequential
            {
            get { return sequential; }
            }

        /// <summary>
        /// The position of a single point on a tendon. Dtermined by its 3D position and parameter along tendon.
        /// </summary>
        public ITendonPoint3D Point
            {
            get { return stl.Point; }
            }

        /// <summary>
        /// The maximum total angle change of the tangent within the 3 diameters of the tendon. [deg]
        /// </summary>
        public double TotalAngleChange
            {
            get { return stl.TotalAngleChange; }
            }

        /// <summary>
        /// Frictional losses of the tendon [MPa]
        /// </summary>
        public double Friction
            {
            get { return stl.Friction; }
            }

        /// <summary>
        /// Anchorage set including tendon lenght and anchorage set [MPa]
        /// </summary>
        public double AnchorageSet
            {
            get { return stl.AnchorageSet; }
            }

        /// <summary>
        /// Relaxation of tendon [MPa]
        /// </summary>
        public double Relaxation
            {
            get { return stl.Relaxation; }
            }

        /// <summary>
        /// Deformation of the bed during tendon stressing [MPa]
        /// </summary>
        public double DeforStressingBed
            {
            get { return stl.DeforStressingBed; }
            }

        /// <summary>
        /// Change in temperature in the bed before hardening of concrete [MPa]
        /// </summary>
        public double ChangeTemperature
            {
            get { return stl.ChangeTemperature; }
            }

        /// <summary>
        /// Stress in tendon after relaxation losses occured [MPa]
        /// </summary>
        public double SigmaAfterRelaxation
            {
            get { return stl.SigmaAfterRelaxation; }
            }

        /// <summary>
        /// The stress in the tendon at transfer time [MPa]
        /// </summary>
        public double SigmaTransfer
            {
            get { return sigmaTransfer; }
            }

        /// <summary>
        /// Stress in tendon after long term losses (creep, shrinkage, tendon relaxation at temperature variation) [MPa]
        /// </summary>
        public double SigmaLTL
            {
            get { return sigmaLTL; }
            }

        /// <summary>
        /// Strain [pr.]
        /// </summary>
        public double EpsilonTransfer
            {
            get { return stl.EpsilonTransfer; }
            }

        /// <summary>
        /// Stress after relaxation at time of the layer [MPa]
        /// </summary>
        public double SigmaRelaxationPassed
            {
            get { return stl.SigmaRelaxationPassed; }
            }

        /// <summary>
        /// Desired strain Produced at tendon level after passing all the losses [pr.]
        /// It is given in the STL at point, where active force in tenson equals zero
        /// </summary>
        public double EpsilonRelaxationToBePassed
            {
            get { return stl.EpsilonRelaxationToBePassed; }
            }

        /// <summary>
        /// Strain after relaxation passed at point, where active force in tendon eqauls zero
        /// </summary>
        public double SigmaRelaxationToBePassed
            {
            get { return stl.SigmaRelaxationToBePassed; }
            }

        /// <summary>
        /// Sigma after transfer is calculated using strainProfile,
        /// it is not null and presented
        /// </summary>
        public double? SigmaAfterTransfer
            {
            get { return stl.SigmaAfterTransfer; }
            // This also writes through to the wrapped entry.
            set { stl.SigmaAfterTransfer = value; }
            }

        /// <summary>
        /// Identicator of the element where is point placed, to identify it
        /// </summary>
        public int ElementId
            {
            get { return stl.ElementId; }
            }

        /// <summary>
        /// Gets the SigmaAfterTransfer (Set after transfer when number of all layers is known) or sigma transfer directly.
        /// </summary>
        /// <returns></returns>
        public double GetSigmaAfterTransfer()
            {
            return SigmaAfterTransfer ?? SigmaTransfer;
            }
        }
    }
