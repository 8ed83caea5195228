/*
 * Controller that returns a typed child controller for a given task ID.
 */
using System;
using SyneLin.Common;

namespace SyneLin.Common.PlugIn
{
    public interface IVMControllerMulti : IVMController, IVMControllerDrawing, IDisposable
    {
        T GetChild<T>(string taskID) where T : class, IVMControllerChild;
    }
}
