// Stand-in for Tekla Structures' Model.Operations.Operation (host API, not served): the prompt line keeps the
// messages shown on it.
using System.Collections.Generic;

namespace Tekla.Structures.Model.Operations
{
    public static class Operation
    {
        public static List<string> Prompts { get; } = new List<string>();
        public static bool DisplayPrompt(string message) { Prompts.Add(message); return true; }
    }
}
