// Stand-in for Prism's ILoggerFacade (Prism is not served here): the logger that the parts'
// bootstrappers accept; nothing in the parts logs through it.
namespace Prism.Logging
{
    public interface ILoggerFacade
    {
    }
}
