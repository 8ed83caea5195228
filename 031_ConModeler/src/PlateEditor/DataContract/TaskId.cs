/*
 * Three values, Shape, Bolts and Drawing, numbered 0 to 2.
 */
namespace ConModeler.PlateEditor.DataContract
{
    public enum TaskId
    {
        Shape,
        Bolts,
        Drawing
    }
}
