// Stand-in for Prism's Confirmation (Prism is not served here): whether the user confirmed.
namespace Prism.Interactivity.InteractionRequest
{
    public class Confirmation
    {
        public bool Confirmed { get; set; }
    }
}
