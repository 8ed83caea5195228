using SyneLin.DRDesign.Nonconformity;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// Base of every object of the DR 2D model (parts, groups, materials, cases, parameters): its
    /// name, its id, the id of the script operation that created it, and its validation, which
    /// records what is wrong into the model's nonconformities.
    /// </summary>
    public abstract class Model2DBase
    {
        /// <summary>Gets or sets the name of the object.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the id of the object in the model.</summary>
        public int Id { get; set; }

        /// <summary>Gets or sets the id of the script operation that created the object.</summary>
        public int OperationId { get; set; }

        /// <summary>
        /// Validates the object; each problem found is recorded in <paramref name="nonconformities"/>.
        /// </summary>
        /// <returns>True if the object is valid.</returns>
        public bool Validate(DRModel2DNonConformities nonconformities)
        {
            return ValidDataObject(nonconformities);
        }

        /// <summary>
        /// The object's own checks; the base has none.
        /// </summary>
        protected virtual bool ValidDataObject(DRModel2DNonConformities nonconformities)
        {
            return true;
        }
    }
}
