// Stand-in for Tekla Structures' Model.UI Picker and ModelObjectSelector (host API, not served): the user's
// picks are the objects selected in the stand-in model (there is no screen to pick on).
using System.Collections;
using System.Linq;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model.UI
{
    public class Picker
    {
        public ModelObjectEnumerator PickObjects(PickObjectsEnum type, string prompt)
        {
            Operations.Operation.DisplayPrompt(prompt);
            var picked = Model.Objects.Selected.Where(o => type != PickObjectsEnum.PICK_N_PARTS || o is Part).ToList();
            if (picked.Count == 0 || (type == PickObjectsEnum.PICK_TWO_OBJECTS && picked.Count != 2))
                throw new System.ApplicationException("User interrupt");
            return new ModelObjectEnumerator(picked);
        }

        public Point PickPoint(string prompt)
        {
            Operations.Operation.DisplayPrompt(prompt);
            throw new System.ApplicationException("User interrupt");
        }

        public enum PickObjectsEnum { PICK_N_OBJECTS, PICK_N_PARTS, PICK_TWO_OBJECTS }
    }

    public class ModelObjectSelector
    {
        public bool Select(ArrayList objects)
        {
            Model.Objects.Selected.Clear();
            foreach (ModelObject o in objects ?? new ArrayList())
                if (Model.Objects.Find(o.Identifier) != null) Model.Objects.Selected.Add(o);
            return true;
        }
    }
}
