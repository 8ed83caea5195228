/*
 * Declares report handling for reference-type data D: CreateReport in callback and Task forms,
 * deletion, named action invocation with object parameters, and a created flag.
 */
using System;
using System.Threading.Tasks;

namespace SyneLin.Common
{
    public interface IWsDalReport<D> where D : class
    {
        #region AreaReport
        void CreateReport(D data, Action<DocumentIdentifierData> callbackDoc);
        
        void DeleteReport(Action callback);
        
        void InvokeAction(string actionName, object[] parameters, Action callback);
        bool IsCreated { get; }

        Task<DocumentIdentifierData> CreateReport(D data);
        #endregion AreaReport
    }
}
