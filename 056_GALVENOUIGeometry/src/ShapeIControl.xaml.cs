/*
 * A WPF view that binds its DataContext to a clone of each new IRegion2D model and offers
 * PictureName, the path of its image in a Pictures folder beside the assembly. When the Loaded
 * handler runs, it collapses the top and bottom flange thickness rows of its nested
 * ShapeIgeneralControl.
 */
using CI.Geometry2D;
using GALVENO.UI.Common;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Geometry
{
    public partial class ShapeIControl : ObjectViewModelControlBase
    {
        public string PictureName
        {
            get
            {
                string picture = "Pictures\\IShape.png";

                // The relative path is joined to the folder of the assembly holding the runtime
                // type. Without an assembly, the relative path is returned.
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
        /// Initializes a new instance of the <see cref="ShapeIControl"/> class.
        /// </summary>
        public ShapeIControl()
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

            // A model that is not IRegion2D throws InvalidCastException. The view binds to the
            // clone, not to the passed object.
            this.DataContext = ((IRegion2D)newValue).Clone();
        }


        void ObjectViewModelControlBase_Loaded(object sender, RoutedEventArgs e)
        {
            // Collapsing (not hiding) removes the top and bottom flange thickness label, value,
            // unit and line from the nested control's layout. Each run sets them Collapsed again,
            // so repeated Loaded events give the same result.
            this.ShapeIgeneralControl.topFlangeThick.Visibility = Visibility.Collapsed;
            this.ShapeIgeneralControl.topFlangeThickVal.Visibility = Visibility.Collapsed;
            this.ShapeIgeneralControl.topFlangeThickUn.Visibility = Visibility.Collapsed;
            this.ShapeIgeneralControl.topFlangeThickLine.Visibility = Visibility.Collapsed;
            this.ShapeIgeneralControl.bottomFlangeThick.Visibility = Visibility.Collapsed;
            this.ShapeIgeneralControl.bottomFlangeThickVal.Visibility = Visibility.Collapsed;
            this.ShapeIgeneralControl.bottomFlangeThickUn.Visibility = Visibility.Collapsed;
            this.ShapeIgeneralControl.bottomFlangeThickLine.Visibility = Visibility.Collapsed;
        }
    }
}
