/*
 * Registers the ConIxvolix command. It reads the current connection selection, asks the user for a
 * target file and writes the normalized selection there as XML. The document is locked for the
 * whole method and unlocked in finally, and the selection is read inside a transaction. A null
 * selection or a cancelled dialog ends the command without output. Any exception is logged and
 * printed to the command line.
 */
using SyneLin.AdvanceSteel;
using SyneLin.WsLibCssService;
using PrideZa.CADCommon;
using System;
using System.IO;
using System.Xml.Serialization;
using System.Xml;
using PrideZa.Diagnostics;

using AcApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using AcDoc = Autodesk.AutoCAD.ApplicationServices.Document;
using AcDb = Autodesk.AutoCAD.DatabaseServices.Database;
using AcEd = Autodesk.AutoCAD.EditorInput.Editor;
using AcGe = Autodesk.AutoCAD.Geometry;
using AcGi = Autodesk.AutoCAD.GraphicsInterface;
using AcIF = Autodesk.AutoCAD.Interop.Common;
using AcDbg = Autodesk.AutoCAD.Internal;
using AcUi = Autodesk.AutoCAD.Internal.Windows;
using AcWnd = Autodesk.AutoCAD.Windows;
using AdUi = Autodesk.Windows;

using AdDb = Autodesk.AutoCAD.DatabaseServices;
using AsDbg = Autodesk.AdvanceSteel.DatabaseServices;

using AdCAS = Autodesk.AdvanceSteel.CADAccess;
using AsDoc = Autodesk.AdvanceSteel.DocumentManagement;
using AsProf = Autodesk.AdvanceSteel.Profiles;
using AsSteel = Autodesk.AdvanceSteel.Modelling;
using AdRuntime = Autodesk.AdvanceSteel.Runtime;
using AdGeom = Autodesk.AdvanceSteel.Geometry;
using AsMfr = Autodesk.AdvanceSteel.Modelling;
using static GALVENO.Extension;

namespace PrideZa.AdvanceSteel
{
    /// <summary>
    /// Saves the current connection selection as an XML parameter file that the Ixvolix commands read
    /// back.
    /// </summary>
    public class IdeaConIxvolixCommand : IdeaConCheckCmdBase
    {
        readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("as.plugin.command.ixvolix");

        /// <summary>
        /// EC3EN is the design code that the selection reader below is created with.
        /// </summary>
        public IdeaConIxvolixCommand() : base(CodeType.EC3EN)
        {
        }

        [AdRuntime.CommandMethod("TEST_GROUP", "ConIxvolix", "ConIxvolix", AdRuntime.CommandFlags.Redraw | AdRuntime.CommandFlags.Session)]
        public void Create()
        {
            ExportToFile();
		}

        internal void ExportToFile()
        {
            ideaLogger.LogDebug($"ExportToFile start.");

            AsDoc.DocumentManager.LockCurrentDocument();
            try
            {
            using (AdCAS.TransactionManager.StartTransaction())
            {
				try
				{
					SelectionDescriptor sd;
					// The reader is disposed as soon as the selection is taken; only the
					// descriptor is kept.
					using (AdvSteelToIdea advSteelToIdea = new AdvSteelToIdea(DesignCode))
					{
						sd = advSteelToIdea.GetSelection(false);
					}
					if (sd == null)
					{
						// The finally still runs on this return, so the document is unlocked.
						return;
					}

					// Create a new SaveFileDialog object
					Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();

					// Set filter options and filter index
					dlg.Filter = "xml files (*.xml)|*.xml|All files (*.*)|*.*";
					// Index 1 picks the xml filter, the first one in the list. RestoreDirectory
					// puts the process working directory back after the dialog closes.
					dlg.FilterIndex = 1;
					dlg.RestoreDirectory = true;

					// Call the ShowDialog method to show the dialog box.
					bool? userClickedOK = dlg.ShowDialog();
					// ShowDialog returns false or null when nothing is chosen, so only an explicit
					// true writes the file.
					if (userClickedOK == true)
					{
						// normalize selection descriptor		
						var d = sd.GetForSerialize();
						// The serializer uses the runtime type of the object that GetForSerialize
						// returns. ConIxvolixToProject and ConIxvolixProjectToIOM later read the
						// file back as SelectionDescriptorSerializable.
						XmlSerializer xmlSerializer = new XmlSerializer(d.GetType());
						// XmlWriter.Create creates or overwrites the chosen file. Disposing the
						// writer after serializing flushes it to disk.
						using (XmlWriter writer = XmlWriter.Create(dlg.FileName))
						{
							xmlSerializer.Serialize(writer, d);                            
						}
					}
				}
				catch (Exception ex)
				{
					// The error is logged and shown but not rethrown, so the transaction closes
					// and the finally unlocks the document.
					ideaLogger.LogError($"Export to file failed with error ", ex);

					AdCAS.UserInteraction.PrintMess("ERROR");
					AdCAS.UserInteraction.PrintMess(ex.GetDescription());
				}
			}
            }
            finally
            {
                AsDoc.DocumentManager.UnlockCurrentDocument();
            }
        }
    }
}
