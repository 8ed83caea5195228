using System;
using System.Windows.Media;
using CI.GraphicModel.Strategy.PointStrategy;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;

namespace GALVENO.Presenter.Point
{
    /// <summary>
    /// Point Object View Setup
    /// </summary>
    public class PointObjectViewSetup : IPointViewSetup
    {
        /// <summary>
        /// Defaults for a point symbol: no offset or rotation, scale 1, a partly transparent green,
        /// and size 0.05.
        /// </summary>
        public PointObjectViewSetup()
        {
            this.Is3DArrow = true;
            this.OffsetX = 0;
            this.OffsetY = 0;
            this.OffsetZ = 0;
            this.ScaleXYZ = 1;
            this.TypeStrategy = PointStrategyTypes.BasePointStrategy;
            // Alpha 150 of 255 makes the default symbol partly see-through.
            this.Color = Color.FromArgb(150, 0, 90, 10);
            this.CrossSection = null;
            this.Direction = new Vector3D(0, 0, 1);
            this.Height = 6;
            this.RotationX = 0;
            this.RotationY = 0;
            this.RotationZ = 0;
            this.ScaleY = 1;
            this.ScaleZ = 1;
            this.Size = 0.05;
            this.Upwards = false;
            this.Value = 1;
        }

        /// <summary>
        /// Value copy of every property. CrossSection is copied by reference only, so both setups
        /// share one polyline.
        /// </summary>
        public PointObjectViewSetup(PointObjectViewSetup pointStrategy)
        {
            this.Is3DArrow = pointStrategy.Is3DArrow;
            this.OffsetX = pointStrategy.OffsetX;
            this.OffsetY = pointStrategy.OffsetY;
            this.OffsetZ = pointStrategy.OffsetZ;
            this.ScaleXYZ = pointStrategy.ScaleXYZ;
            this.TypeStrategy = pointStrategy.TypeStrategy;            
            this.Color = pointStrategy.Color;
            this.CrossSection = pointStrategy.CrossSection;
            this.Direction = pointStrategy.Direction;
            this.Height = pointStrategy.Height;
            this.RotationX = pointStrategy.RotationX;
            this.RotationY = pointStrategy.RotationY;
            this.RotationZ = pointStrategy.RotationZ;
            this.ScaleY = pointStrategy.ScaleY;
            this.ScaleZ = pointStrategy.ScaleZ;
            this.Size = pointStrategy.Size;
            this.Upwards = pointStrategy.Upwards;
            this.Value = pointStrategy.Value;
        }

        /// <summary>
        /// Point Strategy
        /// </summary>
        public Enum TypeStrategy { get; set; }
        /// <summary>
        /// Color of drawing object.
        /// </summary>
        public virtual System.Windows.Media.Color Color { get; set; }
        /// <summary>
        /// To show 3D arrow
        /// </summary>
        public bool Is3DArrow { get; set; }
        /// <summary>
        /// Offset X 
        /// </summary>
        public double OffsetX { get; set; }
        /// <summary>
        /// Offset Y 
        /// </summary>
        public double OffsetY { get; set; }
        /// <summary>
        /// Offset Z
        /// </summary>
        public double OffsetZ { get; set; }
        /// <summary>
        /// System Length of the Node 
        /// </summary>
        public double ScaleXYZ { get; set; }
        /// <summary>
        /// Cross section
        /// </summary>
        public IPolyLine3D CrossSection { get; set; }
        /// <summary>
        /// Direction of the arrow
        /// </summary>
        public Vector3D Direction { get; set; }
        /// <summary>
        /// Height of cone
        /// </summary>
        public double Height { get; set; }
        /// <summary>
        /// Rotation about X 
        /// </summary>
        public double RotationX { get; set; }
        /// <summary>
        /// Rotation about Y 
        /// </summary>
        public double RotationY { get; set; }
        /// <summary>
        /// Rotation about Z 
        /// </summary>
        public double RotationZ { get; set; }
        /// <summary>
        /// Length of build-up cone
        /// </summary>
        public double ScaleY { get; set; }
        /// <summary>
        /// Diameter of build-up cone
        /// </summary>
        public double ScaleZ { get; set; }
        /// <summary>
        /// Radius of drawing the rectangle object
        /// </summary>
        public double Size { get; set; }
        /// <summary>
        /// Use the upward direction
        /// </summary>
        public bool Upwards { get;  set; }
        /// <summary>
        /// Value
        /// </summary>
        public double Value { get; set; }
    }
}
