// Stand-in for Prism's log entry category (Prism is not served here): the kinds the parts log.
namespace Prism.Logging
{
    public enum Category
    {
        Exception,
    }
}
