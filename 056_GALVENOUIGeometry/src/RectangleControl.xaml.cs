/*
 * Edits a rectangular region through data binding. When a model arrives, SetTooltips picks the
 * title and dimension tooltips by the region's type, and the DataContext is set to the result of
 * calling Clone() on it. The four picture properties build image paths in a Pictures folder beside
 * the assembly that contains this control's runtime type.
 */
using System.IO;
using System.Windows;
using CI.Geometry2D;
using GALVENO.UI.Common;

namespace GALVENO.UI.Geometry
{
    /// <summary>
    /// Interaction logic for RectangleControl.xaml
    /// </summary>
    public partial class RectangleControl : ObjectViewModelControlBase
    {
        /// <summary>
        /// constructor of the rectangle control
        /// </summary>
        public RectangleControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Null or unchanged models are ignored; any other model must be an IRegion2D, because it
        /// is cast before cloning.
        /// </summary>
        protected override void OnModelChanged(object oldValue, object newValue)
        {

            if (newValue == null)
                return;

            if (oldValue == newValue)
                return;

            SetTooltips(newValue);

            // The control binds to the object that Clone() returns, not to the model passed in.
            object clonedShape = ((IRegion2D)newValue).Clone();
            this.DataContext = clonedShape;
        }

        private void SetTooltips(object shape)
        {
            // Visibility is reset first so that hiding done for a two-way slab does not persist
            // when another type is shown next.
            Prop0.Visibility = Prop01.Visibility = Prop02.Visibility = Visibility.Visible;
            // The branches are tested in order and the first match wins; any type not listed gets
            // the beam title and tooltips.
            if (shape is Rectangle2DCompressionMember)
            {
                this.PresentedObjectTypeName = Properties.Resources.RectangleControlTitleCompression;
                Prop0.ToolTip = Properties.Resources.RectangleControlTooltipBeamWidth;
                Prop1.ToolTip = Properties.Resources.RectangleControlTooltipBeamDepth;
            }
            else if(shape is Rectangle2DSlab)
            {
                this.PresentedObjectTypeName = Properties.Resources.RectangleControlTitleSlab;
                Prop0.ToolTip = Properties.Resources.RectangleControlTooltipSlabWidth;
                Prop1.ToolTip = Properties.Resources.RectangleControlTooltipSlabDepth;
            }
            else if (shape is RectangleTwoWaySlab)
            { 
                // Tooltips for Prop0 are still assigned, although the lines below hide it for this
                // type.
                this.PresentedObjectTypeName = Properties.Resources.RectangleControlTitleTwoWaySlab;
                Prop0.ToolTip = Properties.Resources.RectangleControlTooltipSlabWidth;
                Prop1.ToolTip = Properties.Resources.RectangleControlTooltipSlabDepth;
                // Width is not applicable
                Prop0.Visibility = Prop01.Visibility = Prop02.Visibility = Visibility.Hidden;
            }
            else
            {
                this.PresentedObjectTypeName = Properties.Resources.RectangleControlTitleBeam;
                Prop0.ToolTip = Properties.Resources.RectangleControlTooltipBeamWidth;
                Prop1.ToolTip = Properties.Resources.RectangleControlTooltipBeamDepth;
            }
        }


        /// <summary>
        /// The relative path is joined to the assembly's directory; if GetAssembly returns null,
        /// the relative path is returned unchanged. The other three picture properties follow the
        /// same steps with other file names.
        /// </summary>
        public string PictureNameBeam
        {
            get
            {
                string strImgPath = @"Pictures\Rectangle.png";
                
                // GetType() gives the runtime type, so a derived control resolves the path beside
                // its own assembly.
                System.Reflection.Assembly ass = System.Reflection.Assembly.GetAssembly(this.GetType());
                if (ass != null)
                {
                    FileInfo fileInfo = new FileInfo(ass.Location);
                    strImgPath = Path.Combine(fileInfo.DirectoryName, strImgPath);
                }
                return strImgPath;
            }
        }
        public string PictureNameColumn
        {
            get
            {
                string strImgPath = @"Pictures\Square.png";

                System.Reflection.Assembly ass = System.Reflection.Assembly.GetAssembly(this.GetType());
                if (ass != null)
                {
                    FileInfo fileInfo = new FileInfo(ass.Location);
                    strImgPath = Path.Combine(fileInfo.DirectoryName, strImgPath);
                }
                return strImgPath;
            }
        }
        public string PictureNameSlab
        {
            get
            {
                string strImgPath = @"Pictures\Slab.png";

                System.Reflection.Assembly ass = System.Reflection.Assembly.GetAssembly(this.GetType());
                if (ass != null)
                {
                    FileInfo fileInfo = new FileInfo(ass.Location);
                    strImgPath = Path.Combine(fileInfo.DirectoryName, strImgPath);
                }
                return strImgPath;
            }
        }
        public string PictureName2DSlab
        {
            get
            {
                string strImgPath = @"Pictures\2DSlab.png";

                System.Reflection.Assembly ass = System.Reflection.Assembly.GetAssembly(this.GetType());
                if (ass != null)
                {
                    FileInfo fileInfo = new FileInfo(ass.Location);
                    strImgPath = Path.Combine(fileInfo.DirectoryName, strImgPath);
                }
                return strImgPath;
            }
        }


    }
}
