namespace DRDModeler.DRDPlugIn
{
    using SyneLin.GeometricItems;
	using System;
	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Markup;

    public class GeneralShapeControl : UserControl, IComponentConnector
    {
        PolylineViewModel viewModel;
        internal PolylineControl polyLineControl;
        private bool _contentLoaded;

        public GeneralShapeControl()
        {
            this.InitializeComponent();
            base.DataContextChanged += GeneralShapeControl_DataContextChanged;
        }

        void GeneralShapeControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            viewModel = e.NewValue as PolylineViewModel;
            base.DataContext = viewModel;
            polyLineControl.DataContext = viewModel;
        }

        [GeneratedCode("PresentationBuildTasks", "4.0.0.0"), DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (!this._contentLoaded)
            {
                this._contentLoaded = true;
                Uri resourceLocator = new Uri(OutlineTree.QuotePlugin(42784), UriKind.Relative);
                Application.LoadComponent(this, resourceLocator);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never), DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            if (connectionId == 1)
            {
                this.polyLineControl = (PolylineControl)target;
                return;
            }
            this._contentLoaded = true;
        }
    }
}
