/*
 * Declares two enums, nested in the static partial DRResult2DPresenter class, that name options
 * for presenting 2D design results.
 */
using AnalysisModel;
using CI.BasicTypes;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.DataModel;
using CI.SceneDrw2D;
using CI.Presentation2D;
using CI.DataModel.Load;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesignCalculator.Result.Forms;
using SyneLin.DRDesignPresenter.Component;
using SyneLin.DRDesign;
using SyneLin.DRDesign.DataModel;
using SyneLin.DRDesign.DataModel.ComponentModel;
using SyneLin.DRDesign.DataModel.Load;
using SyneLin.DRDesign.DataModel.ConstructionLevel;
using System.Windows;
using SyneLin.DRDesign.DataModel.ComponentModel.Combination;
using CI.Math.Geom2d.Polygon;
using SyneLin.DRDesign.DataModel.Load.LC_Def;
using SyneLin.DRDesign.DataModel.ComponentModel.Element;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRResult2DPresenter
    {
        /// <summary>
        /// Values follow declaration order, so Isobands is 0, Tenzors 1 and IsobandsAndTenzors 2;
        /// an unset field of this type defaults to Isobands.
        /// </summary>
        public enum SaTType
        {
            Isobands,
            Tenzors,
            IsobandsAndTenzors,
        }

        /// <summary>
        /// Full is 0, so it is the default value of an unset field of this type; TensionOnly is 1
        /// and CompressionOnly 2.
        /// </summary>
        public enum SemaphoreType
        {
            Full,
            TensionOnly,
            CompressionOnly
        }
    }
}
