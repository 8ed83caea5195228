/*
 * Shows a project's name, author and number in the header; setting ProjectData copies them into
 * the text blocks at once.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CI.DataModel;
using CI.ProjectData;


namespace GALVENO.UI.Concrete.ServicePoint.Presenters
{
    /// <summary>
    /// Interaction logic for HeaderProjectInfo.xaml
    /// </summary>
    public partial class HeaderProjectInfo : UserControl
    {
        public HeaderProjectInfo()
        {
            InitializeComponent();
        }

        #region Fields
        private IProjectData projectData;
        #endregion


        public IProjectData ProjectData
        {
            get { return projectData;}
            set
            {
                projectData = value;
                ProjectName.Text = projectData.ProjectName;
                // ProjectFileName is read only at the moment ProjectData is set, so it must be
                // assigned first to appear in parentheses after the name.
                if(!String.IsNullOrEmpty(ProjectFileName))
                    ProjectName.Text += " (" + ProjectFileName + ")";
                Designer.Text = projectData.Author;
                ProjectNo.Text = projectData.ProjectNo;
            }
        }

        public string ProjectFileName { get; set; }
    }
}
