/*
 * Bit flags for application modes. None is zero and every other value has its own bit, so modes
 * combine with OR.
 */
using System;
using SyneLin.ConnectionCalculator;
namespace ConModeler
{
    [Flags]
    public enum ConnectionAppMode
    {
        None,
        AddProjectItem = 1,
        Design = 2,
        Check = 4,
        Report = 8,
        Materials = 16,
        Members = 32,
        Loads = 64,
        Operations = 128,
        MembersModelOnly = 256 
    }
}
