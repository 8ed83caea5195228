/*
 * Disables XML documentation warnings and declares a sealed class holding one static readonly
 * field of its own type.
 */
#pragma warning disable 1591
#pragma warning disable 1572
#pragma warning disable 1573
#pragma warning disable 1587
#pragma warning disable 1570
#pragma warning disable 1584
#pragma warning disable 1658
namespace ValroTra {
    
    
    internal sealed class DeploymentCollection {
        
        protected internal static readonly DeploymentCollection activeContainer;
    }
}
