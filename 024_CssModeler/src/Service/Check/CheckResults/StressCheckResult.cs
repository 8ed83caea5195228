/*
 * Holds the outcome of one stress check and the stress values behind it. StressCheckResult pairs a
 * CheckResult, a check value and its limit, a nonconformity and a calculator id, and always
 * reports its kind as CalculationType.Stress. The detailed stresses for one point sit in a
 * StressResult in ResultData. StressResult is a plain data container marked with DataContract, so
 * only its DataMember properties are serialized. No member here computes or compares anything;
 * every value is whatever a caller last set.
 */
using System;
using System.Runtime.Serialization;
using GALVENO.Results.Checks;
using GALVENO.Services.NonConformity;

namespace CssModeler.Service.Check.CheckResults
{
    /// <summary>
    /// Check result for stress check. 
    /// </summary>
    public class StressCheckResult : IResultCheckBase
    {
        private CheckResult checkResult;

        private double checkValue;

        private INonConformityInSection nonConformityInSection;


        /// <summary>
        /// Leaves the numeric values at zero, CalculatorId at Guid.Empty and the nonconformity and
        /// ResultData at null until a caller sets them.
        /// </summary>
        public StressCheckResult()
        {
        }

        /// <summary>
        /// Gets or sets result of stress check
        /// </summary>
        public CheckResult Result
        {
            get { return checkResult; }
            set { checkResult = value; }
        }

        /// <summary>
        /// Gets or sets value of check for each stress point.
        /// </summary>
        public double CheckValue
        {
            get { return checkValue; }
            set { checkValue = value; }
        }

        /// <summary>
        /// Gets or sets limit value for comparing with the check value
        /// </summary>
        public double LimitCheckValue { get; set; }

        /// <summary>
        /// Gets or sets nonconformity. 
        /// </summary>
        public INonConformityInSection NonConformityInSection
        {
            get { return nonConformityInSection; }
            set { nonConformityInSection = value; }
        }

        /// <summary>
        /// Gets or sets calculator Id.
        /// </summary>
        public Guid CalculatorId { get; set; }

        /// <summary>
        /// Has no setter and no backing field, so every instance reports Stress whatever data it
        /// carries.
        /// </summary>
        public CalculationType Check
        {
            get { return CalculationType.Stress; }
        }

        /// <summary>
        /// Gets or sets calculated stress result
        /// </summary>
        public StressResult ResultData { get; set; }
    }

    /// <summary>
    /// Stress results. 
    /// </summary>
    [DataContract]
    public class StressResult
    {
        private double tauVy;

        private double tauVz;

        private double tauT;

        private double tauW;

        private double sigMy;

        private double sigMz;

        private double sigN;

        private double sigBw;

        private double tauTotal;

        private double sigTotal;

        
        private double vonMises;

        private double sig1;

        private double sig2;

        private int pointID;

        /// <summary>
        /// Leaves all thirteen stress values and PointID at zero.
        /// </summary>
        public StressResult() { }

        /// <summary>
        /// Copy constructor of class.
        /// </summary>
        public StressResult(StressResult source)
        {
            // Reads the source's private fields directly, which C# allows within the same class. A
            // null source throws NullReferenceException before any field is copied. All fields are
            // double or int, so the copy shares no state with the source. A field added to this
            // class must also be copied here, or copies will leave it at zero.
            tauVy = source.tauVy;
            tauVz = source.tauVz;
            tauT = source.tauT;
            tauW = source.tauW;
            sigMy = source.sigMy;
            sigMz = source.sigMz;
            sigN = source.sigN;
            sigBw = source.sigBw;
            tauTotal = source.tauTotal;
            sigTotal = source.sigTotal;
            vonMises = source.vonMises;
            sig1 = source.sig1;
            sig2 = source.sig2;
            pointID = source.pointID;
        }

        /// <summary>
        /// Gets or sets tauVy.
        /// </summary>
        [DataMember]
        public double TauVy
        {
            get { return tauVy; }     
            set { tauVy = value; }
        }

        /// <summary>
        /// Gets or sets tauVz
        /// </summary>
        [DataMember]
        public double TauVz
        {
            get { return tauVz; }
            set { tauVz = value; }
        }

        /// <summary>
        /// Gets or sets tauT
        /// </summary>
        [DataMember]
        public double TauT
        {
            get { return tauT; }
            set { tauT = value; }
        }

        [DataMember]
        public double TauW
        {
            get { return tauW; }
            set { tauW = value; }
        }

        /// <summary>
        /// Without an Order on DataMember, DataContractSerializer writes members alphabetically, so
        /// the order of these properties in the class does not change the serialized layout.
        /// </summary>
        [DataMember]
        public double SigN
        {
            get { return sigN; }
            set { sigN = value; }
        }

        [DataMember]
        public double SigMy
        {
            get { return sigMy; }
            set { sigMy = value; }
        }

        [DataMember]
        public double SigMz
        {
            get { return sigMz; }
            set { sigMz = value; }
        }

        [DataMember]
        public double SigBw
        {
            get { return sigBw; }
            set { sigBw = value; }
        }

        /// <summary>
        /// SigTotal, TauTotal, VonMises, Sig1 and Sig2 are stored as given. Nothing in this class
        /// derives them from the component stresses, so the code that fills a StressResult must
        /// keep them consistent with the components.
        /// </summary>
        [DataMember]
        public double SigTotal
        {
            get { return sigTotal; }
            set { sigTotal = value; }
        }

        [DataMember]
        public double TauTotal
        {
            get { return tauTotal; }
            set { tauTotal = value; }
        }

        [DataMember]
        public double VonMises
        {
            get { return vonMises; }
            set { vonMises = value; }
        }

        [DataMember]
        public double Sig1
        {
            get { return sig1; }
            set { sig1 = value; }
        }

        [DataMember]
        public double Sig2
        {
            get { return sig2; }
            set { sig2 = value; }
        }

        [DataMember]
        public int PointID
        {
            get { return pointID; }
            set { pointID = value; }
        }

    }
}
