/*
 * Client for the project-data service over a local named pipe. Its address comes from
 * DataStorageUrlFormat filled with the id given to the constructor. GetData forwards the request
 * and logs how many bytes came back.
 */
using System;
using System.ServiceModel;
using SyneLin;
using PrideZa.Diagnostics;

namespace PrideZa.AppAutomation.ProjectData
{
	internal class ProjectDataClient : ClientBase<IProjectDataService>, IProjectDataService
	{
        protected static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("prideza.appautomation.projectdataclient");
        public ProjectDataClient(string id) : base(GetBinding(), GetAddress(id))
		{
            ideaLogger.LogDebug($"ProjectDataClient id = {id}");
        }

        /// <summary>
        /// The timeouts are TimeSpan.MaxValue, so calls do not time out. The size limits are
        /// int.MaxValue, so a large model byte array is not rejected. MaxBufferSize must equal
        /// MaxReceivedMessageSize for buffered transfer.
        /// </summary>
        private static System.ServiceModel.Channels.Binding GetBinding()
		{
			var binding = new NetNamedPipeBinding
			{
				OpenTimeout = TimeSpan.MaxValue,
				CloseTimeout = TimeSpan.MaxValue,
				ReceiveTimeout = TimeSpan.MaxValue,
				SendTimeout = TimeSpan.MaxValue,
				MaxReceivedMessageSize = int.MaxValue,
				MaxBufferSize = int.MaxValue
			};

			return binding;
		}

		private static EndpointAddress GetAddress(string id)
		{
			// The id replaces {0} at the end of the pipe address. For example, id "1234" is
			// appended directly after the storage name.
			string adr = string.Format(ProjectDataModule.DataStorageUrlFormat, id);
            ideaLogger.LogDebug($"GetAddress : address = '{adr}'");
            return new EndpointAddress(adr);
		}

		public byte[] GetData(ProjectData projectData)
		{
            ideaLogger.LogDebug($"GetData : projectData = '{projectData}'");
            var res = Channel.GetData(projectData);
            // The "?." makes this log an empty length when the service returns null, which the
            // service here does on failure.
            ideaLogger.LogDebug($"GetData : '{res?.Length}' bytes received ");
            return res;
		}
	}
}
