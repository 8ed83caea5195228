using System.Windows;
using System.Windows.Controls;
using Prism.Modularity;
using Prism.Regions;
using CI.Common;

using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using GALVENO.ControlLibraryWpf.GraphicModel;
using CI.ControlLibraryWpf;
using GALVENO.UI.Common;
using GALVENO.UI.Common.UnitsExtensions;
using CI.SceneDrw2D;
using GALVENO.Measure;
using GALVENO.GMC;
using GALVENO.GMC.Graph2D;
using System;
using System.CodeDom.Compiler;
using System.Windows.Markup;
using GALVENO.StructModel.Libraries;
using GALVENO.ControlLibraryWpf.Extensions;
using CI.ProjectData;

namespace GALVENO.UI.Services.Prestress
{
    public class TendonLayoutPresenter : UserControl, IComponentConnector
    {
        #region Ctors

        public TendonLayoutPresenter()
            : base()
        {
            InitializeComponent();

            DataContextChanged += OnDataContextChanged;
        }

        #endregion

        #region Properties
        public ILibraryController LibraryController
        {
            get
            {
                return (ILibraryController)GetValue(LibraryControllerProperty);
            }
            set
            {
                SetValue(LibraryControllerProperty, value);
            }
        }
        #endregion

        #region DependencyProperty

        public static readonly DependencyProperty LibraryControllerProperty;
        #endregion

        #region Static Ctors
        static TendonLayoutPresenter()
        {
            LibraryControllerProperty = WpfModelItemHelper.LibraryControllerProperty.AddOwner(
                typeof(TendonLayoutPresenter),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));
        }
        #endregion

        #region Events
        /// <summary>
        /// After the datacontext has changed, the bindings must be updated. The Template must be detached and attached to the control
        /// in order for the databinding to recognize the change</summary>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            DataTemplateSelector oldValue = this.SGContentXY.ContentTemplateSelector;
            this.SGContentXY.ContentTemplateSelector = null;
            this.SGContentXY.ContentTemplateSelector = oldValue;

            DataTemplateSelector oldValueXZ = this.SGContentXZ.ContentTemplateSelector;
            this.SGContentXZ.ContentTemplateSelector = null;
            this.SGContentXZ.ContentTemplateSelector = oldValueXZ;

            DataTemplateSelector oldValuePretensioned = this.SGContentPretensioned.ContentTemplateSelector;
            this.SGContentPretensioned.ContentTemplateSelector = null;
            this.SGContentPretensioned.ContentTemplateSelector = oldValuePretensioned;

        }
        #endregion

        #region Fields
        internal TendonLayoutPresenter tndLayoutPresenter;
        internal TabControl tabControl1;
        internal TabItem tabTendons;
        internal ContentControl tendonLayout;
        internal TabItem tabTendonGeometryXY;
        internal ContentControl SGContentXY;
        internal TabItem tabTendonGeometryXZ;
        internal ContentControl SGContentXZ;
        internal TabItem tabPretensionedGroup;
        internal ContentControl SGContentPretensioned;
        internal TabItem TendonLayout;
        internal SyneLin.Controls.Html.HtmlControlIE TendonLayoutDocPreview;
        private bool _contentLoaded;
        #endregion

        #region Implementation of IComponentConnector

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        [GeneratedCode("PresentationBuildTasks", "10.0.6.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/GALVENO.PrestressUI;V23.1.5.1123;component/presenters/tendonlayoutpresenter.xaml", System.UriKind.Relative);

            #line 1 "..\..\..\presenters\tendonlayoutpresenter.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);

            #line default
            #line hidden
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [GeneratedCode("PresentationBuildTasks", "10.0.6.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.tndLayoutPresenter = ((GALVENO.UI.Services.Prestress.TendonLayoutPresenter)(target));
            return;
            case 2:
            this.tabControl1 = ((System.Windows.Controls.TabControl)(target));
            return;
            case 3:
            this.tabTendons = ((System.Windows.Controls.TabItem)(target));
            return;
            case 4:
            this.tendonLayout = ((System.Windows.Controls.ContentControl)(target));
            return;
            case 5:
            this.tabTendonGeometryXY = ((System.Windows.Controls.TabItem)(target));
            return;
            case 6:
            this.SGContentXY = ((System.Windows.Controls.ContentControl)(target));
            return;
            case 7:
            this.tabTendonGeometryXZ = ((System.Windows.Controls.TabItem)(target));
            return;
            case 8:
            this.SGContentXZ = ((System.Windows.Controls.ContentControl)(target));
            return;
            case 9:
            this.tabPretensionedGroup = ((System.Windows.Controls.TabItem)(target));
            return;
            case 10:
            this.SGContentPretensioned = ((System.Windows.Controls.ContentControl)(target));
            return;
            case 11:
            this.TendonLayout = ((System.Windows.Controls.TabItem)(target));
            return;
            case 12:
            this.TendonLayoutDocPreview = ((SyneLin.Controls.Html.HtmlControlIE)(target));
            return;
            }
            this._contentLoaded = true;
        }

        #endregion
    }

}
