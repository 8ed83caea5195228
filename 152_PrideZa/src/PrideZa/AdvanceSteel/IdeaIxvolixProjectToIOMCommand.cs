/*
 * Turns a selection XML file written by ConIxvolix into a connection project file.
 * ExportProjectToIom prompts for a file, checks it with IsIomFile and deserializes a
 * SelectionDescriptorSerializable from it. It restores a SelectionDescriptor and passes it to
 * AdvanceSteelPrideZaDirect. It then asks for a project holding that one joint under the country
 * code from CalculationCommand. The text returned is written next to the input under the same base
 * name with the .ipc2 extension. Failures inside the transaction are logged and shown to the user,
 * not rethrown.
 */
using Autodesk.AdvanceSteel.ConstructionTypes;
using Autodesk.AdvanceSteel.Generic;
using Autodesk.AdvanceSteel.Geometry;
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using PrideZa.CADCommon;
using PrideZa.Plugin;
using SyneLin.OpenModel;

namespace PrideZa.AdvanceSteel
{
  /// <summary>
  /// Reads a selection file written by ConIxvolix, rebuilds that joint selection and writes a
  /// connection project file next to the selection file.
  /// </summary>
  public class IdeaIxvolixProjectToIOMCommand : IdeaConCheckCmdBase
  {
    private Diagnostics.IIdeaLogger logger = Diagnostics.IdeaLoggerFactory.Create(GetLogPath(2614));

    public IdeaIxvolixProjectToIOMCommand() : base(SyneLin.WsLibCssService.CodeType.EC)
    {
    }

    /// <summary>
    /// There is no UsePickSet flag, because the joint comes from the file and not from the current
    /// selection.
    /// </summary>
    [CommandMethod("TEST_GROUP", "ConIxvolixProjectToIOM", "ConIxvolixProjectToIOM", CommandFlags.Public)]
    public void Create()
    {
      ExportProjectToIom();
    }

    internal void ExportProjectToIom()
    {
      logger.Debug(GetLogPath(2373));

      bool featuredObjects = FeaturedObjects.Start();
      using (Autodesk.AdvanceSteel.CADAccess.Transaction Tr = Autodesk.AdvanceSteel.CADAccess.TransactionManager.StartTransaction())
      {
        try
        {
          logger.Info(GetLogPath(1874));
          Document doc = Application.DocumentManager.MdiActiveDocument;
          Editor edt = doc.Editor;
          Autodesk.AutoCAD.DatabaseServices.Database db = doc.Database;
          PromptFileNameResult fileRes = edt.GetFileNameForOpen(GetLogPath(1903));
          // A cancelled prompt ends the command with only a debug log entry.
          if (fileRes.Status != PromptStatus.OK)
          {
            logger.Debug(GetLogPath(1948));
            return;
          }

          string modelPath = fileRes.StringResult;
          // A file that IsIomFile rejects ends the command with only a debug entry naming its
          // path.
          if (!IsIomFile(modelPath))
          {
            logger.Debug(MessageWrapFile(GetLogPath(2053), modelPath, GetLogPath(2066)));
            return;
          }

          // The file must hold a SelectionDescriptorSerializable as written by ConIxvolix. Malformed
          // XML throws and is reported by the catch below.
          var serializer = new XmlSerializer(typeof(SelectionDescriptorSerializable));
          SelectionDescriptorSerializable o;
          // FileShare.Read lets other readers keep the file open, and the using block closes the
          // stream even when Deserialize throws.
          using (System.IO.FileStream fs = new System.IO.FileStream(modelPath, System.IO.FileMode.Open,System.IO.FileAccess.Read, System.IO.FileShare.Read))
          {
            o = (SelectionDescriptorSerializable)serializer.Deserialize(fs);
            fs.Close();
          }

          SelectionDescriptor selection = new SelectionDescriptor();
          selection.InitFromSerializableSel(o);
          // Any IdStruct that InitFromSerializableSel loaded is replaced by 0 before GetEntity
          // runs.
          selection.IdStruct = 0;
          selection.GetEntity();

          AdvanceSteelPrideZaDirect advenceSteelDirect = new AdvanceSteelPrideZaDirect(GetDatabase());
          advenceSteelDirect.SetSelection(selection);
          // Enum.Parse throws if the returned string is null or not a CountryCode name, and the
          // catch below reports that.
          CountryCode countryCode = (CountryCode)Enum.Parse(typeof(CountryCode), CalculationCommand.GetCountryCode(this));
          CountryCode countryCodeInput = countryCode;

          // The request holds one group with one joint-typed BIMItemId, carrying the restored
          // selection's ID. AllElementsDefinedByBIMItems asks for the elements that item defines.
          var objects = new List<BIMItemsGroup>();
          var itm = new BIMItemsGroup();
          var ids = new List<BIMItemId>();
          var id = new BIMItemId();
          id.Id = selection.ID;
          id.Type = BIMItemType.joint;
          ids.Add(id);
          itm.BIMItems = ids;
          itm.RequestedItems = RequestedItemsType.AllElementsDefinedByBIMItems;
          objects.Add(itm);
          // create ConnectionProject and write it down into file
          string ConProject = advenceSteelDirect.CreateConnectionProject(countryCodeInput, objects);
          // For D:\jobs\j1.xml this gives D:\jobs\j1.ipc2, and WriteAllText below replaces any
          // existing file of that name.
          string conFile = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(modelPath), System.IO.Path.GetFileNameWithoutExtension(modelPath)) + ".ipc2";

          logger.Debug(MessageWrapFile(GetLogPath(2429), conFile, GetLogPath(2259)));

          System.IO.File.WriteAllText(conFile, ConProject);
          logger.Info(GetLogPath(2476));
        }
        catch (System.Exception ex)
        {
          // The exception goes no further: it is logged, then a fixed message and the exception's
          // message tree are shown.
          logger.Error(GetLogPath(2521), ex);
          AdvanceSteel.UI.ASUIRender.DisplayMessage(GetLogPath(2301));
          AdvanceSteel.UI.ASUIRender.DisplayMessage(CalculationCommand.GetExceptionMessageTree(ex, 10));
        }
      }
    }
  }
}
