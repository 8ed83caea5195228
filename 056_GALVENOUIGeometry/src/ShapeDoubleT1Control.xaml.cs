/*
 * A WPF view that binds to a clone of each new IRegion2D model and offers PictureName, the path of
 * its image in a Pictures folder beside the assembly. A null model, or the same instance again,
 * leaves the DataContext unchanged.
 */
using CI.Geometry2D;
using GALVENO.UI.Common;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Geometry
{
    public partial class ShapeDoubleT1Control : ObjectViewModelControlBase
    {
        public string PictureName
        {
            get
            {
                string picture = "Pictures\\TTShapeGeneral.png";

                // The base folder comes from the assembly of the runtime type. If none is found,
                // the relative path is returned.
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
        /// Initializes a new instance of the <see cref="ShapeDoubleT1Control"/> class.
        /// </summary>
        public ShapeDoubleT1Control()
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

            // The cast throws InvalidCastException for a model that is not IRegion2D. The view
            // then works on the clone, not the original object.
            this.DataContext = ((IRegion2D)newValue).Clone();
        }


        void ObjectViewModelControlBase_Loaded(object sender, RoutedEventArgs e)
        {
        }

    }
}
