/*
 * View model behind the settings panel that exposes the shared default settings objects of several
 * modules for binding and saving. The language and decimal-separator properties save on every set,
 * while the other values are written only when SaveAll runs. The customer logo command opens a
 * file dialog and stores the chosen image at the customer logo path, scaled down to fit 200 by 68.
 * It then raises CustomerLogoFilePath so the view reloads it. StartedFromTD is fixed at
 * construction, and the settings control uses it to collapse the language panel.
 */
using GALVENO.UI.Concrete.ServicePoint.Properties;
using GALVENO.UI.Geometry.Properties;
using GALVENO.UI.Presentation2D.Properties;
using GALVENO.UI.Properties;
using Prism.Commands;
using Prism.Services.Dialogs;
using System;
using CI.Common;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using SyneLin.WsBase.Properties;
using GALVENO.UI.Common;
using Math = System.Math;

namespace GALVENO.ConcServicePresentation {
    public class AppSettingVM : NotifyPropertyChangedImpl {
        #region Constructors

        /// <summary>
        /// StartedFromTD has a private setter and is assigned only here.
        /// </summary>
        public AppSettingVM(bool fromTD) {
            CustomerLogoCommand = new DelegateCommand<object>(LoadCustomerLogo);
            StartedFromTD = fromTD;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Each of these returns the module's Settings.Default instance, so edits made through
        /// bindings change the one shared object, and nothing is written to storage until Save is
        /// called.
        /// </summary>
        public GALVENO.UI.Properties.Settings DrawingSetting { get { return GALVENO.UI.Properties.Settings.Default; } }
        public GALVENO.UI.Presentation2D.Properties.Settings Presentation2DSetting { get { return GALVENO.UI.Presentation2D.Properties.Settings.Default; } }
        public GALVENO.UI.Geometry.Properties.Settings ReinfSectSetting { get { return GALVENO.UI.Geometry.Properties.Settings.Default; } }
        public GALVENO.UI.Concrete.ServicePoint.Properties.Settings ConcretePresentationSettings { get { return GALVENO.UI.Concrete.ServicePoint.Properties.Settings.Default; } }
        /// <summary>
        /// true if setting is opened from TD.
        /// </summary>
        public bool StartedFromTD { get; private set; }

        /// <summary>
        /// A new list is built on each get. Every public static property of Colors is parsed back
        /// from its name into a Color and paired with a new SolidColorBrush, which gives entries of
        /// the form ((name, color), brush), such as (("Red", red), red brush).
        /// </summary>
        public IList<KeyValuePair<KeyValuePair<string, Color>, Brush>> ColorsList {
            get {
                IList<KeyValuePair<KeyValuePair<string, Color>, Brush>> colorList = new List<KeyValuePair<KeyValuePair<string, Color>, Brush>>();
                foreach (PropertyInfo pInfo in typeof(Colors).GetProperties()) {
                    Color col = (Color)ColorConverter.ConvertFromString(pInfo.Name);
                    KeyValuePair<string, Color> ppColNam = new KeyValuePair<string, Color>(pInfo.Name, col);
                    KeyValuePair<KeyValuePair<string, Color>, Brush> nkvp = new KeyValuePair<KeyValuePair<string, Color>, Brush>(ppColNam, new SolidColorBrush(col));
                    colorList.Add(nkvp);
                }
                return colorList;
            }
        }

        /// <summary>
        /// Reads and writes the same object as ConcretePresentationSettings, so this value is saved
        /// by SaveAll rather than on set.
        /// </summary>
        public AutoSaveSetting AutoSaveSetting {
            get { return GALVENO.UI.Concrete.ServicePoint.Properties.Settings.Default.AutoSaveSetting; }
            set { GALVENO.UI.Concrete.ServicePoint.Properties.Settings.Default.AutoSaveSetting = value; }
        }

        public string UiLanguage {
            get { return SharedAppSettings.Default.UILanguage; }
            // Saved at once, so the language choice persists even if SaveAll is never called.
            set {
                SharedAppSettings.Default.UILanguage = value;
                SharedAppSettings.Default.Save();
            }
        }

        public bool UseSystemDecimalSeparator {
            get {
                return ConcretePresentationSettings.UseSystemDecimalSeparator;
            }
            set {
                ConcretePresentationSettings.UseSystemDecimalSeparator = value;
                ConcretePresentationSettings.Save();
            }
        }

        public string UserDecimalSeparator {
            get {
                return ConcretePresentationSettings.UserDecimalSeparator;
            }
            set {
                ConcretePresentationSettings.UserDecimalSeparator = value;
                ConcretePresentationSettings.Save();
            }
        }

        public DelegateCommand<object> CustomerLogoCommand { get; set; }

        /// <summary>
        /// Returns an empty string when no logo file exists, so a binding gets no path instead of a
        /// path to a missing file.
        /// </summary>
        public string CustomerLogoFilePath {
            get {
                string fileName = FilePathHelper.GetCustomerLogoFilePath();
                if (File.Exists(fileName)) return fileName;
                return string.Empty;
            }
        }

        #endregion

        #region Other methods

        /// <summary>
        /// Saves setting.
        /// </summary>
        public void SaveAll() {
            DrawingSetting.Save();
            ReinfSectSetting.Save();
            ConcretePresentationSettings.Save();
        }

        /// <summary>
        /// Any failure while storing the image is shown in a message box. CustomerLogoFilePath is raised anyway,
        /// so the view shows whatever file ended up on disk. A cancelled dialog (null path) changes
        /// nothing.
        /// </summary>
        private void LoadCustomerLogo(object obj) {
            var dialogFilter = GALVENO.UI.Concrete.ServicePoint.Properties.Resources.OpenCustomerLogoDialogFilter;
            var dialogTitle = GALVENO.UI.Concrete.ServicePoint.Properties.Resources.OpenCustomerLogoDialogTitle;
            var filePath = UI.Common.FileDialogHelper.OpenFile(dialogFilter, dialogTitle);
            
            if (filePath != null) {
                try {
                    // The returned path is ignored, so success or failure shows only through the
                    // file left on disk.
                    SaveResizedImage(filePath);
                } catch (Exception ex) {
                    MessageBox.Show(ex.Message, dialogTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                }
                OnPropertyChanged("CustomerLogoFilePath");
            }
        }

        private string SaveResizedImage(string filePath) {
            var fileName = FilePathHelper.GetCustomerLogoFilePath();
            // The old logo is removed first so that File.Copy below does not meet an existing
            // file. If the deletion fails, nothing is written and null is returned.
            if (File.Exists(fileName)) {
                try {
                    File.Delete(fileName);
                } catch { return null; }
            }

            var maxDimanesionSize = new Size(200, 68);

            // File.ReadAllBytes closes the chosen file before decoding starts, so the image is
            // decoded from memory.
            using (var ms = new MemoryStream(File.ReadAllBytes(filePath))) {
                var bmp = UI.Common.BitmapHelper.ReadBitmapFrame(ms);
                // The smaller ratio fits both bounds and keeps the aspect ratio. For example, a
                // 400x100 image gives min(0.5, 0.68) = 0.5 and becomes 200x50. A 100x50 image
                // gives min(2, 1.36) = 1.36 and is copied unchanged, because images are never
                // enlarged.
                var scale = Math.Min(maxDimanesionSize.Width / bmp.Width, maxDimanesionSize.Height / bmp.Height);
                if (scale >= 1) {
                    File.Copy(filePath, fileName);
                    return fileName;
                }

                var newSize = new Size(bmp.Width * scale, bmp.Height * scale);
                var result = UI.Common.BitmapHelper.ToByteArray(UI.Common.BitmapHelper.FastResize(bmp, newSize));
                File.WriteAllBytes(fileName, result);
            }

            return fileName;
        }
        #endregion

    }
}
