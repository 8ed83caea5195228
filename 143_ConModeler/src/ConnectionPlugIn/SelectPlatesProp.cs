/*
 * A list of selection entries, stored under the SelectedPlates property key.
 */
using System.Collections.Generic;

namespace ConModeler.ConnectionPlugIn
{
    public class SelectPlatesProp : List<SelectOpCmdWithFilterSwitchProp>
    {
        public SelectPlatesProp()
        {
        }
    }
}
