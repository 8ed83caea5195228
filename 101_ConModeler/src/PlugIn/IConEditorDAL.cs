using ConModeler.Data;
using ConModeler.Data.DataContract;
using CI.GraphicModel;
using CI.SceneDrw2D;
using SyneLin.Common;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using System;
using System.Windows.Media.Media3D;
using SyneLin.ConnectionCheckSetup;
using PrideZa.ConnectionBasicTypes;
using SyneLin.Connections;

namespace ConModeler.PlugIn
{
    public partial interface IConEditorDAL
    {
        /// <summary>
        /// Gets the main scene2 D.
        /// </summary>
        /// <param name="drawingSetup">The drawing setup.</param>
        /// <param name="callback">The callback.</param>
        void MainScene2D(ConPresenterSetup drawingSetup, Action<Scene2D> callback);

        /// <summary>
        /// Gets the section scene2 D.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="sectionID">The section identifier.</param>
        /// <param name="setup">The setup.</param>
        /// <param name="callback">The callback.</param>
        void SectionScene2D(ConDataContract data, Int32 sectionID, SectionPresenterSetup setup, Action<Scene2D> callback);

        /// <summary>
        /// Same signature as GetBoltAssemblyData on IConnectionEditorDAL.
        /// </summary>
        void GetBoltAssemblyData(FastenerMprlData mprlId, Action<BoltAssemblyData> callback);

        ConDataContract Data { get; }

        /// <summary>
        /// Exposed as a property, not through a callback.
        /// </summary>
        IWsPipe WsPipe { get; }

    }
}
