/*
 * Main view model contract whose only member exposes the shared data wrapper. It has no access
 * modifier, so it is internal to its assembly.
 */
using SyneLin.Common;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Geometry2D;
using FrameModeler.DataProviderService.Data;
using SyneLin.WsBasicTypes;
using SyneLin.OpenModel.Plugin;
using SyneLin.Common.Command;
using SyneLin.WsBase;
using SyneLin.Controls.Modeler;
using CI.SceneDrw2D;
using CI.BasicTypes;
using SyneLin.IdeaProject.Design;
using SyneLin.IdeaProject;

namespace FrameModeler.ViewModels

{
    interface IMainViewModel
    {
        #region Properties

        MainDataWrapper DataWrapper { get; }

        #endregion

    }

}
