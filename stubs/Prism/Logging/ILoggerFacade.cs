// Stand-in for Prism's ILoggerFacade (Prism is not served here): the logger that the parts'
// bootstrappers accept and that 105's single-check window writes its calculation errors to.
namespace Prism.Logging
{
    public interface ILoggerFacade
    {
        void Log(string message, Category category, Priority priority);
    }
}
