using System;

namespace SyneLin.Common
{
    /// <summary>
    /// A program's model of its project service: opens the service with the project (CreateModel),
    /// closes it, and gives the data provider and the pipe to the service.
    /// </summary>
    public interface IDalModel<D> where D : class
    {
        IDataProvider<D> Provider { get; }

        IWsPipe Pipe { get; }

        string ProjectDir { get; set; }

        bool SilentMode { get; set; }

        void CreateModel(string projectId, D basic, Action<D> callBack);

        void Close(Action callBack);
    }
}
