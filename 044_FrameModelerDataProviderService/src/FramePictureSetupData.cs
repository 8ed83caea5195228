/*
 * Defines the default drawing styles for a frame model picture: a selection color plus one pen or
 * text setup for each kind of drawn element, such as nodes, beams, beam axes, deformed beams,
 * supports, loads, dimension lines and texts, and filled areas. The constructor assigns every
 * property except DimType, and gives each one its own new setup object. The class is a data
 * contract, so every property is a serialized member that can be sent between service and client.
 */
using System.Web;


using System.Xml.Serialization;

using System.ServiceModel;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Description;

using System.Xaml;

using System.Runtime.Serialization;

using IOPath = System.IO.Path;
using IOFile = System.IO.File;
using IODirectory = System.IO.Directory;

using System.ServiceModel.Activation;

using SyneLin.OpenModel;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Result;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Connection;

using CI.ControlLibraryWpf;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.StructModel;
using CI.LibrariesPresentation;
using CI.SceneDrw2D;

using SyneLin.IdeaProject;
using SyneLin.ConcreteBuilder;
using SyneLin.MprlService;

using Idea.Math;
using System.Windows.Media;
using SyneLin.WsBase;
using System.Windows;
using System.Windows.Controls;


namespace FrameModeler.DataProviderService
{
    /// <summary>
    /// DataContractSerializer does not call the constructor when it deserializes, so a received
    /// instance keeps only the values present in the stream. A member missing from the stream stays
    /// null or default rather than taking the colors set below.
    /// </summary>
    [DataContract()]
    public class FramePictureSetupData
    {
        /// <summary>
        /// Each element kind gets a separate setup object even where the color and number match, as
        /// with Node and Beam, so changing one of them later does not alter another.
        /// </summary>
        public FramePictureSetupData()
        {
            SelectionColor = System.Windows.Media.Colors.Red;

            // Pen setups take a color and a negative number. The text setups below use larger
            // magnitudes, from -0.003 to -0.0035.
            var penPictSetup = new PenPictSetup(System.Windows.Media.Colors.Blue, -0.0002);
            this.Node = penPictSetup;
            var penPictSetup1 = new PenPictSetup(System.Windows.Media.Colors.Blue, -0.0002);
            this.Beam = penPictSetup1;
            var penPictSetup3 = new PenPictSetup(System.Windows.Media.Colors.Red, -0.0002);
            this.BeamAxe = penPictSetup3;
            var penPictSetup4 = new PenPictSetup(System.Windows.Media.Colors.Red, -0.0001);
            this.DeformedBeam = penPictSetup4;
            var penPictSetup5 = new PenPictSetup(System.Windows.Media.Colors.Blue, -0.0002);
            this.Support = penPictSetup5;
            // Filled uses a light gray built from RGB 240, 240, 240 instead of a named color.
            var penPictSetup7 = new PenPictSetup(System.Windows.Media.Color.FromRgb(240, 240, 240), -0.0002);
            this.Filled = penPictSetup7;
            var penPictSetup8 = new TextPictSetup(System.Windows.Media.Colors.Red.Lighten(0.8), -0.0035);
            this.NodeText = penPictSetup8;
            var penPictSetup9 = new TextPictSetup(System.Windows.Media.Colors.Blue, -0.003);
            this.BeamText = penPictSetup9;
            var penPictSetup10 = new PenPictSetup(System.Windows.Media.Colors.Blue, -0.002);
            this.FilledCSS = penPictSetup10;
            var penPictSetup11 = new TextPictSetup(System.Windows.Media.Colors.Blue, -0.0035);
            this.BeamTextCss = penPictSetup11;
            var penPictSetup12 = new PenPictSetup(System.Windows.Media.Colors.Blue, -0.003);
            this.DimLine = penPictSetup12;
            var penPictSetup13 = new PenPictSetup(System.Windows.Media.Colors.Blue, -0.004);
            this.Loads = penPictSetup13;
            var penPictSetup14 = new PenPictSetup(System.Windows.Media.Colors.Blue, -0.0002);
            this.ActualConstructionStageEntity = penPictSetup14;
            var penPictSetup15 = new TextPictSetup(System.Windows.Media.Colors.Red, -0.003);
            this.DimText = penPictSetup15;
        }

        /// <summary>
        /// Red by default, which sets it apart from the blue used by most of the pen setups.
        /// </summary>
        [DataMember()]
        public System.Windows.Media.Color SelectionColor { get; set; }

        [DataMember()]
        public PenPictSetup Node { get; set; }

        [DataMember()]
        public PenPictSetup Beam { get; set; }

        [DataMember()]
        public PenPictSetup ActualConstructionStageEntity { get; set; }

        [DataMember()]
        public PenPictSetup BeamAxe { get; set; }

        [DataMember()]
        public PenPictSetup DeformedBeam { get; set; }

        [DataMember()]
        public PenPictSetup Support { get; set; }

        [DataMember()]
        public PenPictSetup Loads { get; set; }

        [DataMember()]
        public TextPictSetup NodeText { get; set; }

        [DataMember()]
        public TextPictSetup BeamText { get; set; }

        [DataMember()]
        public TextPictSetup BeamTextCss { get; set; }

        /// <summary>
        /// Not assigned in the constructor, so a new instance holds the enum's default, the value
        /// 0.
        /// </summary>
        [DataMember()]
        public DimType DimType { get; set; }

        [DataMember()]
        public PenPictSetup DimLine { get; set; }

        [DataMember()]
        public TextPictSetup DimText { get; set; }

        [DataMember()]
        public PenPictSetup Filled { get; set; }

        [DataMember()]
        public PenPictSetup FilledCSS { get; set; }
    }
}
