using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.License.Seat
{
    /// <summary>
    /// Class that checks wiether a feature is allowed in the selecteed context and features
    /// </summary>
    public static class AllowedFeaturesChecker
    {


        /// <summary>
        /// This logger is shared by every caller of the static class. Nothing in this file writes
        /// to it yet.
        /// </summary>
        private static readonly IIdeaLogger _logger = LoggerFactory.GetLogger(LoggerCategoryNames.License,
            typeof(AllowedFeaturesChecker).FullName);

        /// <summary>
        /// Check wiether the feature set provided contains at least one allowed feature function
        /// </summary>
        public static bool IsAtLeastOnefeatureAllowed(List<IFeature> features, Func<IFeature, bool> featureFilter) 
        {           
            // The filter runs on every feature, even after a match is found, because Count walks
            // the whole sequence. An empty list returns false. A null list or a null filter throws
            // ArgumentNullException.
            return features.Where(f => featureFilter(f)).Count() > 0;
        }

        /// <summary>
        /// Check wiether the feature has the CEx id
        /// </summary>
        public static bool IsCEx(this IFeature feature)
        {
            // This is an extension method, so it can be passed straight to
            // IsAtLeastOnefeatureAllowed as the filter, for example f => f.IsCEx().
            return feature.HasId(FeatureId.CEx);
        }

        /// <summary>
        /// Check wiether the feature has the CEn id
        /// </summary>
        public static bool IsCEn(this IFeature feature)
        {
            return feature.HasId(FeatureId.CEn);
        }

        /// <summary>
        /// Check wiether the feature has the SEx id
        /// </summary>
        public static bool IsSEx(this IFeature feature)
        {
            return feature.HasId(FeatureId.SEx);
        }

        /// <summary>
        /// Check wiether the feature has the SEn id
        /// </summary>
        public static bool IsSEn(this IFeature feature)
        {
            return feature.HasId(FeatureId.SEn);
        }

        /// <summary>
        /// Check wiether the feature has the PEx id
        /// </summary>
        public static bool IsPEx(this IFeature feature)
        {
            return feature.HasId(FeatureId.PEx);
        }

        /// <summary>
        /// Check wiether the feature has the PEn id
        /// </summary>
        public static bool IsPEn(this IFeature feature)
        {
            return feature.HasId(FeatureId.PEn);
        }

        /// <summary>
        /// Check wiether the feature has the Edu id
        /// </summary>
        public static bool IsEdu(this IFeature feature)
        {
            return feature.HasId(FeatureId.Edu);
        }

        /// <summary>
        /// Check wiether the feature has the Trial id
        /// </summary>
        public static bool IsTrial(this IFeature feature)
        {
            return feature.HasId(FeatureId.Trial);
        }

        /// <summary>
        /// Check wiether the feature has the Deve id
        /// </summary>
        public static bool IsDeve(this IFeature feature)
        {
            return feature.HasId(FeatureId.Deve);
        }

        /// <summary>
        /// Check wiether the feature has the given id
        /// </summary>
        /// <param name="feature"></param>
        /// <param name="featureId"></param>
        public static bool HasId(this IFeature feature, FeatureId featureId)
        {
            // Two features count as the same edition only when their FeatureId values are equal.
            // Every Is... helper above goes through this comparison.
            return feature.Id == featureId; 
        }   

    }

}
