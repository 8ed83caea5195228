/*
 * Declares one call, StartFromPM, that passes an RFEM link, design code, file name, update flag,
 * selection and caller manager, and returns a string.
 */
using System.Windows.Interop;
using PrideZa.ConProjectManager;
using SyneLin.ConnectionHelper;
using SyneLin.Controls;
using RFEM5Support;

namespace RfemToIdeaWizard
{
    public interface IProjectManagerRfem
    {
        string StartFromPM(Rfem5Link rfem, int myDesignCode, string filename, bool updateAndAnalyse,
           SelectionDescriptorSerializable SelectionDescriptorSerializable, CallerManager CallerManager);
    }
}
