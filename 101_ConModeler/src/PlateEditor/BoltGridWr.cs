/*
 * Wraps a BoltGridData through the DiWrapper base, exposing its name, ID, exploded flag and
 * default size factor, and gives the base the ID access and copy logic for that data type.
 */
using SyneLin.Common;
using Unity;

namespace ConModeler.PlateEditor
{
    /// <summary>
    /// Wrapper for BoltGridData.
    /// </summary>
    public class BoltGridWr : DiWrapper<DataContract.BoltGridData>
    {
        #region Constructor
        [InjectionConstructor]
        public BoltGridWr(IUnityContainer unity) : base(unity)
        { }
        #endregion

        #region Properties
        public string Name { get { return myValue.Name; } }
        /// <summary>
        /// The setter writes and calls ChangedOn only when the value differs, so assigning the
        /// current value raises no change.
        /// </summary>
        public bool Exploded { get { return myValue.Exploded; } set { if (myValue.Exploded != value) { myValue.Exploded = value; ChangedOn(); } } }
        public int ID { get { return myValue.ID; } }
        #endregion

        #region Base methods Copy/Get/Set
        /// <summary>
        /// GetID, SetID and Copy let the base class read and assign IDs and copy data between
        /// BoltGridData instances through BoltGridData.Copy.
        /// </summary>
        public override int GetID(DataContract.BoltGridData from) => from.ID;

        public override void SetID(DataContract.BoltGridData to, int id) => to.ID = id;

        public override void Copy(DataContract.BoltGridData from, DataContract.BoltGridData to) => DataContract.BoltGridData.Copy(from, to);

        /// <summary>
        /// The double is compared exactly, so any difference, however small, counts as a change.
        /// </summary>
        public double DefaultSizeFactor { get { return myValue.DefaultSizeFactor; }  set { if (myValue.DefaultSizeFactor != value) { myValue.DefaultSizeFactor = value; ChangedOn(); } } }

        #endregion
    }
}
