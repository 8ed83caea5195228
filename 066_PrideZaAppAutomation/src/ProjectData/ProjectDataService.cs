/*
 * Serves project data from the current Redux state. It reads the project from the store, opens a
 * read transaction on the structural model's container storage, copies the storage into memory and
 * returns the bytes. Both ProjectData values get the same bytes, because the argument is only
 * logged. Any exception is logged as a warning and turns into a null result.
 */
using System.IO;
using CI.DataModel;
using SyneLin;
using PrideZa.Diagnostics;
using Redux;
using System.Runtime.CompilerServices;

using CI.ProjectData;


namespace PrideZa.AppAutomation.ProjectData
{
	internal class ProjectDataService<TIdeaState>
		: IProjectDataService where TIdeaState : ITalvoRixlicationState
	{
		/// <summary>
		/// The logger name carries the lower-cased state type name. For example, a state type named
		/// AppState gives a suffix of "&lt;appstate&gt;".
		/// </summary>
		protected static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger(
            $"prideza.appautomation.projectdataservice.<{typeof(TIdeaState).Name.ToLower()}>");
        private readonly IStore<TIdeaState> _store;
		public ProjectDataService(IStore<TIdeaState> store)
		{
			_store = store;
		}

		public byte[] GetData(ProjectData projectData)
		{
            ideaLogger.LogDebug($"GetData projectData = '{projectData}'");
            // The project is read fresh from the store on each call, so every request reflects the
            // current state.
            IIdeaProject project = _store.GetState().Project;
			try
			{
				project.ServiceInputParam.StructuralModel.ContainerStorage.BeginTransaction(TransactionType.Read);
				var stream = new MemoryStream();
				project.ServiceInputParam.StructuralModel.ContainerStorage.CopyTo(stream);
				return stream.ToArray();
			}
			catch (System.Exception e)
			{
                ideaLogger.LogWarning("GetData : failed", e);
				return null;
			}
			finally
			{
				// This runs on every path, after the return value is built and also after an
				// exception, so the transaction is always ended.
				project.ServiceInputParam.StructuralModel.ContainerStorage.EndTransaction();
			}
		}
	}
}
