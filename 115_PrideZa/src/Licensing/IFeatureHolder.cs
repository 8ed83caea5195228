/*
 * Contract for objects that hold a list of seat features, which callers can read and replace.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Web;


namespace Licensing {
    interface IFeatureHolder
    {
        List<PrideZa.License.Seat.IFeature> GetFeatures();

        void SetFeatures(List<PrideZa.License.Seat.IFeature> features);
    }
}
