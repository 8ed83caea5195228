using System;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// Base class for physical parameters
    /// </summary>
    public abstract class PhysicalParameter : Model2DBase, ICloneable
    {
        /// <summary>
        /// The design situation.
        /// </summary>
        private CombinationType combinationType;

        #region Ctors

        /// <summary>
        /// Initializes a new instance of the <see cref="PhysicalParameter"/> class.
        /// </summary>
        protected PhysicalParameter()
        {
            // A parameter made without a design situation stays NotDefined until one is set.
            combinationType = CombinationType.NotDefined;
        }

        protected PhysicalParameter(CombinationType combinationType)
        {
            this.combinationType = combinationType;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the design situation.
        /// </summary>
        /// <value>The design situation.</value>
        public CombinationType CombinationType { get => combinationType; set => combinationType = value; }
        #endregion

        /// <summary>
        /// Clone method
        /// </summary>
        /// <returns>clone of the element</returns>
        public virtual object Clone()
        {
            // The copy is shallow, so any reference fields a subclass adds stay shared with the
            // original.
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Validates the data object.
        /// </summary>
        /// <param name="nonconformities">The nonconformities.</param>
        /// <returns>True if valid.</returns>
        protected override bool ValidDataObject(Nonconformity.DRModel2DNonConformities nonconformities)
        {
            // A base parameter adds no checks of its own; subclasses override this to validate
            // their data.
            return true;
        }
    }
}
