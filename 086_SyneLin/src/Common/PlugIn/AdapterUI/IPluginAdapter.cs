/*
 * Defines two enums and a UI adapter interface. The adapter identifier fixes DesignSummary at 0
 * and numbers the rest 1 to 3 in order, and the control kind starts at None. Every adapter member
 * is keyed by a string id.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace SyneLin.Common.PlugIn.AdapterUI
{
    public enum PluginAdapterID
    {
        DesignSummary = 0,
        DMConnection, 
        UserDefinedForces,
        BridgeLoadRating
    }

    public enum ControlType
    {
        None = 0,
        Main,
        Data,
        Detail
    }

    public interface IPluginAdapterUI
    {
        void Activate(string id);
        void DeActivate(string id);

        Control GetMainControl(string id);
        Control GetDataControl(string id);
        Control GetDetailControl(string id);

        IEnumerable<Control> GetRibbonGroups(string id);

        void Command(string id, string commandParameter, Control control, IEnumerable<ModelItemIdentifier> collectionItems, Action<object> callback);
    }
}
