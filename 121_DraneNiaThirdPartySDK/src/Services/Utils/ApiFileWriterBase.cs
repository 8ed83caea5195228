/*
 * Writes objects of type T as JSON files with increasing numbered names into a given folder,
 * retrying each write through the IUntilConditionWorker.
 */
using System;
using System.IO;
using DraneNia.ThirdParty.SDK.Models.Utils;

namespace DraneNia.ThirdParty.SDK.Services.Utils
{
    internal abstract class ApiFileWriterBase<T>: IApiFileWriter<T> where T : class
    {
        private long counter ;
        private readonly IUntilConditionWorker conditionWorker;
        protected readonly IEasyJsonMaker<T> jsonMaker = new EasyJsonMaker<T>();

        protected ApiFileWriterBase(IUntilConditionWorker conditionWorker)
        {
            this.conditionWorker = conditionWorker;
        }

        public virtual string CreateFileName()
        {
            // The counter is zero-padded to 12 digits, so 7 gives "000000000007.json", and names
            // sort in the order they were written.
            return $"{counter:D12}.json";
        }

        public void Write(string writeFolderFullPath, T data)
        {
            // The path is built inside the retried lambda, so each retry increments the counter
            // again and writes under a new file name.
            conditionWorker.DoUntilNoException<Exception>(() => jsonMaker.WriteJson(GetFilePath(writeFolderFullPath), data), new UntilConditionWorkerData());
        }

        public string GetFilePath(string writeFolderFullPath)
        {
            // Incremented before it is used, so the first file written is number 1.
            counter++;
            var filePath = Path.Combine(writeFolderFullPath, CreateFileName());
            return filePath;
        }
    }
}
