using System;

namespace PrideZa.License.Tools
{
    /// <summary>
    /// Data which can be stored in a process
    /// </summary>
    public interface IDataCarrier
    {
        /// <summary>
        /// Stored data
        /// </summary>
        System.Collections.Generic.IDictionary<int, Object> Data { get; }
    }
}
