using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.DRDesign.Nonconformity;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// Base of every object of the DR 2D model (parts, groups, materials, cases, parameters): its
    /// name, its id, the id of the script operation that created it, the data attached to it (the
    /// parameters of the command that made it, refinement or anchorage data...), and its
    /// validation, which records what is wrong into the model's nonconformities.
    /// </summary>
    public abstract class Model2DBase
    {
        private readonly List<object> attributes = new List<object>();

        /// <summary>Gets or sets the name of the object.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the id of the object in the model.</summary>
        public int Id { get; set; }

        /// <summary>Gets or sets the id of the script operation that created the object.</summary>
        public int OperationId { get; set; }

        /// <summary>
        /// Attaches data to the object; data of the same type attached before is replaced.
        /// </summary>
        public void SetData(object data)
        {
            if (data == null)
            {
                return;
            }
            attributes.RemoveAll(a => a.GetType() == data.GetType());
            attributes.Add(data);
        }

        /// <summary>Gets the first attached data of the type, or the type's default.</summary>
        public T GetAttribute<T>()
        {
            return attributes.OfType<T>().FirstOrDefault();
        }

        /// <summary>Gets all attached data of the type, in the order it was attached.</summary>
        public IEnumerable<T> GetAttributesOfType<T>()
        {
            return attributes.OfType<T>().ToList();
        }

        /// <summary>Gets whether data of the type is attached.</summary>
        public bool HasAttribute<T>()
        {
            return attributes.OfType<T>().Any();
        }

        /// <summary>
        /// Validates the object; each problem found is recorded in <paramref name="nonconformities"/>.
        /// </summary>
        /// <returns>True if the object is valid.</returns>
        public bool Validate(DRModel2DNonConformities nonconformities)
        {
            return ValidDataObject(nonconformities);
        }

        /// <summary>The same validation as <see cref="Validate"/>.</summary>
        public bool IsValid(DRModel2DNonConformities nonconformities)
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

        /// <summary>
        /// Records an issue of the given type against this object.
        /// </summary>
        protected void AddNonconformity(DRModel2DNonConformities nonconformities, Type issueType)
        {
            nonconformities.Add(issueType, this);
        }
    }
}
