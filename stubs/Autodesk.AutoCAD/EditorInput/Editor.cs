// Stand-in for AutoCAD's EditorInput (host API, not served): the document's command line, which asks the user
// for a file. The host's user is played by whoever runs it: the answer to the next prompt is set beforehand
// (NextFileName); with none set the prompt is cancelled, as when the user presses Esc.
namespace Autodesk.AutoCAD.EditorInput
{
    public class Editor
    {
        /// <summary>The file the user gives at the next file prompt, or null to cancel it.</summary>
        public string NextFileName { get; set; }

        public PromptFileNameResult GetFileNameForOpen(string message)
        {
            System.Console.WriteLine(message);
            string file = NextFileName;
            NextFileName = null;
            return new PromptFileNameResult(file == null ? PromptStatus.Cancel : PromptStatus.OK, file);
        }
    }

    public enum PromptStatus
    {
        OK,
        Cancel,
        Error,
    }

    public class PromptFileNameResult
    {
        public PromptFileNameResult(PromptStatus status, string stringResult) { Status = status; StringResult = stringResult; }
        public PromptStatus Status { get; }
        public string StringResult { get; }
    }
}
