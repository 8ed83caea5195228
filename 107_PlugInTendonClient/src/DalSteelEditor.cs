/*
 * Each method wraps a tendon editor service call: it resolves ITendonEditor from the inherited
 * service pipe, makes one call and passes the outcome to an optional callback. Every method except
 * GetScene2D_Design waits for the service result before calling back. GetScene2D_Design goes
 * through DoWithResolvedInterface and invokes its callback from inside that lambda. No state is
 * kept between calls besides the pipe supplied at construction.
 */
using SyneLin.Common;
using SyneLin.WsCommonWpf;
using PlugIn.TendonService;
using Unity;
using System;
using System.Collections.Generic;
using CI.SceneDrw2D;
using PlugIn.TendonService.Main.DataContract;
using PlugIn.TendonService.Design;

namespace PlugIn.TendonClient
{
   public class DalSteelEditor : DalWsDataRecorder<ITendonEditor, TypeTable>, IDalSteelEditor
   {
        public DalSteelEditor(IWsPipe service)
        : base(service)
        {

        }
        

        
        public MainDataContract Data { get; private set; }

        /// <summary>
        /// Exposes the pipe held by the base class so callers can make their own service calls over
        /// the same pipe.
        /// </summary>
        public IWsPipe WsPipe
        {
            get { return myService; }
        }

        
        public void OpenDG(SyneLin.Common.PlugIn.ModelItemIdentifier dg, Action<bool> callback)
        {
            // The design group counts as opened when the service returns any non-null result; a
            // null result reaches the callback as false.
            var result = myService.ResolveInterface_CompatibilityMode<ITendonEditor>().StartTaskEditDesignGroup(dg);
            if (callback != null)
                callback(result != null);
        }

        public void CloseDG(SyneLin.Common.PlugIn.ModelItemIdentifier dg, Action callback)
        {
            // The callback takes no arguments, so it only signals that the cancel call has
            // returned and carries nothing about its outcome.
            myService.ResolveInterface_CompatibilityMode<ITendonEditor>().CancelTaskEditDesignGroup(dg);
            if (callback != null)
                callback();
        }

        //FilterItemsApplicable
        public void FilterItemsApplicable(List<SyneLin.Common.PlugIn.ModelItemIdentifier> items, Action<List<SyneLin.Common.PlugIn.ModelItemIdentifier>> callback)


        {
            // The service's filtered list is passed straight through, including a null if the
            // service returns one.
            var result = myService.ResolveInterface_CompatibilityMode<ITendonEditor>().FilterItemsApplicable(items);
            if (callback != null)
                callback(result);
        }

        public void CopyLTBRestraintsOntoGroup(int member1DID, SyneLin.Common.PlugIn.ModelItemIdentifier dg, bool ovewrite, Action<MainDataContract> callback)
        {
            ITendonEditor editIfc = myService.ResolveInterface_CompatibilityMode<ITendonEditor>();

            // The member id and the ovewrite flag are wrapped in IntParam and BoolParam objects
            // for the service method, while the design group identifier is passed as is.
            SyneLin.WsLib.IntParam param1 = new SyneLin.WsLib.IntParam();
            param1.value = member1DID;
            SyneLin.Common.PlugIn.ModelItemIdentifier param2 = dg;
            SyneLin.WsLib.BoolParam param3 = new SyneLin.WsLib.BoolParam();
            param3.value = ovewrite;

            // The returned MainDataContract goes to the callback unchanged; the structure variant
            // below differs only in the service method it calls.
            var data = editIfc.StartTaskCopyLTBRestraintsOntoGroup(param1, param2, param3);
            
            if (callback != null)
                callback(data);
        }

        public void CopyLTBRestraintsOntoStructure(int member1DID, SyneLin.Common.PlugIn.ModelItemIdentifier dg, bool ovewrite, Action<MainDataContract> callback)
        {
            ITendonEditor editIfc = myService.ResolveInterface_CompatibilityMode<ITendonEditor>();

            SyneLin.WsLib.IntParam param1 = new SyneLin.WsLib.IntParam();
            param1.value = member1DID;
            SyneLin.Common.PlugIn.ModelItemIdentifier param2 = dg;
            SyneLin.WsLib.BoolParam param3 = new SyneLin.WsLib.BoolParam();
            param3.value = ovewrite;
            var data = editIfc.StartTaskCopyLTBRestraintsOntoStructure(param1, param2, param3);

            if (callback != null)
                callback(data);
        }

        public void CopySteelMemberDataOntoGroup(int member1DID, SyneLin.Common.PlugIn.ModelItemIdentifier dg, Action<MainDataContract> callback)
        {
            ITendonEditor editIfc = myService.ResolveInterface_CompatibilityMode<ITendonEditor>();

            // There is no overwrite flag for member data copies, so only the member id needs
            // wrapping.
            SyneLin.WsLib.IntParam param1 = new SyneLin.WsLib.IntParam();
            param1.value = member1DID;
            var data = editIfc.StartTaskCopySteelMemberDataOntoGroup(param1, dg);

            if (callback != null)
                callback(data);
        }

        public void CopySteelMemberDataOntoStructure(int member1DID, SyneLin.Common.PlugIn.ModelItemIdentifier dg, Action<MainDataContract> callback)
        {
            ITendonEditor editIfc = myService.ResolveInterface_CompatibilityMode<ITendonEditor>();

            SyneLin.WsLib.IntParam param1 = new SyneLin.WsLib.IntParam();
            param1.value = member1DID;
            var data = editIfc.StartTaskCopySteelMemberDataOntoStructure(param1, dg);

            if (callback != null)
                callback(data);
        }


        public void GetScene2D_Design(MainSetupData setup, DesignSetupData taskSetup, Action<Scene2D> callback)
        {

            // Unlike the other methods, the callback fires from inside the lambda, so it runs only
            // when DoWithResolvedInterface invokes it.
            this.myService.DoWithResolvedInterface<ITendonEditor>((i) =>
            {
                var data = i.Scene2D_GetScene2D(setup, taskSetup);
                if (callback != null)
                    callback(data);
            });

        }




    }
}
