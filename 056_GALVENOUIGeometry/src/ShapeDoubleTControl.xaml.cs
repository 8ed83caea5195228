/*
 * A WPF view that binds its DataContext to a clone of each new IRegion2D model and exposes
 * PictureName, the path of its image beside the assembly. When the Loaded handler runs, it
 * collapses several rows of its nested ShapeDoubleTGeneralControl so that only the inputs used for
 * this shape remain visible.
 */
using CI.Geometry2D;
using GALVENO.UI.Common;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Geometry
{
    public partial class ShapeDoubleTControl : ObjectViewModelControlBase
    {
        public string PictureName
        {
            get
            {
                string picture = "Pictures\\TTShape.png";

                // The base folder is that of the assembly holding this control's runtime type.
                // When no assembly is found, the relative path is returned unchanged.
                System.Reflection.Assembly currentAssembly = System.Reflection.Assembly.GetAssembly(this.GetType());
                if (currentAssembly != null)
                {
                    System.IO.FileInfo file = new System.IO.FileInfo(currentAssembly.Location);
                    picture = System.IO.Path.Combine(file.DirectoryName, picture);
                }
                return picture;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ShapeDoubleTControl"/> class.
        /// </summary>
        public ShapeDoubleTControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Called whenever view is binding to model
        /// </summary>
        /// <param name="oldValue">Old model</param>
        /// <param name="newValue">New model</param>
        protected override void OnModelChanged(object oldValue, object newValue)
        {
            if (newValue == null)
                return;

            if (oldValue == newValue)
                return;

            // A model that is not IRegion2D throws InvalidCastException here. The view binds to
            // the object Clone returns rather than the one passed in.
            this.DataContext = ((IRegion2D)newValue).Clone();
        }


        void ObjectViewModelControlBase_Loaded(object sender, RoutedEventArgs e)
        {
            // Collapsed, unlike Hidden, also frees layout space, so the remaining rows close up.
            // This hides the top flange thickness label, value, unit and line, the wall haunch
            // label, value and unit, and the web thickness line of the shared general control.
            this.ShapeDoubleTGeneralControl.topFlangeThick.Visibility = Visibility.Collapsed;
            this.ShapeDoubleTGeneralControl.topFlangeThickVal.Visibility = Visibility.Collapsed;
            this.ShapeDoubleTGeneralControl.topFlangeThickUn.Visibility = Visibility.Collapsed;
            this.ShapeDoubleTGeneralControl.topFlangeThickLine.Visibility = Visibility.Collapsed;
            this.ShapeDoubleTGeneralControl.wallHaunch.Visibility = Visibility.Collapsed;
            this.ShapeDoubleTGeneralControl.wallHaunchVal.Visibility = Visibility.Collapsed;
            this.ShapeDoubleTGeneralControl.wallHaunchUn.Visibility = Visibility.Collapsed;
            this.ShapeDoubleTGeneralControl.webThickLine.Visibility = Visibility.Collapsed;
        }

    }
}
