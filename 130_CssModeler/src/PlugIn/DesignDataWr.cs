using CssModeler.Data;
using SyneLin.Common;
using System.Collections.Generic;
using Unity;

namespace CssModeler.PlugIn
{
    /// <summary>
    /// Wrapper for <see cref="DesignData"/>
    /// </summary>
    public class DesignDataWr : DiWrapper<DesignData>
    {
        #region Construction
        /// <summary>
        /// Constructs wrapper.
        /// </summary>
        /// <param name="unity">IoC container.</param>
        [InjectionConstructor()]
        public DesignDataWr(IUnityContainer unity)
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
        /// Gets and sets the id of the cross-section.
        /// </summary>
        public int CrossSectionId
        {
            get => myValue.CrossSectionId;
            set
            {
                myValue.CrossSectionId = value;
                ChangedOn(nameof(CrossSectionId));
            }
        }
        /// <summary>
        /// Gets and sets the id of the load matrix.
        /// </summary>
        public int MatrixId
        {
            get => myValue.MatrixId;
            set
            {
                myValue.MatrixId = value;
                ChangedOn(nameof(MatrixId));
            }
        }
        /// <summary>
        /// Gets and sets the coefficient of the normal force.
        /// </summary>
        public double NCoeff
        {
            get => myValue.NCoeff;
            set
            {
                myValue.NCoeff = value;
                ChangedOn(nameof(NCoeff));
            }
        }
        /// <summary>
        /// Gets and sets the coefficient of the shear force Vy.
        /// </summary>
        public double VyCoeff
        {
            get => myValue.VyCoeff;
            set
            {
                myValue.VyCoeff = value;
                ChangedOn(nameof(VyCoeff));
            }
        }
        /// <summary>
        /// Gets and sets the coefficient of the shear force Vz.
        /// </summary>
        public double VzCoeff
        {
            get => myValue.VzCoeff;
            set
            {
                myValue.VzCoeff = value;
                ChangedOn(nameof(VzCoeff));
            }
        }
        /// <summary>
        /// Gets and sets the coefficient of the torsional moment Mx.
        /// </summary>
        public double MxCoeff
        {
            get => myValue.MxCoeff;
            set
            {
                myValue.MxCoeff = value;
                ChangedOn(nameof(MxCoeff));
            }
        }
        /// <summary>
        /// Gets and sets the coefficient of the bending moment My.
        /// </summary>
        public double MyCoeff
        {
            get => myValue.MyCoeff;
            set
            {
                myValue.MyCoeff = value;
                ChangedOn(nameof(MyCoeff));
            }
        }
        /// <summary>
        /// Gets and sets the coefficient of the bending moment Mz.
        /// </summary>
        public double MzCoeff
        {
            get => myValue.MzCoeff;
            set
            {
                myValue.MzCoeff = value;
                ChangedOn(nameof(MzCoeff));
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Gets the ID of the `from`
        /// </summary>
        public override int GetID(DesignData from)
        {
            return from.Id;
        }
        /// <summary>
        /// Set the `id` to the `to`
        /// </summary>
        public override void SetID(DesignData to, int id)
        {
            to.Id = id;
        }
        /// <summary>
        /// Copy; the Id is left to GetID and SetID.
        /// </summary>
        /// <param name="from">Source</param>
        /// <param name="to">Destination</param>
        public override void Copy(DesignData from, DesignData to)
        {
            to.Name = from.Name;
            to.CrossSectionId = from.CrossSectionId;
            to.MatrixId = from.MatrixId;
            to.NCoeff = from.NCoeff;
            to.VyCoeff = from.VyCoeff;
            to.VzCoeff = from.VzCoeff;
            to.MxCoeff = from.MxCoeff;
            to.MyCoeff = from.MyCoeff;
            to.MzCoeff = from.MzCoeff;
        }
        #endregion
    }
}
