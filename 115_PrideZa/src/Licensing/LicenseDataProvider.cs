using System.Collections.Generic;
using PrideZa.License.Tools;

namespace Licensing
{
    using System.Collections.Generic;
    using PrideZa.License.Tools;

    internal class LicenseDataProvider : IDataCarrier
    {
        /// <summary>
        /// Gives the licensing code the program's shared values (CI.Common.DE) as a dictionary keyed by number.
        /// </summary>
        public IDictionary<int, object> Data {
            get
            {
                return CI.Common.DE.Instance.Data;
            }
        }
    }
}
