using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Effects;
using Prism.Events;
using Prism.Regions;

using CI.Common;
using GALVENO.GMC;
using GALVENO.GMC.Model;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Services.Prestress;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using GALVENO.StructModel;
using System.CodeDom.Compiler;

namespace GALVENO.UI.Services.Prestress
{
    public class TendonDataGrid : ViewModelDataGrid<TendonViewModel>, IComponentConnector, IStyleConnector
    {
        #region Ctors
        public TendonDataGrid()
            : base()
        {
            this.InitializeComponent();

            this.DataContextChanged += this.OnDataContextChanged;
        }
        #endregion
        #region Events
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            string oldValue = this.UnitDiam.TextFormat;
            this.UnitDiam.TextFormat = string.Empty;
            this.UnitDiam.TextFormat = oldValue;
        }


        private void SelectRowDetailSection(object sender, MouseButtonEventArgs e)
        {
            if(sender is DataGridRow row && !(e.OriginalSource is TextBlock))
            {
                bool original = row.Focusable;
                row.Focusable = true;
                row.Focus();
                row.Focusable = original;
            }

        }
        #endregion
        #region Fields
        internal Common.UnitTextBlock UnitDiam;
        internal DataGridTemplateColumn materialDuct;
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
            System.Uri resourceLocater = new System.Uri("/GALVENO.PrestressUI;V23.1.5.1123;component/presenters/tendondatagrid.xaml", System.UriKind.Relative);

            #line 1 "..\..\..\presenters\tendondatagrid.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);

            #line default
            #line hidden
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [GeneratedCode("PresentationBuildTasks", "10.0.6.0")]
        internal System.Delegate _CreateDelegate(System.Type delegateType, string handler) {
            return System.Delegate.CreateDelegate(delegateType, this, handler);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [GeneratedCode("PresentationBuildTasks", "10.0.6.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 2:
            this.UnitDiam = ((GALVENO.UI.Common.UnitTextBlock)(target));
            return;
            case 3:
            this.materialDuct = ((System.Windows.Controls.DataGridTemplateColumn)(target));
            return;
            }
            this._contentLoaded = true;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [GeneratedCode("PresentationBuildTasks", "10.0.6.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IStyleConnector.Connect(int id, object target)
        {
            if (id == 1)
            {
                EventSetter eventSetter = new EventSetter();
                eventSetter.Event = System.Windows.UIElement.PreviewMouseLeftButtonDownEvent;
                eventSetter.Handler = new System.Windows.Input.MouseButtonEventHandler(this.SelectRowDetailSection);
                ((System.Windows.Style)(target)).Setters.Add(eventSetter);
            }
        }
        #endregion
    }
}
