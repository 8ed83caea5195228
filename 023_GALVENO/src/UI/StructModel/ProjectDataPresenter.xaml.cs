/*
 * Protocol chapter whose content is defined entirely in its XAML; the constructor only calls
 * InitializeComponent and sets no DataContext or item source of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using GALVENO.StructModel.Common;
using GALVENO.StructModel.Elements.ProjectData;
using GALVENO.UI.Common;
using GALVENO.UI.StructModel;
using GALVENO.UI.StructModel.DataModel.ProjectData;
using IdeaUnits.Units;



namespace GALVENO.UI.StructModel
{
    /// <summary>
    /// Interaction logic for ProjectDataPresenter.xaml
    /// </summary>
    public partial class ProjectDataPresenter : ProtocolChapter
    {
        public ProjectDataPresenter()
        {
            InitializeComponent();
        }
    }
}
