/*
 * Serves as the base view for one settings page whose model is an ISettingsData object. The
 * hosting window sets Model and UnityCont. Its buttons drive Reset, Save, Load, Commit and Cancel,
 * and each of these forwards to the model. ShowLineTypeSelector lets a derived page edit a pen's
 * line type in a modal child window.
 */
namespace GALVENO.UI.Services {
    using System.Windows;
    using Unity;
    using CI.Common;
    using CI.DataModel;
    using GALVENO.ServiceTypes;
    using GALVENO.UI.Common;
    using GALVENO.UI.Common.Controls;
    using GALVENO.UI.Services.Properties;
    using SyneLin.Controls;
    
    
    /// <summary>
    /// Base classse for any page of application settings.
    /// </summary>
    public class SettingsPagePresenter : ObjectViewModelControlBase {
        public SettingsPagePresenter() : 
                base() {
            this.Margin = new Thickness(10);
        }
        
        public IUnityContainer UnityCont {
            get;
            set;
        }
        
        public virtual void Reset() {
            (this.Model as ISettingsData).Reset();
        }
        
        public virtual void Save() {
            string localFileName = FileDialogHelper.SaveFile(Properties.Resources.SettingsXmlFileFilter, 
                    Properties.Resources.SettingsXmlFileTitle, "");
            // No file is written when the save dialog returns null.
            if (localFileName != null) {
                (this.Model as ISettingsData).SaveAs(localFileName);
            }
        }
        
        public virtual void Load() {
            string localFileName = FileDialogHelper.OpenFile(Properties.Resources.SettingsXmlFileFilter, 
                    Properties.Resources.SettingsXmlFileTitle);
            if (localFileName != null) {
                (this.Model as ISettingsData).Load(localFileName);
            }
        }
        
        /// <summary>
        /// Store changed setting to a config file
        /// </summary>
        public override bool Commit() {
            (this.Model as ISettingsData).Save();
            // Always reports success, so the settings window's OK fails only when a derived page's
            // override returns false.
            return true;
        }
        
        /// <summary>
        /// Reload setting when user press "Cancel" button.
        /// </summary>
        public override void Cancel() {
            (this.Model as ISettingsData).Reload();
        }
        
        protected override void OnModelChanged(object oldValue, object newValue) {
            // Null models, the same model again, and anything that does not implement
            // ISettingsData are ignored; an accepted model also becomes the DataContext so the
            // page's bindings read it.
            if ((((newValue == null) || newValue.Equals(oldValue)) 
                        || (newValue is ISettingsData == false))) {
                return;
            }
            this.Model = newValue;
            this.DataContext = Model;
        }
        
        protected bool? ShowLineTypeSelector(object dataContext) {
            PenPresentation penPresentation = dataContext as PenPresentation;
            LineTypeSelector lineTypeSelector = new LineTypeSelector();
            // The selector edits a clone, so cancelling leaves the caller's pen unchanged; only a
            // true dialog result copies the edited values back.
            lineTypeSelector.DataContext = penPresentation.Clone();
            SimpleWindow window = new SimpleWindow();
            window.MyContent = lineTypeSelector;
            window.Title = Properties.Resources.LineProperties;
            // The first open window whose type full name matches the settings window becomes the
            // owner; if none is open, the dialog gets no owner.
            foreach (object item in Application.Current.Windows) {
                if (item.GetType().FullName == "GALVENO.UI.Services.SettingsPresenterWindow") {
                    window.Owner = item as Window;
                    break;
                }
            }
            
            bool? result = window.ShowDialog();
            if ((result.HasValue && result.Value)) {
                penPresentation.CopyFrom(lineTypeSelector.DataContext);
            }
            
            return result;
        }
    }
}
