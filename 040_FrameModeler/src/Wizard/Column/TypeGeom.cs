/*
 * Column wizard layouts, implicitly OneStorey = 0 and Multi = 1.
 */
namespace FrameModeler.Wizard.Column
{
    public enum TypeGeom : int
    {
        OneStorey, Multi
    }
}
