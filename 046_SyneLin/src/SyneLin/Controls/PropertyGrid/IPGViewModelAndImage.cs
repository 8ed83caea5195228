namespace SyneLin.Controls.PropertyGrid
{
    using System.Windows.Media.Imaging;

    /// <summary>
    /// A property-grid view model that also shows a picture of the item it edits.
    /// </summary>
    public interface IPGViewModelAndImage : IPGViewModel
    {
        BitmapImage Image { get; }
    }
}
