/*
 * For each contact in the connection model, builds a weld connector grid command, initializes it
 * with text describing the contact's size and type, and adds it to the modified data's active
 * commands. Each entry is keyed by the shared numberOfAddedRows counter, which advances once per
 * contact, so keys continue from the counter's current value.
 */
using SyneLin.Connections.Model;
using ConModeler.ConnectionPlugIn;
using ConModeler.Data;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.WsLib;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Singletons
{
    internal partial class ConnectionCommandBuilder : IDisposable
    {
        private void BuildConnectorGridCommands(ConnData connDataModified, IConnectionModel connModel, IConnectionEditorContextProvider editorContextPro)
        {
			IConnectionEditorContext connEditorContext = editorContextPro.EditorContext;
			List<ContactInConnection>.Enumerator enumerator = connModel.Contacts.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					ContactInConnection connContact = enumerator.Current;
					ConnectorGridCmd connectorGridCmd4 = new ConnectorGridCmd(editorContextPro);
					ConnectorGridData connectorGridData = new ConnectorGridData();
					connectorGridData.Name = null;
					ConnectorGridData connectorGridData2 = connectorGridData;
					connectorGridData2.ContactType = Fastener.FsWeld;
					StringBuilder stringBuilder = new StringBuilder();
					if (connContact.UserSizeName == null)
					{
						// With no user size name, the size is shown as its value plus one, so a
						// UserSize of 0 is formatted as 1.
						int num = (int)((uint)connContact.UserSize) + 1;
						stringBuilder.Append(string.Format(strings.WELD_SIZE_LIT_TEMPLATE, num));
					}
					else
					{
						// With a user name, the name and the raw size value are formatted
						// together, without the plus-one shift.
						stringBuilder.Append(string.Format(strings.SIZE_WITH_USER_WELD_SIZE_TEMPLATE, connContact.UserSizeName, connContact.UserSize));
					}
					// The type part follows this label and is built with the same two cases as the
					// size part.
					stringBuilder.Append(strings.WELD_TYPE_SHORT);
					if (connContact.UserTypeName == null)
					{
						int weldSizeNumber = (int)((uint)connContact.UserType) + 1;
						stringBuilder.Append(string.Format(strings.WELD_SIZE_LIT_TEMPLATE, weldSizeNumber));
					}
					else
					{
						stringBuilder.Append(string.Format(strings.SIZE_WITH_USER_WELD_SIZE_TEMPLATE, connContact.UserTypeName, connContact.UserType));
					}
					connectorGridData2.CustomValues = stringBuilder.ToString();
					// The same item object is passed to the initializer and then stored as the
					// command's InitialGrid.
					LibItemData item = connectorGridCmd4.Item;
					connectorGridCmd4.InitializeWithPredefinedValues(item, connectorGridData2, connEditorContext);
					OpCommandData cmdData3 = new OpCommandData();
					cmdData3.InitialGrid = item;
					cmdData3.CmdId = ConnectionCmdTypes.ConnectorGridCommandGuid;
					// CmdIndex and the collection key use the same counter value, keeping them
					// aligned.
					cmdData3.CmdIndex = this.numberOfAddedRows;
					cmdData3.CommandDisplayName = strings.WELD_PARAMETERS;
					connDataModified.ActiveCommandsData.Add(this.numberOfAddedRows, cmdData3);
					int addedRows = this.numberOfAddedRows;
					this.numberOfAddedRows = addedRows + 1;
				}
			}
			finally
			{
				// Disposing in finally releases the enumerator even if building a command throws.
				enumerator.Dispose();
			}
        }
    }
}
