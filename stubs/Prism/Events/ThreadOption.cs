// Stand-in for Prism's ThreadOption (Prism is not served here): where a subscriber is called.
namespace Prism.Events
{
    public enum ThreadOption
    {
        PublisherThread,
        UIThread,
    }
}
