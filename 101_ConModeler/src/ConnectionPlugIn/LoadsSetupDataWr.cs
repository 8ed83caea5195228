/*
 * Wraps the load setup data for the client and exposes the value stored under the "DrawLoad" key
 * as SelectedPresentation.
 */
using ConCommon;
using ConCommon.ConBolt;
using ConCommon.ConWeld;
using ConDesign.Load;
using SyneLin.Common;
using System.Resources;

namespace ConModeler.ConnectionPlugIn
{
    public class LoadsSetupDataWr : UrClientComplex<LoadsSetupData>
    {
        public LoadsSetupDataWr()
            : base(UrClientType.ET_All)
        {
        }

        public bool SelectedPresentation
        {
            get
            {
                return this.GetProperty<bool>("DrawLoad");
            }
            set
            {
                // Reading and writing use the same key, so both sides always see one stored value.
                this.SetProperty<bool>("DrawLoad", value);
            }
        }
    }
}
