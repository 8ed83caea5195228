// Stand-in for Advance Steel's Runtime command registration (host API, not served): the attribute that names a
// command, its flags, and the interface of an extension the host loads.
using System;

namespace Autodesk.AdvanceSteel.Runtime
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string globalName) : this(null, globalName, globalName, CommandFlags.Modal) { }
        public CommandMethodAttribute(string globalName, CommandFlags flags) : this(null, globalName, globalName, flags) { }
        public CommandMethodAttribute(string groupName, string globalName, string localizedNameId, CommandFlags flags)
        {
            GroupName = groupName; GlobalName = globalName; LocalizedNameId = localizedNameId; Flags = flags;
        }

        public string GroupName { get; }
        public string GlobalName { get; }
        public string LocalizedNameId { get; }
        public CommandFlags Flags { get; }
    }

    [Flags]
    public enum CommandFlags
    {
        Modal = 0,
        Transparent = 1,
        UsePickSet = 2,
        Redraw = 4,
        NoPerspective = 8,
        NoMultiple = 16,
        NoTileMode = 32,
        NoPaperSpace = 64,
        NoOem = 256,
        Undefined = 512,
        InProgress = 1024,
        Defun = 2048,
        NoNewStack = 65536,
        NoInternalLock = 131072,
        DocReadLock = 524288,
        DocExclusiveLock = 1048576,
        Session = 2097152,
        Interruptible = 4194304,
        NoHistory = 8388608,
        NoUndoMarker = 16777216,
        NoBlockEditor = 33554432,
        Public = 0,
    }

    public interface IExtensionApplication
    {
        void Initialize();
        void Terminate();
    }
}
