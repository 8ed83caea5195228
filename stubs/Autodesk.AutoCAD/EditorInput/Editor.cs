// Stand-in for AutoCAD's EditorInput (host API, not served): the command line's editor. With no user to ask,
// a prompt is cancelled.
namespace Autodesk.AutoCAD.EditorInput
{
    public class Editor
    {
        internal Editor() { }

        public PromptFileNameResult GetFileNameForOpen(string message) => new PromptFileNameResult(PromptStatus.Cancel, null);
    }

    public enum PromptStatus { Cancel, OK }

    public abstract class PromptResult
    {
        protected PromptResult(PromptStatus status, string text) { Status = status; StringResult = text; }
        public PromptStatus Status { get; }
        public string StringResult { get; }
    }

    public class PromptFileNameResult : PromptResult
    {
        internal PromptFileNameResult(PromptStatus status, string text) : base(status, text) { }
    }
}
