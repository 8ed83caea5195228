using System.Collections.Generic;
using PrideZa.License.Tools;

namespace Licensing
{
    using System.Collections.Generic;
    using PrideZa.License.Tools;

    internal class LicenseDataProvider : IDataCarrier
    {
        /// <summary>
        /// Gives the licensing code the inherited NativeData as a dictionary keyed by number.
        /// </summary>
        public IDictionary<int, object> Data {
            get
            {
                return base.NativeData;
            }
        }
    }
}
