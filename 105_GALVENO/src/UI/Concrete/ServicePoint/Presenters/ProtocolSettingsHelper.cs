/*
 * Lets a user export a section document setting to an XML file, import one back, and edit a report
 * setting in a dialog. Saving wraps the serialized object in a root "SectionDocumentSetting"
 * element and a child element named after the setting's full runtime type name. Loading looks for
 * that same child under the root, so a file only loads into a setting of the same runtime type.
 * Both save and load do nothing when the file dialog returns null.
 */
using GALVENO.Concrete.SingleCheckProject.Protocol;
using GALVENO.UI.Common;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using System.IO;
using System.Windows;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters
{
    internal static class ProtocolSettingsHelper
    {
        /// <summary>
        /// Save actual protocol setting to xml file
        /// </summary>
        /// <param name="protocolSetting"></param>
        internal static void SaveActualProtocolSetting(ISectionDocumentSetting protocolSetting)
        {
            if (protocolSetting == null) return;

            string path = FileDialogHelper.SaveFile(Resources.XmlFilter, Resources.SaveReportSetup, "");
            if (path != null)
            {
                // FileMode.Create overwrites an existing file at the chosen path.
                using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    XmlWriterSettings settigns = new XmlWriterSettings();
                    settigns.Indent = true;
                    // The XML is written as UTF-16, and the declaration written with it states
                    // that encoding.
                    settigns.Encoding = System.Text.Encoding.Unicode;
                    settigns.OmitXmlDeclaration = false;
                    settigns.NewLineOnAttributes = false;
                    using (XmlWriter writer = XmlWriter.Create(stream, settigns))
                    {
                        XmlSerializer serializer = new XmlSerializer(protocolSetting.GetType());
                        writer.WriteStartElement("SectionDocumentSetting");
                        // This wrapper's name is the key that LoadActualProtocolSetting searches
                        // for, so both must use the same type-name form.
                        writer.WriteStartElement(protocolSetting.GetType().ToString());
                        serializer.Serialize(writer, protocolSetting);
                        writer.WriteEndElement();
                        writer.WriteEndElement();
                        writer.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Load actual protocol setting from xml file
        /// </summary>
        /// <param name="protocolSetting"></param>
        internal static ISectionDocumentSetting LoadActualProtocolSetting(ISectionDocumentSetting protocolSetting)
        {
            if (protocolSetting == null) return null;

            string path = FileDialogHelper.OpenFile(Resources.XmlFilter, Resources.LoadReportSetup);
            if (path != null)
            {
                // Element only finds a direct child of the root, matching the nesting written by
                // SaveActualProtocolSetting.
                XElement settings = XElement.Load(path).Element(protocolSetting.GetType().ToString());
                if (settings != null)
                {
                    // The first node inside the type-named wrapper is the serialized object
                    // itself.
                    using (XmlReader reader = settings.FirstNode.CreateReader())
                    {
                        XmlSerializer deserializer = new XmlSerializer(protocolSetting.GetType());
                        var result = deserializer.Deserialize(reader);
                        // An exact type match is required; a derived or different type falls
                        // through and returns null.
                        if (result != null && result.GetType() == protocolSetting.GetType())
                            return result as ISectionDocumentSetting;
                    }
                }
                else
                {
                    // This value is passed as the message box's default result.
                    MessageBoxResult result = MessageBoxResult.OK;
                    MessageBox.Show(Resources.ImportReportSettingNotDone, Resources.ImportReportSettingNotDoneTitle, MessageBoxButton.OK, MessageBoxImage.Exclamation, result);
                    return null;
                }
            }
            // Reached when the dialog is cancelled or the deserialized object has the wrong type.
            return null;
        }

        /// <summary>
        /// Opens dialog for protocol settings
        /// </summary>
        /// <param name="origSetting"></param>
        /// <param name="containerStorage"></param>
        /// <param name="container"></param>
        /// <returns></returns>
        internal static SectionCheckReportSetting ShowDlg(ISectionCheckReportSetting origSetting, CI.DataModel.IContainerStorage containerStorage, Unity.IUnityContainer container)
        {
            // The dialog edits the object returned by Clone, which must be a
            // SectionCheckReportSetting or the cast throws.
            SectionCheckReportSetting setting = (SectionCheckReportSetting)origSetting.Clone();
            PropEditDialog dlg = new PropEditDialog(containerStorage, container, setting);
            bool result = (bool)dlg.ShowDialog();
            // The edited copy is returned only when the dialog closes with a true result;
            // otherwise null.
            if (result)
                return setting;
            else
                return null;
        }
    }
}
