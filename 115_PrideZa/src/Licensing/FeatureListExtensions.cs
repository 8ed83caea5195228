/*
 * Converts a list of feature ids into Feature objects, logging and dropping each id whose Feature
 * can't be built, so the result may be shorter than the input.
 */
using PrideZa.Diagnostics;
using PrideZa.License.Seat;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Licensing
{
    internal static class FeatureListExtensions
    {
        static readonly IIdeaLogger Logger = LoggerManager.CreateLogger(LoggerDomains.CommonLib, LoggerCreationOptions.ForceFileOnly);

        public static List<IFeature> ToFeatures(this List<FeatureId> featureIds)
        {
            return featureIds
              .Select(f =>
              {
                  // The Feature constructor indexes its definitions table by id and throws when
                  // the id has no entry; catching per item keeps the remaining ids.
                  try
                  {
                  return (IFeature)new Feature(f);
                  }
                  catch(Exception ex)
                  {
                      Logger.LogError($"Feature ({f}) creation exception", ex);
                      return null;
                  }
              })
              .Where(f => f != null).ToList();
        }
    }
}
