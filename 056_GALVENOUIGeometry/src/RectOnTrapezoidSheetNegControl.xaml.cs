/*
 * A WPF view that sets its DataContext to a clone of each new IRegion2D model and exposes
 * PictureName, the path of its image in a Pictures folder beside the assembly. A null model leaves
 * the previous clone bound.
 */
using CI.Geometry2D;
using GALVENO.UI.Common;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Geometry
{
    public partial class RectOnTrapezoidSheetNegControl : ObjectViewModelControlBase
    {
        public string PictureName
        {
            get
            {
                string picture = "Pictures\\RectOnTrapezoidSheetNeg.png";

                // The assembly is taken from the runtime type, so its folder becomes the base of
                // the path. Without an assembly, the relative path is returned as is.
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
        /// Initializes a new instance of the <see cref="RectOnTrapezoidSheetNegControl"/> class.
        /// </summary>
        public RectOnTrapezoidSheetNegControl()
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

            // A model that is not IRegion2D fails this cast with InvalidCastException. Bindings
            // edit the clone rather than the passed object.
            this.DataContext = ((IRegion2D)newValue).Clone();
        }


        void ObjectViewModelControlBase_Loaded(object sender, RoutedEventArgs e)
        {
        }

    }
}
