/*
 * A ListBox subclass that only loads its XAML, plus a one-way converter that maps a
 * RequiredPartType value to a pack URI for an image stored in the ConModeler assembly's Images
 * folder.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using SyneLin.Controls.PropertyGrid.Editors;
using ConModeler.ConnectionPlugIn.DataContract;
using ConModeler.Workers;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Interaction logic for PartTypeSwitchControl.xaml
	/// </summary>
	public partial class PartTypeSwitchControl : ListBox
	{
		public PartTypeSwitchControl()
		{
			this.InitializeComponent();
		}
	}

    public class RequiredPartTypeToImgConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null) return null;
            // The exact type check returns null for anything that isn't a boxed RequiredPartType,
            // such as an int.
            if (value.GetType() != typeof(RequiredPartType)) return null;

            string path = @"pack://application:,,,/ConModeler;component/Images/";

            switch ((RequiredPartType)value)
            {
                // Beam and BeamSection share one image.
                case RequiredPartType.Beam:
                case RequiredPartType.BeamSection:
                    return new Uri(path + @"SelectedBeam.png");
                    
                case RequiredPartType.Plate:
					return new Uri(path + @"SelectedPlate.png");

				case RequiredPartType.Workplane:
					return new Uri(path + @"SelectedWorkplane.png");

				case RequiredPartType.Not:
					return new Uri(path + @"Delete.ico");

				case RequiredPartType.Bolt:
					return new Uri(path + @"BoltForces_32x32.png");
			
				// Any other part type gets no image.
				default:
					return null;
            }
        }
        /// <summary>
        /// Returning UnsetValue makes the binding leave its source untouched, so the conversion is
        /// one-way.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return DependencyProperty.UnsetValue;
        }
    }
}
