// Stand-in for the Revit application objects that the parts are handed: the session, and the
// controlled application that an add-in's start and stop receive, with its document events.
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;

namespace Autodesk.Revit.ApplicationServices
{
    public class Application
    {
        public Application(string versionName) { VersionName = versionName; }

        public string VersionName { get; }
    }

    public class ControlledApplication
    {
        public ControlledApplication(AddInId activeAddInId) { ActiveAddInId = activeAddInId; }

        public AddInId ActiveAddInId { get; }

        public event EventHandler<DocumentCreatedEventArgs> DocumentCreated;
        public event EventHandler<DocumentOpenedEventArgs> DocumentOpened;
        public event EventHandler<DocumentClosedEventArgs> DocumentClosed;
        public event EventHandler<DocumentClosingEventArgs> DocumentClosing;
        public event EventHandler<DocumentChangedEventArgs> DocumentChanged;
    }
}
