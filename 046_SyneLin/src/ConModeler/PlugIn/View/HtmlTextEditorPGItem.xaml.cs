/*
 * User control that shows a short status text saying whether its HtmlContent dependency property
 * holds any text. It also carries add, edit and clear buttons that can be given 12-pixel icons. A
 * change to HtmlContent and the Loaded event both call UpdateView, which picks one of two resource
 * strings for the text box. Dispose only records that it has run.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace ConModeler.PlugIn.View
{
    /// <summary>
    /// Interaction logic for HtmlTextEditorPGItem.xaml
    /// </summary>
    public partial class HtmlTextEditorPGItem : UserControl, IDisposable
    {
        /// <summary>
        /// The property defaults to an empty string and uses AffectsMeasure, so layout is measured
        /// again after each change. Its callback sends every change to UpdateView on the instance
        /// that owns it.
        /// </summary>
        public static readonly DependencyProperty HtmlContentProperty =
            DependencyProperty.Register("HtmlContent", typeof(string), typeof(HtmlTextEditorPGItem),
                new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.AffectsMeasure, new PropertyChangedCallback(OnHtmlContentChanged)));

        bool disposed;

        public HtmlTextEditorPGItem()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Passing false sets the three icons, and passing true leaves the buttons as the markup
        /// defines them. Only add and edit get the one-pixel side margin; clear keeps its own.
        /// </summary>
        public HtmlTextEditorPGItem(bool noIcon) : this()
        {
            if (!noIcon)
            {
                addBtn.Content = GetImage("/SyneLin.Controls;component/Images/add16.png");
                editBtn.Content = GetImage("/SyneLin.Controls;component/Images/Edit16.png");
                clearBtn.Content = GetImage("/SyneLin.Controls;component/Images/delete16.png");
                addBtn.Margin = new Thickness(1, 0, 1, 0);
                editBtn.Margin = new Thickness(1, 0, 1, 0);
            }
        }

        public string HtmlContent
        {
            get { return (string)GetValue(HtmlContentProperty); }
            set { SetValue(HtmlContentProperty, value); }
        }

        static void OnHtmlContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The cast guards against the callback running for an object of another type, in which
            // case nothing happens.
            HtmlTextEditorPGItem v = d as HtmlTextEditorPGItem;

            if (v != null)
            {
                v.UpdateView();
            }
        }

        private static Image GetImage(string imageUri)
        {
            // The relative pack URI must name a resource compiled into the SyneLin.Controls
            // assembly, or the image stays blank.
            return new Image()
            {
                Source = new BitmapImage(new Uri(imageUri, UriKind.Relative)),
                Height = 12,
                Width = 12,
                Margin = new Thickness(1),
                VerticalAlignment = VerticalAlignment.Center,
                HorizontalAlignment = HorizontalAlignment.Center
            };
        }

        private void OnLoaded(object sender, EventArgs e)
        {
            UpdateView();
        }

        /// <summary>
        /// Null and empty both count as empty, so clearing HtmlContent to either shows
        /// EditEmptyReportMsg. Any other text, even whitespace, shows EditReportMsg.
        /// </summary>
        private void UpdateView()
        {
            if (string.IsNullOrEmpty(HtmlContent))
            {
                this.myTxtBox.Text = SyneLin.Controls.Properties.Resources.EditEmptyReportMsg;
            }
            else
            {
                this.myTxtBox.Text = SyneLin.Controls.Properties.Resources.EditReportMsg;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only sets the flag, so a second call returns at once.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
                return;

            disposed = true;
        }
    }
}
