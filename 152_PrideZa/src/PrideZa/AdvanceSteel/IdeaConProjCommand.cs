/*
 * Exports the current Advance Steel model's connection data to a user-chosen .ideaCon file under
 * the Eurocode design code. The document is locked and a transaction opened first. The outer
 * finally disposes the transaction and unlocks the document on every exit, including the early
 * returns for missing data or a cancelled dialog. Exceptions are logged and not rethrown.
 */
using System;
using Autodesk.AdvanceSteel.Runtime;
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.DocumentManagement;
using App.Singletons;
using ConModeler.Data;
using PrideZa.Diagnostics;

namespace PrideZa.AdvanceSteel
{
	public class IdeaConProjCommand
	{
		IIdeaLogger logger = IdeaLoggerFactory.CreateLogger("PrideZa.AdvanceSteel.IdeaConProjCommand");

		[CommandMethod("TEST_GROUP", "ConProject", "ConProject", CommandFlags.Modal | CommandFlags.UsePickSet | CommandFlags.Redraw)]
		public void Create()
		{
			logger.LogTrace("IdeaConProjCommand.Create");
			
			DocumentManager.LockCurrentDocument();
			var transaction = TransactionManager.StartTransaction();
			try
			{
				ModelConverter cadWrapper = new ModelConverter(SyneLin.WsLibCssService.CodeType.EUROCODE);
				ConDataContract conData;
				try
				{
					// The inner finally disposes the converter even when GetConnectionData throws,
					// before the outer catch logs the error.
					conData = cadWrapper.GetConnectionData(false);
				}
				finally
				{
					cadWrapper.Dispose();
				}
				
				if (conData == null)
					return;
				
				Microsoft.Win32.SaveFileDialog saveFileDlg = new Microsoft.Win32.SaveFileDialog();
				saveFileDlg.Title = "Save connection project";
				saveFileDlg.DefaultExt = ".ideaCon";
				saveFileDlg.Filter = "Connection-design files (.ideaCon)|*.ideaCon";
				
				logger.LogTrace("IdeaConProjCommand.Create - Save");

				// Display save file dialog box
				var result = saveFileDlg.ShowDialog();
				// ShowDialog returns a nullable bool, and a null result counts as a cancel, just
				// like false.
				if (!result.GetValueOrDefault())
				{
					logger.LogTrace("save file cancelled");
					return;
				}
					
				logger.LogTrace("save file: "+ saveFileDlg.FileName);
				
				conData.Save(ModelConverter.GetVersionedDataDir(), saveFileDlg.FileName, true, ModelConverter.GetAppName());
				logger.LogInformation("Connection project saved");
			}
			catch (Exception e)
			{
				logger.LogError("Exception was caught in IdeaConUICommand.Create", e);
				
			}
			finally
			{
				if (transaction != null) (transaction as IDisposable)?.Dispose();
				DocumentManager.UnlockCurrentDocument();
			}
		}
	}
		
}
