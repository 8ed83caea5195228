/*
 * Exposes the plate editor's operations and bolt anchorings as dictionaries that pair each data
 * type with its wrapper.
 */
using ConModeler.PlateEditor.DataContract;
using SyneLin.Common;

namespace ConModeler.PlateEditor
{
    public interface IPlateEditorWr
    {
        DiWrapperDictionary<PlateOperationData, PlateOperationWr> Operations { get; }
        
        DiWrapperDictionary<BoltAnchoringData, BoltAnchoringWr> Bolts { get; }
    }
}
