namespace DRDModeler.DRDPlugIn
{
    using SyneLin.Controls;
    using System.Windows;
	using System;
	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Windows.Controls;
	using System.Windows.Markup;

    public class GeneralShapeWindow : SimpleWindow, IComponentConnector
    {
        internal GeneralShapeWindow GeneralShape;
        internal GeneralShapeControl generalShapeControl;
        private bool _contentLoaded;

        public GeneralShapeWindow(GeneralShapeDataVM vm)
        {
            base.DataContext = vm;
            this.InitializeComponent();
            generalShapeControl.DataContext = vm.Shape.Outlines[0].Polyline;
        }

        [GeneratedCode("PresentationBuildTasks", "4.0.0.0"), DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (!this._contentLoaded)
            {
                this._contentLoaded = true;
                Uri resourceLocator = new Uri(OutlineTree.QuotePlugin(42962), UriKind.Relative);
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
                    GeneralShape = (GeneralShapeWindow)target;
                    return;
                case 2:
                    generalShapeControl = (GeneralShapeControl)target;
                    return;
            }
            this._contentLoaded = true;
        }
    }
}
