/*
 * Sealed class whose static readonly field variableCount holds one shared instance, created when
 * the type initializes.
 */
namespace PrideZa.SMember
{
    internal sealed class XmlFileToolbarStack
    {
        protected internal static readonly XmlFileToolbarStack variableCount = new XmlFileToolbarStack();
    }
}
