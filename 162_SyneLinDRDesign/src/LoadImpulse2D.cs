using GALVENO.StructModel.Loading;
using SyneLin.DRDesign.Commands;
using System;
using System.Collections.Generic;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// Load impulse 2D
    /// </summary>
    public abstract class LoadImpulse2D : Model2DBase, ICloneable
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadImpulse2D"/> class.
        /// </summary>
        protected LoadImpulse2D()
        {
            // A new impulse starts as permanent user input along Z with projection set to True;
            // subclasses and callers can change any of these.
            LoadDirection = LoadDirection.Z;
            LoadType = LoadType.Permanent;
            LoadProjection = LoadProjection.True;

            // Origin tells user-entered impulses apart from generated ones, and CompareImpulse
            // only treats two impulses as alike when their origins match.
            Origin = ItemOrigin.Input;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Direction of load impulse
        /// </summary>
        public LoadDirection LoadDirection { get; set; }

        /// <summary>
        /// Type of load impulse
        /// </summary>
        public LoadType LoadType { get; set; }

        /// <summary>
        /// Projection of load impulse
        /// </summary>
        public LoadProjection LoadProjection { get; set; }

        /// <summary>
        /// Origin of loadimpulse ( user - input, or calculated by Enhancer)
        /// </summary>
        public ItemOrigin Origin { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Multiplies the load impulse with coefficient.
        /// </summary>
        /// <param name="coefficient">The coefficient.</param>
        public abstract void MultiplyLoadImpulse(double coefficient);

        /// <summary>
        /// Supporting method, transfer of 2D load
        /// impulse to InternalForce of cs3d
        /// </summary>
        /// <param name="model">model</param>
        /// <param name="memberGeometryCreator">cs3d model info</param>
        /// <param name="resultant">Computed internal forces</param>
        internal abstract void ApplyInternalForce(
            IDRModel2D model,
            CreateInternalForceCommand.TrimInternalForce memberGeometryCreator,
           ref CI.Common.InternalForce resultant
            );

        /// <summary>
        /// Creates an internal force.
        /// </summary>
        /// <param name="model">The model as DRModel2D.</param>
        /// <param name="groups">The list of model2dgroup</param>
        /// <param name="factor">The computation factor.</param>
        /// <returns>Sub command</returns>
        internal abstract IEnumerable<CreateInternalForceCommand.InternalForceItem> CreateInternalForceCommands(
                IDRModel2D model,
                List<Model2DGroup> groups,
                double factor);

        /// <summary>
        /// Merges the load impulses.
        /// </summary>
        /// <param name="loadImpulses">The old load impulses.</param>
        /// <param name="loadFactor">The load factor.</param>
        public abstract void MergeImpulses(IList<LoadImpulse2D> loadImpulses, double loadFactor);

        #endregion

        /// <summary>
        /// Validates the data object.
        /// </summary>
        /// <param name="nonconformities">The nonconformities.</param>
        /// <returns>True if valid.</returns>
        protected override bool ValidDataObject(Nonconformity.DRModel2DNonConformities nonconformities)
        {
            return true;
        }

        #region ICloneable Members

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>clone</returns>
        public virtual object Clone()
        {
            // MemberwiseClone is shallow: fields that reference objects or lists stay shared with
            // the original, so subclasses holding such data must override this.
            return MemberwiseClone();
        }

        /// <summary>
        /// Compare two impulses
        /// </summary>
        /// <param name="impulse">the single impulse</param>
        /// <returns>whether ath impulse is similar to this</returns>
        public virtual bool CompareImpulse(LoadImpulse2D impulse)
        {
            // Only the four base settings are compared, not magnitude or position, so two impulses
            // of different size count as alike unless a subclass overrides this.
            if (this.LoadDirection == impulse.LoadDirection)
            {
                if (this.LoadType == impulse.LoadType)
                {
                    if (this.LoadProjection == impulse.LoadProjection)
                    {
                        if (this.Origin == impulse.Origin)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        #endregion ICloneable Members
    }
}
