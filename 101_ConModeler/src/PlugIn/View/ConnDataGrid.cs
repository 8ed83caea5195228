/*
 * Grid view typed to ConnDataVM rows, adding nothing of its own.
 */
using ConModeler.IDEA.Interface;
using SyneLin.WsBase.Controls;

namespace ConModeler.PlugIn.View
{
	public class ConnDataGrid : DiGridView<ConnDataVM>
	{
	}

}
