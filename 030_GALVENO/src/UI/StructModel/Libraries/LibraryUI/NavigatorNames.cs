/*
 * Holds four string constants, each value spelled the same as its constant's name.
 */
namespace GALVENO.UI.StructModel.Libraries.LibraryUI;

internal static class NavigatorNames
{
    public const string ConcreteEN = "ConcreteEN";
    public const string SteelEN = "SteelEN";
    public const string ReinforcementEN = "ReinforcementEN";
    public const string PrestressSteelEN = "PrestressSteelEN";
}
