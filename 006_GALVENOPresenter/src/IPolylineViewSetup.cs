namespace GALVENO.Presenter
{
    /// <summary>
    /// Polyline View Setup
    /// </summary>
    public interface IPolylineViewSetup
    {
        /// <summary>
        /// Line Color
        /// </summary>
        System.Windows.Media.Color Color { get; set; }
    }
}
