/*
 * Holds the project data of a connection model, and when a new project is created it fills in
 * default code-setup library data that is missing.
 */
using ConModeler.ConnectionPlugIn;
using ConModeler.Data;
using SyneLin.WsBase.DataProvider;
using SyneLin.WsLib;
using SyneLin.WsLib.PlugIn;
using SyneLin.WsLibCssService;
using System;
using Unity;
using Unity.Resolution;

namespace ConModeler.DataProviderService
{
    public class ConModel : IModel<ConDataContract>, IDisposable
    {
        private IUnityContainer myContainer;

        public ConModel(IUnityContainer container)
        {
            myContainer = container;
        }

        #region IModel

        public void CreateNewProject(string param, ConDataContract data)
        {
            // A null data argument falls back to the default contract for CodeType.Generic.
            if (data != null)
            {
                Data = data;
            }
            else
            {
                this.Data = ConDataContract.CreateDefault(CodeType.Generic);
            }

            var cssData = this.Data.CodeSetup;

            // Library data is created only when a code setup exists and has none yet, so supplied
            // library data is kept. The factory is resolved from the container and builds its
            // defaults from the setup's TypeId.
            if ((cssData != null) && (cssData.LibData == null))
            {
                var fact = myContainer.Resolve<CodeSetupFactory>();

                var item = fact.CreateType(cssData.TypeId);
                cssData.LibData = item.CreateDefine().InitData.Clone();
            }
        }
        #endregion

        public ConDataContract Data { get; set; }

        #region IModel
        public string GetModelTypeName()
        {
            return "Css";
        }
        #endregion

        #region IDisposable
        public void Dispose()
        {
        }
        #endregion
    }
}
