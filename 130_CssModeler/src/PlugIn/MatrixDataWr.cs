using CssModeler.Data;
using SyneLin.Common;
using System.Collections.Generic;
using Unity;

namespace CssModeler.PlugIn
{
    /// <summary>
    /// Wrapper for <see cref="MatrixData"/>
    /// </summary>
    public class MatrixDataWr : DiWrapper<MatrixData>
    {
        #region Construction
        /// <summary>
        /// Constructs wrapper.
        /// </summary>
        /// <param name="unity">IoC container.</param>
        [InjectionConstructor()]
        public MatrixDataWr(IUnityContainer unity)
            : base(unity)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets and sets the name.
        /// </summary>
        public string Name
        {
            get => myValue.Name;
            set
            {
                myValue.Name = value;
                ChangedOn(nameof(Name));
            }
        }
        /// <summary>
        /// Gets and sets the limit state of the matrix.
        /// </summary>
        public TypeDesign Type
        {
            get => myValue.Type;
            set
            {
                myValue.Type = value;
                ChangedOn(nameof(Type));
            }
        }
        /// <summary>
        /// Gets and sets the axes of the internal forces.
        /// </summary>
        public TypeSystem System
        {
            get => myValue.System;
            set
            {
                myValue.System = value;
                ChangedOn(nameof(System));
            }
        }
        /// <summary>
        /// Gets the ids of the internal force sets of the matrix.
        /// </summary>
        public List<int> InternalForcesIds => myValue.InternalForcesIds;
        #endregion

        #region Methods
        /// <summary>
        /// Gets the ID of the `from`
        /// </summary>
        public override int GetID(MatrixData from)
        {
            return from.Id;
        }
        /// <summary>
        /// Set the `id` to the `to`
        /// </summary>
        public override void SetID(MatrixData to, int id)
        {
            to.Id = id;
        }
        /// <summary>
        /// Copy; the Id is left to GetID and SetID.
        /// </summary>
        /// <param name="from">Source</param>
        /// <param name="to">Destination</param>
        public override void Copy(MatrixData from, MatrixData to)
        {
            to.Name = from.Name;
            to.Type = from.Type;
            to.System = from.System;
            to.InternalForcesIds = new List<int>(from.InternalForcesIds);
        }
        #endregion
    }
}
