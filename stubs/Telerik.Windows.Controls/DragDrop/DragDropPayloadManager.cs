// Stand-in for Telerik UI for WPF: keeps named values in the data object of a drag.
using System.Windows;

namespace Telerik.Windows.DragDrop
{
    public static class DragDropPayloadManager
    {
        public static IDataObject GeneratePayload() => new DataObject();

        public static void SetData(object dataObject, string format, object data) => (dataObject as IDataObject)?.SetData(format, data);

        public static object GetDataFromObject(object dataObject, string format)
            => dataObject is IDataObject data && data.GetDataPresent(format) ? data.GetData(format) : null;
    }
}
