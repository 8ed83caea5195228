using ConModeler.Data;
using ConModeler.DataProviderService;
using SyneLin.Common;
using SyneLin.WsLib;
using System;
using System.Collections.Generic;


namespace ConModeler
{
    /// <summary>
    /// Implements type-specific methods of data provider.
    /// </summary>
    public class ConDataProviderDAL : DataProviderDAL<ConDataContract, IConDataService>, IDataProvider<ConDataContract>
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ConDataProviderDAL"/> class.
        /// </summary>
        /// <param name="service"><see cref="IWsPipe"/>.</param>
        public ConDataProviderDAL(IWsPipe service)
            : base(service)
        {
        }
        #endregion

        /// <summary>
        /// Every call is asynchronous; the callback, if given, receives null when the service
        /// returns no StringParam.
        /// </summary>
        public void WriteConnectionModelToJSON(Action<string> callback)
        {
            myService.Invoke<IConDataService, StringParam>(null, "WriteConnectionModelToJSON", new object[0], (StringParam ret) => { if (callback != null) { if (ret != null) { callback(ret.Value); } else { callback(null); } } });
        }

        /// <summary>
        /// The template string is wrapped in StringParam because service arguments travel as
        /// serialized parameter objects.
        /// </summary>
        public void ApplyTemplateToJSON(string template, Action<string> callback)
        {
            myService.Invoke<IConDataService, StringParam>(null, "ApplyTemplateToJSON", new object[] { new StringParam() { Value = template } }, (StringParam ret) => { if (callback != null) { if (ret != null) { callback(ret.Value); } else { callback(null); } } });
        }

        /// <summary>
        /// Throws if attachedMembers is null; an empty list sends an empty member list.
        /// </summary>
        public void ApplySimpleTemplateToJSON(string template, int mainMember, IList<int> attachedMembers, Action<string> callback)
        {
            // Plain ints are wrapped in IntParam for the service call, keeping the original order.
            List<IntParam> wsAttachedMembers = new List<IntParam>();
            foreach (int member in attachedMembers)
            {
                wsAttachedMembers.Add(new IntParam() { Value = member });
            }
            // Argument order must match the service method: template, main member, attached
            // members.
            myService.Invoke<IConDataService, StringParam>(null, "ApplySimpleTemplateToJSON", new object[] { new StringParam() { Value = template }, new IntParam() { Value = mainMember }, wsAttachedMembers }, (StringParam ret) => { if (callback != null) { if (ret != null) { callback(ret.Value); } else { callback(null); } } });
        }


        /// <summary>
        /// Calculate all.
        /// </summary>
        public void CalculateAll(Action<CalculateAllResult> callback)
        {
            myService.Invoke<IConDataService, CalculateAllResult>(null, "CalculateAll", new object[0], (CalculateAllResult ret) => { if (callback != null) { if (ret != null) { callback(ret); } else { callback(null); } } });
        }

        /// <summary>
        /// Prepares data for creating the report, optionally recalculating all.
        /// </summary>
        public void PrepareForCreateReport(Action<CalculateAllResult> callback, bool ReCalculate = true)
        {
            // With ReCalculate set, the full CalculateAll runs instead, so the report uses fresh
            // results; otherwise existing results are only prepared.
            if (ReCalculate)
                myService.Invoke<IConDataService, CalculateAllResult>(null, "CalculateAll", new object[0], (CalculateAllResult ret) => { if (callback != null) { if (ret != null) { callback(ret); } else { callback(null); } } });
            else
                myService.Invoke<IConDataService, CalculateAllResult>(null, "PrepareForCreateReport", new object[0], (CalculateAllResult ret) => { if (callback != null) { if (ret != null) { callback(ret); } else { callback(null); } } });
        }
        
        /// <summary>
        /// A missing result reaches the callback as null rather than being skipped, so callers
        /// always get one reply.
        /// </summary>
        public void GetSummaryResults(Action<string> callback)
        {
            myService.Invoke<IConDataService, StringParam>(null, "GetSummaryResults", new object[0], (StringParam ret) =>
            {
                if (callback != null)
                {
                    if (ret != null)
                    {
                        callback(ret.Value);
                    }
                    else
                    {
                        callback(null);
                    }

                }
            });
        }
        public void GetEasyProtocol(Action<string> callback)
        {
            myService.Invoke<IConDataService, StringParam>(null, "GetEasyProtocol", new object[0], (StringParam ret) =>
            {
                if (callback != null)
                {
                    if (ret != null)
                    {
                        callback(ret.Value);
                    }
                    else
                    {
                        callback(null);
                    }

                }
            });
        }
        /// <summary>
        /// Replaces the whole model on the service side; the callback carries no result.
        /// </summary>
        public void OverwriteModel(ConDataContract newModel, Action callback)
        {
            myService.Invoke<IConDataService>(null, "OverwriteModel", new object[] { newModel }, () => { if (callback != null) callback(); });
        }
        /// <summary>
        /// Gets the result data.
        /// </summary>
        /// <param name="callback">Callback.</param>
        public void GetResultData(Action<string> callback)
        {
            // A null callback is allowed; the call still runs and the result is dropped.
            myService.Invoke<IConDataService, StringParam>(null, "GetResultData", new object[0], (StringParam ret) => { if (callback != null) { if (ret != null) { callback(ret.Value); } else { callback(null); } } });
        }
    }
}
