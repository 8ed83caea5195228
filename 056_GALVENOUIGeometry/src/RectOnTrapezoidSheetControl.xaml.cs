/*
 * A WPF view that binds its DataContext to a clone of each new IRegion2D model it is given, and
 * exposes PictureName, the path of its image inside a Pictures folder next to the assembly.
 */
using CI.Geometry2D;
using GALVENO.UI.Common;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Geometry
{
    public partial class RectOnTrapezoidSheetControl : ObjectViewModelControlBase
    {
        public string PictureName
        {
            get
            {
                string picture = "Pictures\\RectOnTrapezoidSheet.png";

                // The relative path is joined to the folder of the assembly that holds this
                // control's runtime type. If no assembly is found, the path is returned relative.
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
        /// Initializes a new instance of the <see cref="RectOnTrapezoidSheetControl"/> class.
        /// </summary>
        public RectOnTrapezoidSheetControl()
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

            // This is a reference comparison, so setting the same instance again does not clone it
            // again.
            if (oldValue == newValue)
                return;

            // A model that is not IRegion2D throws InvalidCastException here. The view binds to
            // the object Clone returns, not to the object passed in.
            this.DataContext = ((IRegion2D)newValue).Clone();
        }


        void ObjectViewModelControlBase_Loaded(object sender, RoutedEventArgs e)
        {
        }

    }
}
