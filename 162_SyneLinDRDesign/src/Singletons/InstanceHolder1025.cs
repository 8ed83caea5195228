using System;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Nonconformity;

namespace Singletons
{
    /// <summary>
    /// Records an issue of the given type against a model object.
    /// </summary>
    internal static class InstanceHolder1025
    {
        internal static void AddNonconformity(Model2DBase dataObject, DRModel2DNonConformities nonconformities, Type issueType)
        {
            nonconformities.Add(issueType, dataObject);
        }
    }
}
