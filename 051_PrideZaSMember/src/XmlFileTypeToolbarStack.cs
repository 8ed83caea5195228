/*
 * Sealed class whose static readonly field variableCount holds one shared instance, created when
 * the type initializes.
 */
namespace PrideZa.SMember
{
    internal sealed class XmlFileTypeToolbarStack
    {
        protected internal static readonly XmlFileTypeToolbarStack variableCount = new XmlFileTypeToolbarStack();
    }
}
