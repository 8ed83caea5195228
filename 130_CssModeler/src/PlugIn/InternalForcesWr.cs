using CssModeler.Data;
using SyneLin.Common;
using Unity;

namespace CssModeler.PlugIn
{
    /// <summary>
    /// Wrapper for <see cref="InternalForces"/>
    /// </summary>
    public class InternalForcesWr : DiWrapper<InternalForces>
    {
        #region Construction
        /// <summary>
        /// The attribute tells Unity to use this constructor, so the container passes itself in.
        /// </summary>
        [InjectionConstructor()]
        /// <summary>
        /// Constructs wrapper.
        /// </summary>
        /// <param name="unity">IoC container.</param>
        public InternalForcesWr(IUnityContainer unity)
            : base(unity)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets and sets the actions matrix Id.
        /// </summary>
        public int MatrixId { 
            get => myValue.MatrixId;
            set
            {
                // Every setter except Name passes null to ChangedOn instead of its own property
                // name.
                myValue.MatrixId = value;
                ChangedOn(null);
            }
        }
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
        /// Gets and sets the check internal force
        /// </summary>
        public bool Check
        {
            get => myValue.Check;
            set
            {
                myValue.Check = value;
                ChangedOn(null);
            }
        }
        /// <summary>
        /// Gets and sets the N internal force
        /// </summary>
        public double N
        {
            get => myValue.N;
            set
            {
                myValue.N = value;
                ChangedOn(null);
            }
        }
        /// <summary>
        /// Gets and sets the Vy internal force
        /// </summary>
        public double Vy
        {
            get => myValue.Vy;
            set
            {
                myValue.Vy = value;
                ChangedOn(null);
            }
        }
        /// <summary>
        /// Gets and sets the Vz internal force
        /// </summary>
        public double Vz
        {
            get => myValue.Vz;
            set
            {
                myValue.Vz = value;
                ChangedOn(null);
            }
        }
        /// <summary>
        /// Gets and sets the Mx internal force
        /// </summary>
        public double Mx
        {
            get => myValue.Mx;
            set
            {
                myValue.Mx = value;
                ChangedOn(null);
            }
        }
        /// <summary>
        /// Gets and sets the My internal force
        /// </summary>
        public double My
        {
            get => myValue.My;
            set
            {
                myValue.My = value;
                ChangedOn(null);
            }
        }
        /// <summary>
        /// Gets and sets the Mz internal force
        /// </summary>
        public double Mz
        {
            get => myValue.Mz;
            set
            {
                myValue.Mz = value;
                ChangedOn(null);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Gets the ID of the `from`
        /// </summary>
        /// <param name="from"></param>
        /// <returns></returns>
        public override int GetID(InternalForces from)
        {
            // The Id is read from the record, so each internal-force record keeps its own
            // identity.
            return from.Id;
        }
        /// <summary>
        /// Set the `id` to the `to`
        /// </summary>
        /// <param name="to"></param>
        /// <param name="id"></param>
        public override void SetID(InternalForces to, int id)
        {
            to.Id = id;
        }
        /// <summary>
        /// Copy
        /// </summary>
        /// <param name="from">Source</param>
        /// <param name="to">Destination</param>
        public override void Copy(InternalForces from, InternalForces to)
        {
            // Copy moves only the values listed here and leaves Id alone; identity is handled by
            // GetID and SetID.
            to.MatrixId = from.MatrixId;
            to.Name = from.Name;
            to.Check = from.Check;
            to.N = from.N;
            to.Vy = from.Vy;
            to.Vz = from.Vz;
            to.Mx = from.Mx;
            to.My = from.My;
            to.Mz = from.Mz;

        }
        #endregion
    }
}
