using SyneLin.DRDesign;
using SyneLin.DRDesign.Nonconformity;

namespace Singletons
{
    /// <summary>
    /// Validates an object that a model item refers to (its material, its point); its problems go
    /// into the nonconformities.
    /// </summary>
    internal static class InstanceHolder0278
    {
        internal static bool ValidateMaterial(Model2DBase dataObject, DRModel2DNonConformities nonconformities)
        {
            return dataObject.Validate(nonconformities);
        }
    }
}
