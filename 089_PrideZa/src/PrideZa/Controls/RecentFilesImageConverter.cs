/*
 * Maps a recent-file path, passed as a binding value, to a pack URI of an icon image chosen by the
 * file's extension. Convert hands the value's string form to GetModuleImageSource. That method
 * lowercases the extension, looks it up in a fixed table and falls back to Images/File.png. The
 * converter is one-way, and converting back throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using PrideZa.Controls;

namespace PrideZa.Controls
{
    public class RecentFilesImageConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return GetModuleImageSource(value.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion

        /// <summary>
        /// Starts from the generic icon and replaces it only when a recognised extension is found.
        /// A null or empty path, a path with no extension, or an unknown extension all yield
        /// Images/File.png.
        /// </summary>
        private static string GetModuleImageSource(string filePathName)
        {
            var tempImageSource = @"Images/File.png";
            if (!String.IsNullOrEmpty(filePathName))
            {
                var fileExt = System.IO.Path.GetExtension(filePathName);
                if (!String.IsNullOrEmpty(fileExt))
                {
                    // A bare trailing dot leaves nothing to look up once the dot is dropped, so
                    // only extensions with at least one character after the dot are matched.
                    if (fileExt.Length > 1)
                    {
                        // The leading dot is dropped and case is ignored, so "C:\x\a.IdeaCon"
                        // gives "ideacon" and maps to Images/PrideZaCon.png.
                        var fileExtName = fileExt.Substring(1).ToLower();
                        if (fileExtName != null)
                        {
                            // Several extensions share one icon: tdm and eb reuse rfem.png, and
                            // ideacblt reuses PrideZaPad.png. Any extension not listed falls
                            // through with the default unchanged.
                            switch (fileExtName)
                            {
                                case @"rfem":
                                    tempImageSource = @"Images/rfem.png";
                                    break;
                                case @"tdm":
                                    tempImageSource = @"Images/rfem.png";
                                    break;
                                case @"ideabeam":
                                    tempImageSource = @"Images/PrideZaBeam.png";
                                    break;
                                case @"ideapad":
                                    tempImageSource = @"Images/PrideZaPad.png";
                                    break;
                                case @"ideagts":
                                    tempImageSource = @"Images/PrideZaGTS.png";
                                    break;
                                case @"ideacon":
                                    tempImageSource = @"Images/PrideZaCon.png";
                                    break;
                                case @"ideacbfs":
                                    tempImageSource = @"Images/PrideZaCBFS.png";
                                    break;
                                case @"ideacblt":
                                    tempImageSource = @"Images/PrideZaPad.png";
                                    break;
                                case @"ideacbrl":
                                    tempImageSource = @"Images/PrideZaCBFS.png";
                                    break;
                                case @"ideacblg1":
                                    tempImageSource = @"Images/PrideZaCBFS.png";
                                    break;
                                case @"eb":
                                    tempImageSource = @"Images/rfem.png";
                                    break;
                                case @"geb-bin":
                                    tempImageSource = @"Images/PrideZaGTS.png";
                                    break;
                                case @"idea":
                                    tempImageSource = @"Images/File.png";
                                    break;
                            }
                        }
                    }
                }
            }
            return System.IO.Path.Combine(@"pack://application:,,,/", tempImageSource);
        }
    }
}
