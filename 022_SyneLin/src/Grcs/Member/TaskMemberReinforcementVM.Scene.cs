/*
 * Part of the reinforcement task view model that gets the reinforcement scene from the service and
 * sends library templates back for redesign or a design-table refresh. The field myScene holds the
 * last scene received, and redesign and CleanMyScene set it back to null.
 */
using CI.SceneDrw2D;
using SyneLin.Common.BL;
using SyneLin.Common.PlugIn;
using SyneLin.OM.Data;
using SyneLin.OM.Mprl;
using SyneLin.Validation;
using SyneLin.WsLibBlock2DService;
using SyneLin.WsLibBlock2DService.Services;
using SyneLin.WsLibCssClient.Select;
using SyneLin.WsLibCssClient.Services;
using SyneLin.WsLibCssClient.VM;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.Grcs;
using SyneLin.WsLibCssService.Messages;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using tlang = PrideZa.Language.StringResource;
namespace SyneLin.Grcs.Member
{
    /// <summary>
    /// Task view of member reinforcement, VM is agregator for more task VM
    /// </summary>
    public partial class TaskMemberReinforcementVM : SyneLin.Common.PlugIn.VMControllerChild<MemberGrcsEditorVM, MemberReinforcementSetupDataWr, IGrcsEditorDAL>, ITaskReinforcement
    {
        #region public interface

        /// <summary>
        /// My new scene from configuration with legend
        /// </summary>
        /// <param name="callback">Scene2D in return</param>
        public override void SceneProvider(Action<CI.SceneDrw2D.Scene2D> callback)
        {
            // The scene is built from the current member parameters in the Reinforcement regime;
            // the lambda first stores it in myScene, then passes it on to the callback only when
            // one was given.
            myService.GetSceneMsg(myService.MemberDesignHelper.currentParamsWr(), GrcsParameters.CrssScene2DRegime.Reinforcement, (CI.SceneDrw2D.Scene2D scene) =>
            {
                myScene = scene;
                if (callback != null) callback(myScene);
            });
        }
        #endregion

        #region private function

            private bool ReDesign(LibReinfSectItemVM libData, Guid libId)
            {
                            // A fresh ReinfSectData is tied to the library id and titled from the
                            // library item before it goes to the service.
                            var rfdataTemp = new ReinfSectData();
                            rfdataTemp.SetLibGuid(libId);
                            rfdataTemp.Init(libData.title);
                            myService.GetEditTemplateReDesignMsg(rfdataTemp, (ReinfSectData x) =>
                            {
                                // The stored scene shows the template as it was before the
                                // redesign, so it is dropped before the reinforcement task views
                                // are updated.
                                myScene = null;

                                UpdateTaskViewsBy(TasksDefinitionVM.TVM_MemberReinforcement_Id);
                            });
                            // True is returned once the request is sent, whatever the service
                            // callback later does.
                            return true;
            }
        private bool RefreshTemplateDesignTable(LibReinfSectItemVM libData, Guid libId)
        {
            var rfdataTemp = new ReinfSectData();
            rfdataTemp.SetLibGuid(libId);
            rfdataTemp.Init(libData.title);
            // The callback is empty, so the refreshed data is discarded and myScene and the task
            // views stay as they are.
            myService.RefreshTemplateDesignTableMsg(rfdataTemp, (ReinfSectData x) =>
            {
            });
            return true;
        }
        #endregion
        #region helpers
        /// <summary>
        /// hacknuti by slabem
        /// </summary>
        private bool SlabMode => (myOwner.platformType == GrcsMemberType.Slab || myOwner.platformType == GrcsMemberType.Wall);

        /// <summary>
        /// Drops the stored scene, the same reset ReDesign performs in its callback.
        /// </summary>
        private void CleanMyScene()
            {
                myScene = null;
            }
        #endregion
        
    }
}
