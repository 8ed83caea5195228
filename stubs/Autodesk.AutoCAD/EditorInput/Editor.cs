// Stand-in for AutoCAD's EditorInput (host API, not served): the command line's editor. With no user to ask,
// prompts answer from the replies queued on it and are cancelled when there are none.
using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;

namespace Autodesk.AutoCAD.EditorInput
{
    public class Editor
    {
        internal Editor(Document document) { Document = document; }
        public Document Document { get; }
        public Queue<string> Replies { get; } = new Queue<string>();
        public List<string> Messages { get; } = new List<string>();

        public PromptFileNameResult GetFileNameForOpen(string message)
        {
            Messages.Add(message);
            return Replies.Count > 0 ? new PromptFileNameResult(PromptStatus.OK, Replies.Dequeue()) : new PromptFileNameResult(PromptStatus.Cancel, null);
        }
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
