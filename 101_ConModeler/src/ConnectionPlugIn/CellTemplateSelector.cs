using System.Windows;
using System.Windows.Controls;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Class used for selecting a data template for props grid row if item is enabled/disabled
	/// </summary>
	/// <seealso cref="System.Windows.Controls.DataTemplateSelector" />
	public class CellTemplateSelector : DataTemplateSelector
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="CellTemplateSelector" /> class.
        /// </summary>
        public CellTemplateSelector()
        {
		}

        /// <summary>
        /// Overloaded. When implemented in a derived class, returns a data template based on custom logic.
        /// </summary>
        /// <param name="item">The data object for which to select the template.</param>
        /// <param name="container">The data-bound object.</param>
        /// <returns>
        /// Returns a <see cref="T:System.Windows.DataTemplate"/> or null. The default value is null.
        /// </returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if(item == null)
                return null;

		    // IsEnabledDataMember must name a public property on the item's runtime type. If it is
		    // unset or the property is missing, this line throws instead of returning null.
		    object propValue = item.GetType().GetProperty(IsEnabledDataMember).GetValue(item, null);
   	        // A property that yields null selects no template, the same as a null item.
   	        if(propValue == null)
		        return null;
            
            // The property value is unboxed as bool. A non-bool value throws InvalidCastException.
            if((bool)propValue == true)
		        return EnabledCell;
            
		    return DisabledCell;
        }

        /// <summary>
        /// Gets or sets the data template that is used for enabled cell.
        /// </summary>
        /// <value>
        /// The enabled cell.
        /// </value>
        public DataTemplate EnabledCell
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the data template that is used for disabled cell.
        /// </summary>
        /// <value>
        /// The disabled cell.
        /// </value>
        public DataTemplate DisabledCell
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the name of the is enable data member.
        /// </summary>
        /// <value>
        /// The name of the is enable data member.
        /// </value>
        public string IsEnabledDataMember
        {
            get;
            set;
        }
    }

}
