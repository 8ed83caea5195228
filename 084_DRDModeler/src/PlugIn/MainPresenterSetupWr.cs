/*
 * Wraps a MainPresenterSetup through UrClientComplex, created with UrClientType.Unknown.
 * ActualTaskID is read and written through the base's GetProperty and SetProperty under its own
 * property name.
 */
using DRDModeler.Data;
using SyneLin.Common;

namespace DRDModeler.PlugIn
{

    public class MainPresenterSetupWr : UrClientComplex<MainPresenterSetup>
    {
        public MainPresenterSetupWr() : base(UrClientType.Unknown) 
        { 
        }
        public TaskID ActualTaskID
        {
            get { return GetProperty<TaskID>(nameof(ActualTaskID)); }
            set
            {
                SetProperty(nameof(ActualTaskID), value);
            }
        }

        public void Initialize(int actualDesignDataID, int actualForcesID)
        {
        }
    }
}
