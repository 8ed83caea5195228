/*
 * Shows a plate shape held in a PlateEditorData record as a grid property whose text is always the
 * Resource.Editing string, and edits the shape in a separate dialog. UpdateUnknownParam asks the
 * IConnectionEditorDAL resolved from the container for read-only data for this command and the
 * record's part type. It then opens the plate editor with an editable copy of the shape. The
 * results come back through callbacks that write the shape into the record and report it through
 * onChangedData.
 */
using ConModeler.PlateEditor;
using SyneLin.Common;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.WsLib;
using System;
using System.Collections.Generic;
using Unity;
using Resource = ConModeler.Properties.Resource;

namespace ConModeler.ConnectionPlugIn
{
    public class PlateEditorPropertyVM : WsLibPropertyItem
    {
        private IUnityContainer myContainer;
        /// <summary>
        /// Command id sent with the read-only data request.
        /// </summary>
        private int myCommandId;

        public PlateEditorPropertyVM(DefineRec def, DataRec data, string category,
                                                        IDictionary<int, IUnitData> units,
                                                        IUnityContainer container, int cmdId,
                                                        Action<DataRec> onChanged)
            : base(def, data, category, units, onChanged)
        {
            myContainer = container;
            myCommandId = cmdId;
        }

        public override object ParseUnknownParam(DataRec data, IUnitData unit)
        {
            return Resource.Editing;
        }

        public override bool UpdateUnknownParam(object value, DataRec data, IUnitData unit, Action<DataRec> onChangedData)
        {
            var editor = myContainer.Resolve<IConnectionEditorDAL>();
            var wr = new DataWrapper<PlateEditorData>(data);

            editor.PlateEditorReadOnlyData(myCommandId, wr.Value.PartType, (src) =>
             {
                 PlateEditorEditableData editable = new PlateEditorEditableData()
                 {
                     MyFlags = PlateEditorEditableData.Flags.PlateSprDataEnabled,
                     ShapeData = wr.Value
                 };
                 PlateEditorPlugIn.GoDialog(myContainer, Resource.PlateEditor, editable, src,
                     (ret) =>
                     {
                         if (ret != null)
                         {
                             wr.Value = ret.ShapeData;
                             wr.UpdateData();
                             OnPropertyChanged(nameof(Value));

                             if (onChangedData != null)
                             {
                                 onChangedData.Invoke(myData);
                             }
                         }
                         else
                         {
                             if (onChangedData != null)
                             {
                                 // A null result is reported to the change callback as a null
                                 // record.
                                 onChangedData(null);
                             }
                         }
                     },
                     (ret) =>
                     {
                         // The second callback writes a non-null result the same way as the first,
                         // but has no branch for a null result.
                         if (ret != null)
                         {
                             wr.Value = ret.ShapeData;
                             wr.UpdateData();
                             OnPropertyChanged(nameof(Value));

                             if (onChangedData != null)
                             {
                                 onChangedData.Invoke(myData);
                             }
                         }
                     });
             });
            // Always false; any change is reported through onChangedData inside the callbacks
            // instead of through this return value.
            return false;
        }

        public override System.Type PropertyTypeUnknownParam(DefineRec def)
        {
            // Reports object as the property type, unlike the combo-based properties, which report
            // UserDefinedCombo.
            return typeof(object);
        }
    }
}
