/*
 * Beam wizard layouts, implicitly OneSpan = 0, Cantilevers = 1, Continuous = 2.
 */
namespace FrameModeler.Wizard.Beam
{
    public enum TypeGeom : int
    {
        OneSpan, Cantilevers, Continuous
    }
}
