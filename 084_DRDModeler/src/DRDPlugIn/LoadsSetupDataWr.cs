/*
 * Keeps two integer settings, the selected loads tab index and the current load impulse, as named
 * properties of the base complex. They are read with GetProperty and written with SetProperty
 * under keys spelled like the properties.
 */
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using SyneLin.DRDesign;
using SyneLin.WsLibCss;

namespace DRDModeler.DRDPlugIn
{
    public class LoadsSetupDataWr : UrClientComplex<LoadsSetupData>
    {
        public LoadsSetupDataWr() : base(default(UrClientType)) { }

        public int SelectedLoadsTabIndex 
        {
            get { return GetProperty<int>("SelectedLoadsTabIndex"); }
            set { SetProperty("SelectedLoadsTabIndex", value); }
        }

        public int ActualLoadImpulse
        {
            get { return GetProperty<int>("ActualLoadImpulse"); }
            set { SetProperty("ActualLoadImpulse", value); }
        }
    }
}
