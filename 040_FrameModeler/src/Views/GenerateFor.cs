/*
 * Targets for generation, with explicit values fixed from 0 to 4.
 */
namespace FrameModeler.Views
{
    public enum GenerateFor : int
    {
        ResultClass = 0,
        Combination = 1,
        SelectForResults = 2,
        LoadGroup = 3,
        CombinationInLoadCase = 4,
    }
}
