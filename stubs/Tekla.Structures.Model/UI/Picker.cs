// Stand-in for Tekla Structures' Model.UI Picker (host API, not served): the user's picks are the objects
// selected in the stand-in model (there is no screen to pick on).
using System.Linq;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model.UI
{
    public class Picker
    {
        public ModelObjectEnumerator PickObjects(PickObjectsEnum type, string prompt)
        {
            Operations.Operation.DisplayPrompt(prompt);
            var picked = Model.Objects.Selected.ToList();
            if (picked.Count == 0)
                throw new System.ApplicationException("User interrupt");
            return new ModelObjectEnumerator(picked);
        }

        public Point PickPoint(string prompt)
        {
            Operations.Operation.DisplayPrompt(prompt);
            throw new System.ApplicationException("User interrupt");
        }

        public enum PickObjectsEnum { PICK_N_OBJECTS }
    }
}
