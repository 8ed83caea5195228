/*
 * Registers the ConProject command. It builds a connection project from the current model with the
 * EC3EN code, lets the user choose where to save it and writes it as an .ideacon file. The
 * document stays locked for the whole method and is unlocked in finally, while the project is
 * built inside a transaction. A null project or a cancelled dialog ends the command without
 * output. Exceptions are only logged, with nothing printed to the command line.
 */
using SyneLin.AdvanceSteel;
using SyneLin.WsLibCssService;
using PrideZa.Diagnostics;
using System;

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
using ConModeler.Data;
using Microsoft.Win32;

namespace PrideZa.AdvanceSteel
{
	/// <summary>
	/// This class does not derive from the check base, so it fixes EC3EN itself and never
	/// subscribes the assembly-resolve handler.
	/// </summary>
	public class IdeaConProjCommand
	{
		readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("as.plugin.command.conproj");

		[AdRuntime.CommandMethod("TEST_GROUP", "ConProject", "ConProject", AdRuntime.CommandFlags.Redraw | AdRuntime.CommandFlags.Session)]
        public void Create()
        {
            ideaLogger.LogDebug($"Create started");

			AsDoc.DocumentManager.LockCurrentDocument();
            try
            {
            using (AdCAS.TransactionManager.StartTransaction())
            {
                try
                {
                    ConDataContract project;
                    // The converter is disposed right after Create; only the returned project is
                    // kept.
                    using (AdvSteelToIdea advSteelToIdea = new AdvSteelToIdea(SyneLin.WsLibCssService.CodeType.EC3EN))
                    {
                        // Generating of a connection project
                        project = advSteelToIdea.Create();
                    }

                    // If creation of the project failed, exit
                    if (project == null)
                    {
                        // The finally still runs on this return, unlocking the document.
                        return;
                    }

                    // Save to disk
                    SaveFileDialog saveFileDialog = new SaveFileDialog();
                    // The dialog proposes idea-as. The .ideacon default extension is added when
                    // the user types a name without an extension.
                    saveFileDialog.FileName = "idea-as";
                    saveFileDialog.DefaultExt = ".ideacon";
                    saveFileDialog.Filter = "Idea Connections (.ideacon)|*.ideacon";

                    // The screen view is logged before the dialog opens. ShowDialog yields true
                    // only for a confirmed choice, so both false and null count as a cancel below.
                    ideaLogger.LogScreenViewInformation("FileSaveDialog");

                    // If the user cancelled the dialog
                    if (saveFileDialog.ShowDialog() != true)
                    {
                        ideaLogger.LogDebug($"Create exitting, user canceled the dialog");
                        return;
                    }

                    ideaLogger.LogDebug($"Writing project to file \"{saveFileDialog.FileName}\".");

                    // Write project to the disk
                    ConModeler.DataProviderService.ConProjectTools.WriteProjToFile(project, SyneLin.AdvanceSteel.AdvSteelToIdea.GetProjTempDir(), saveFileDialog.FileName, true, SyneLin.AdvanceSteel.AdvSteelToIdea.GetName());

					// The command event is logged only after the write succeeds. If the writer
					// throws, this is skipped and control goes to the catch.
					ideaLogger.LogEventInformation(
						new PrideZa.Diagnostics.BimPluginCommandEvent("Con Project"));
				}
				catch (Exception ex)
                {
                    // Failures are only logged; unlike the other commands, nothing is printed to
                    // the command line.
                    ideaLogger.LogError($"Create failed with error ", ex);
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
