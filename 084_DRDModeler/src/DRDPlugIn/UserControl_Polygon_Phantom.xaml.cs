namespace DRDModeler.DRDPlugIn
{
    using SyneLin.Controls;
	using System;
	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Markup;

    public class GeneralPolygonWindow : SimpleWindow, IComponentConnector
    {
        internal GeneralPolygonWindow GeneralShape;
        internal GeneralShapeControl generalShapeControl;
        private bool _contentLoaded;

        public GeneralPolygonWindow(GeneralPolylineDataVM vm)
        {
            base.DataContext = vm;
            this.InitializeComponent();
            generalShapeControl.DataContext = vm.Polyline;
        }

        [GeneratedCode("PresentationBuildTasks", "4.0.0.0"), DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (!this._contentLoaded)
            {
                this._contentLoaded = true;
                Uri resourceLocator = new Uri(OutlineTree.QuotePlugin(42604), UriKind.Relative);
                Application.LoadComponent(this, resourceLocator);
            }
        }

        [GeneratedCode("PresentationBuildTasks", "4.0.0.0"), DebuggerNonUserCode]
        internal Delegate _CreateDelegate(Type delegateType, string handler)
        {
            return Delegate.CreateDelegate(delegateType, this, handler);
        }

        [EditorBrowsable(EditorBrowsableState.Never), DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    GeneralShape = (GeneralPolygonWindow)target;
                    return;
                case 2:
                    generalShapeControl = (GeneralShapeControl)target;
                    return;
            }
            this._contentLoaded = true;
        }
    }
}
