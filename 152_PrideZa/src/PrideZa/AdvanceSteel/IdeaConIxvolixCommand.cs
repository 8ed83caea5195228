/*
 * Saves the current joint selection as an XML file the user picks. Create calls
 * ExportSelectionToXml, which works between FeaturedObjects.Start and Finish and inside an Advance
 * Steel transaction. ModelConverter supplies the selection, a save dialog supplies the path, and
 * the selection's serializable form is written with XmlSerializer. Errors are logged and shown to
 * the user instead of being rethrown.
 */
using App.Singletons;
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using PrideZa.CADCommon;
using Microsoft.Win32;
using System;
using System.IO;
using System.Xml.Serialization;

namespace PrideZa.AdvanceSteel
{
  /// <summary>
  /// Saves the picked joint selection as XML so that ConIxvolixProjectToIOM can rebuild it later.
  /// </summary>
  public class IdeaConIxvolixCommand : IdeaConCheckCmdBase
  {
    /// <summary>
    /// Each command instance builds its own logger through the factory when it is constructed.
    /// </summary>
    private Diagnostics.IIdeaLogger logger = Diagnostics.IdeaLoggerFactory.Create(GetLogPath(2880));

    public IdeaConIxvolixCommand() : base(SyneLin.WsLibCssService.CodeType.EC)
    {
    }

    [CommandMethod("TEST_GROUP", "ConIxvolix", "ConIxvolix", CommandFlags.Public | CommandFlags.UsePickSet)]
    public void Create()
    {
      ExportSelectionToXml();
    }

    internal void ExportSelectionToXml()
    {
      logger.Debug(GetLogPath(2687));

      FeaturedObjects.Start();
      // The finally runs Finish on every exit, including the early return for an empty selection,
      // a cancelled dialog and exceptions.
      try
      {
      using (Autodesk.AdvanceSteel.CADAccess.Transaction Tr = Autodesk.AdvanceSteel.CADAccess.TransactionManager.StartTransaction())
      {
        try
        {
          ModelConverter selectGuard = new ModelConverter(GetDatabase());
          SelectionDescriptor selection = selectGuard.GetSelection(false, false);
          // With no selection the command ends without a message.
          if (selection == null)
          {
            return;
          }

          // just for debug
          selectGuard.Debug();

          Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
          dlg.Filter = GetLogPath(2726);
          dlg.FilterIndex = 1;
          dlg.RestoreDirectory = true;

          // ShowDialog returns a nullable bool, so only an explicit true writes a file; cancel or
          // close leaves nothing on disk.
          if (dlg.ShowDialog() == true)
          {
            SelectionDescriptorSerializable o = selection.SerializeObj();
            // The serializer is built from the runtime type of o, so whatever type SerializeObj
            // returns is written with its own members.
            XmlSerializer s = new XmlSerializer(o.GetType());
            using (System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(dlg.FileName))
            {
              s.Serialize(writer, o);
            }
          }
        }
        catch (System.Exception ex)
        {
          // The exception goes no further: it is logged, then a fixed message and the exception's
          // message tree are shown.
          logger.Error(GetLogPath(2813), ex);
          AdvanceSteel.UI.ASUIRender.DisplayMessage(GetLogPath(2301));
          AdvanceSteel.UI.ASUIRender.DisplayMessage(CalculationCommand.GetExceptionMessageTree(ex, 10));
        }
      }
      }
      finally
      {
        FeaturedObjects.Finish();
      }
    }
  }
}
