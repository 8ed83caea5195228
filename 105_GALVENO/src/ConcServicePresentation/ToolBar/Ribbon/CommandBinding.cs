/*
 * Defines an invisible element that only carries an ICommand and a parameter as dependency
 * properties. XAML can bind both properties, and any code holding the element can read them back.
 * The element never draws or takes layout space.
 */
using GALVENO.UI.Concrete.ServicePoint;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Common;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon
{
    public class CommandBinding : FrameworkElement
    {
        /// <summary>
        /// Registered as a dependency property so it can be the target of a data binding, which a
        /// plain CLR property cannot be.
        /// </summary>
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(System.Windows.Input.ICommand), typeof(CommandBinding));

        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.Register("CommandParameter", typeof(object), typeof(CommandBinding));

        public CommandBinding()
        {
            // Collapsed means no layout space at all, unlike Hidden.
            this.Visibility = Visibility.Collapsed;
        }

        [Bindable(true)]
        public System.Windows.Input.ICommand Command
        {
            get { return (System.Windows.Input.ICommand) GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        [Bindable(true)]
        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }
    }
}
