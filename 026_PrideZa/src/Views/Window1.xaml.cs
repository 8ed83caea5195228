/*
 * Window class that adds no members to Window, and whose constructor has an empty body.
 */
namespace PrideZa.Views
{
    using System.Windows;
    using System.Windows.Media.Effects;

    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>
    public partial class Window1 : Window
    {
        #region Constructors:

        public Window1()
        {
        }

        #endregion  Constructors
    }
}
