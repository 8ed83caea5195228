using System;

namespace SyneLin.Services
{
    /// <summary>
    /// A check service's client: opening the project runs the service on it, and the state it
    /// answers with is kept and told (IdeaServiceEvent).
    /// </summary>
    public class IdeaServiceClient : IIdeaServiceClient
    {
        private readonly IIdeaService myService;
        private readonly string myProjectId;

        public IdeaServiceClient(IIdeaService service, string projectId)
        {
            myService = service;
            myProjectId = projectId;
        }

        public IIdeaServiceState ServiceState { get; private set; }

        public event EventHandler<IdeaServiceEventArgs> IdeaServiceEvent;

        public void OpenProject()
        {
            myService.BeginOpenProject(myProjectId, result =>
            {
                ServiceState = myService.EndOpenProject(result);
                IdeaServiceEvent?.Invoke(this, new IdeaServiceEventArgs { State = ServiceState });
            }, null);
        }
    }
}
