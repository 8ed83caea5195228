// Stand-in for Prism's log entry priority (Prism is not served here): the priorities the parts log with.
namespace Prism.Logging
{
    public enum Priority
    {
        High,
    }
}
