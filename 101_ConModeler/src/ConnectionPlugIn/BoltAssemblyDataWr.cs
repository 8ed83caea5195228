using SyneLin.Common;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using Unity;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Wrapper over a bolt assembly of the project: its catalogue fastener and its library data;
    /// setters mark it changed.
    /// </summary>
    public class BoltAssemblyDataWr : DiWrapper<BoltAssemblyData>
    {
        [InjectionConstructor]
        public BoltAssemblyDataWr(IUnityContainer container) : base(container) { }

        /// <summary>
        /// Wraps a bolt assembly that is not in a collection yet, keeping its id.
        /// </summary>
        public void Initialize(BoltAssemblyData data)
        {
            SetDataAndParents(data, data.Id, null, false);
        }

        public string Name => myValue.ReadName();

        public FastenerMprlData MprlId
        {
            get { return myValue.MprlId; }
            set
            {
                myValue.MprlId = value;
                ChangedOn();
            }
        }

        /// <summary>
        /// A copy of the assembly's library data, so that it changes only through this setter.
        /// </summary>
        public LibItemData LibData
        {
            get { return myValue.LibData?.Clone(); }
            set
            {
                myValue.LibData = value?.Clone();
                ChangedOn();
            }
        }

        override public void Copy(BoltAssemblyData from, BoltAssemblyData to)
        {
            var clone = from.Clone();
            to.Id = clone.Id;
            to.MprlId = clone.MprlId;
            to.TypeId = clone.TypeId;
            to.LibData = clone.LibData;
        }

        override public int GetID(BoltAssemblyData from)
        {
            return from.Id;
        }

        override public void SetID(BoltAssemblyData to, int id)
        {
            to.Id = id;
        }
    }
}
