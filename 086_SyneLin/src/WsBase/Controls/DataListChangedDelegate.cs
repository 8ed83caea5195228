/*
 * Defines the callback shape for reporting a change to an identified data list.
 */
using SyneLin.Common;

namespace SyneLin.WsBase.Controls
{
    public delegate void DataListChangedDelegate(string listId, DataChangedEventArg.Rec arg);
}
