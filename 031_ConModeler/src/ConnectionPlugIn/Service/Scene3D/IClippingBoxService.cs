/*
 * Exposes one read-write flag, IsInEditMode, reached through
 * IConnectionEditor.GetClippingBoxService.
 */
namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
    public interface IClippingBoxService
    {
        bool IsInEditMode { get; set; }
    }
}
