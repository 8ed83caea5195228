namespace DRDModeler.DRDPlugIn
{
    using SyneLin.Client;
    using SyneLin.Controls;
    using SyneLin.GeometricItems;
    using System.Windows;
    using System;
	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Windows.Controls;
	using System.Windows.Markup;
	using Telerik.Windows.Controls;
	using Telerik.Windows.Controls.GridView;

    public class GeometryView : UserControl, IComponentConnector
    {
        bool bLoaded = false;
        internal GeometryView beamViewControl;
        internal System.Windows.Controls.Grid LayoutRoot;
        internal System.Windows.Controls.Grid materialLayoutGrid;
        internal SyneLin.Controls.HeaderTableControl headerTable;
        internal DataGridBeam dataGrid;
        internal SyneLin.Controls.PropertyGrid.PropertyGrid myPpropertyGrid;
        private bool _contentLoaded;

        public GeometryView(TaskGeometryVM inputVM)
        {
            InitializeComponent();

            base.DataContext = inputVM;
            dataGrid.SelectionChanging += new EventHandler<SelectionChangingEventArgs>(DataGrid_SelectionChanging);
            headerTable.Column1.Units = myVM.Units;
            headerTable.Column1.Title = OutlineTree.QuotePlugin(43302);
            headerTable.Column2.Units = myVM.Units;
            headerTable.Column2.Title = OutlineTree.QuotePlugin(38032);
            headerTable.Column3.Units = myVM.Units;
            headerTable.Column3.Title = OutlineTree.QuotePlugin(43323);
            headerTable.Column4.Units = myVM.Units;
            headerTable.Column4.Title = OutlineTree.QuotePlugin(38986);
            headerTable.Column5.Units = myVM.Units;
            headerTable.Column5.Title = OutlineTree.QuotePlugin(5712);
        }

        private TaskGeometryVM myVM
        {
            get
            {
                return (TaskGeometryVM)DataContext;
            }
        }

        void DataGrid_SelectionChanging(object sender, SelectionChangingEventArgs e)
        {
            dataGrid.CommitEdit();
        }

        void Owner_OnChangedDRDesignItem()
        {
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (!bLoaded)
            {
                myVM.Units.Refresh();
                myVM.Selection.OnChangedDRDesignItem += new Action(Owner_OnChangedDRDesignItem);
                bLoaded = true;
            }
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (bLoaded)
            {
                myVM.Selection.OnChangedDRDesignItem -= new Action(Owner_OnChangedDRDesignItem);
                bLoaded = false;
            }
        }

        [GeneratedCode("PresentationBuildTasks", "4.0.0.0"), DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (!this._contentLoaded)
            {
                this._contentLoaded = true;
                Uri resourceLocator = new Uri("/DRDModeler;component/drdplugin/usercontrol_taskgeometry_wpf.xaml", UriKind.Relative);
                Application.LoadComponent(this, resourceLocator);
            }
        }

        [GeneratedCode("PresentationBuildTasks", "4.0.0.0"), DebuggerNonUserCode]
        internal Delegate _CreateDelegate(Type delegateType, string handler)
        {
            return Delegate.CreateDelegate(delegateType, this, handler);
        }

        [EditorBrowsable(EditorBrowsableState.Never), GeneratedCode("PresentationBuildTasks", "4.0.0.0"), DebuggerNonUserCode]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    beamViewControl = (GeometryView)target;
                    beamViewControl.Loaded += new RoutedEventHandler(UserControl_Loaded);
                    beamViewControl.Unloaded += new RoutedEventHandler(UserControl_Unloaded);
                    return;
                case 2:
                    this.LayoutRoot = (System.Windows.Controls.Grid)target;
                    return;
                case 3:
                    this.materialLayoutGrid = (System.Windows.Controls.Grid)target;
                    return;
                case 4:
                    this.headerTable = (SyneLin.Controls.HeaderTableControl)target;
                    return;
                case 5:
                    this.dataGrid = (DataGridBeam)target;
                    return;
                case 6:
                    this.myPpropertyGrid = (SyneLin.Controls.PropertyGrid.PropertyGrid)target;
                    return;
            }
            this._contentLoaded = true;
        }
    }
}
