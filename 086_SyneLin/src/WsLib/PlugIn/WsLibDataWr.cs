using SyneLin.Common;
using Unity;

namespace SyneLin.WsLib.PlugIn
{
    /// <summary>
    /// The wrapper of a library item's data (the code setup of an editor's data, …). The data has no
    /// id of its own: the wrapper keeps the key that the data's dictionary gives it.
    /// </summary>
    public class WsLibDataWr<T> : DiWrapper<T> where T : WsLibData
    {
        private int myId;

        [InjectionConstructor]
        public WsLibDataWr(IUnityContainer unity) : base(unity) { }

        public override int GetID(T from) => myId;

        public override void SetID(T to, int id) => myId = id;

        public override void Copy(T from, T to) => WsLibData.Copy(from, to);

        /// <summary>The wrapper takes the key whether or not the data would take it: the data has no id.</summary>
        public override void SetDataAndParents(T data, int id, IDiWrapperCollection parent, bool setId)
        {
            myId = id;
            base.SetDataAndParents(data, id, parent, setId);
        }
    }
}
