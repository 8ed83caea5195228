// Stand-in for Revit's selection in the UI: the user's picks come in the order the stand-in
// host was given them; when none is left, the pick is cancelled as when the user presses Esc.
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI.Selection
{
    public enum ObjectType { Element }

    public class Selection
    {
        private readonly Queue<IList<Reference>> picks;

        public Selection(IEnumerable<IList<Reference>> picks) { this.picks = new Queue<IList<Reference>>(picks); }

        public Reference PickObject(ObjectType objectType, string statusPrompt) => Next().First();

        public IList<Reference> PickObjects(ObjectType objectType, string statusPrompt) => Next();

        /// <summary>The elements selected (highlighted) in the UI.</summary>
        public ICollection<ElementId> ElementIds { get; private set; } = new List<ElementId>();

        public void SetElementIds(ICollection<ElementId> elementIds) => ElementIds = new List<ElementId>(elementIds);

        private IList<Reference> Next()
        {
            if (picks.Count == 0)
                throw new Exceptions.OperationCanceledException("The user cancelled the pick.");
            return picks.Dequeue();
        }
    }
}
