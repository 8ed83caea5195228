using System;
using System.Collections.Generic;
using SyneLin.WsLib;

namespace SyneLin.Common
{
    /// <summary>
    /// Client side of a service interface I whose data recorder (Validate, Write, SelfModif) is
    /// called through the pipe; TT names the service's tables. A derived data access adds the
    /// service's own calls through <see cref="myService"/>.
    /// </summary>
    public class DalWsDataRecorder<I, TT> : IDalWsDataRecorder where I : class
    {
        protected IWsPipe myService;
        private readonly string myInstance;

        /// <summary>The table's registrations are made first: the client reads the records' values of those kinds.</summary>
        static DalWsDataRecorder()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TT).TypeHandle);
        }

        /// <summary>The instance is the name of the service's registration of I (null: the default one).</summary>
        public DalWsDataRecorder(IWsPipe service, string instance = null)
        {
            myService = service;
            myInstance = instance;
        }

        public void Validate(string idContract, List<WsDataRecord> data, Action<string> callback)
        {
            myService.Invoke<I, StringParam>(myInstance, "Validate", new object[] { new StringParam(idContract), data }, ret => callback?.Invoke(ret?.Value));
        }

        public void Write(string idContract, WsDataRecorder_WriteType type, List<WsDataRecord> data, Action callback)
        {
            myService.Invoke<I>(myInstance, "Write", new object[] { new StringParam(idContract), new StringParam(type.ToString()), data }, () => callback?.Invoke());
        }

        public void SelfModif(string idContract, byte[] dataModif, Action<List<WsDataRecord>> callback)
        {
            myService.Invoke<I, List<WsDataRecord>>(myInstance, "SelfModif", new object[] { new StringParam(idContract), dataModif }, ret => callback?.Invoke(ret));
        }
    }
}
