using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using SyneLin.Common;
using SyneLin.WsBase.Objects;
using SyneLin.WsBase;
using SyneLin.WsBase.DataProvider;
using SyneLin.BaseOperations.WS;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using System.Web;
using System.IO;
using CI.Serialization;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
// using CI.Enum: a namespace in no file; declared, it would hide System.Enum from the CI.* files that call Enum.
using SyneLin.BaseOperations.WS.Manager;
using SyneLin.BaseOperations.WS.Resistance;
using System.ServiceModel;
using ConModeler.Data;
#if !SERVICE_LIB
using CI.SceneDrw2D;
using System.Drawing.Imaging;
using CI.Material;
using CI.BasicTypes;
using CI.BasicTypes.Geometry3D;
using System.Reflection;
using ConModeler.ConnectionPlugIn;
using SyneLin.WsLibMath;
using SyneLin.Connections.Model;
using PrideZa.WebReport;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using Unity;
using CI.Geometry;

using ConModeler.ConnectionPlugIn.Mapper;
using ConModeler.Report.HtmlReport;

#endif

namespace ConModeler.DataProviderService
{
    public partial class ConDataProviderService : DataProvider<ConDataContract, ConModel>, IConDataService
    {
        /// <summary>
        /// Generate svg picture of the component of a connection
        /// </summary>
        public string PresentComponent(Guid connectionId, string componentType, int componentId, double width, double height)
        {
            if (!componentType.Trim().Equals("plate"))
                return "<svg xmlns=\"http://www.w3.org/2000/svg\"></svg>";

            var conEditor = myContainer.Container.Resolve<IConnectionEditor>() as ConnectionEditor;
            ConnEditorItem conEditorItem = ConnectionEditorTools.SetActualConnItem(conEditor, connectionId, myModel.Data) as ConnEditorItem;
            IConnectionModel conModel = conEditorItem.ConnectionModel;

            IPlate plate = conModel.AllPlates.Values.FirstOrDefault(p => p.UniqueId == componentId);

            CI.SceneDrw2D.Scene2D scene = new CI.SceneDrw2D.Scene2D();
            if (plate != null)
                ConnItemReportModel.DrawPlateShape(scene, plate, conModel, true, conEditor.UnitsProvider);

            var assembly = System.Reflection.Assembly.GetExecutingAssembly();
            string assemblyFolder = Path.GetDirectoryName(assembly.Location);
            Assembly.LoadFrom(Path.Combine(assemblyFolder, "SyneLin.Scene2DToSvg.dll"));
            var svgPresenterScene2D = new SyneLin.Scene2DToSvg.SvgPresenterScene2D();
            System.Xml.Linq.XElement ps = null;
            var svg = svgPresenterScene2D.Present(width, height, scene, ps);

            return svg.ToString();
        }
    }

    public class ConCloudPresentSetup
    {
        public ConCloudPresentSetup() { }

        public int Case { get; set; }
        public int Member { get; set; }
    }
    /// <summary>
    /// Helper class to connect plates and beam
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract]
    public class ConnectedBeamPlates
    {
        public ConnectedBeamPlates()
        {
        }

        /// <summary>
        /// Beam UniqueID
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public int UniqueId { get; set; }
        /// <summary>
        /// Beam name
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string Name { get; set; }
        /// <summary>
        /// List of unique IDs of the plates that touch the beam
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public System.Collections.Generic.IList<int> PlatesUids { get; set; }
    }
}
