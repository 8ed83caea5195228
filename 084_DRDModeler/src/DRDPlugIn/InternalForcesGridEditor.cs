/*
 * Grid view for InternalForcesDataVM rows; all behaviour comes from DiGridView, and the
 * constructor adds nothing.
 */
using SyneLin.DRDesign;
using SyneLin.WsBase;
using SyneLin.WsBase.Controls;
using System.Windows.Controls;

namespace DRDModeler.DRDPlugIn
{
	public class InternalForcesGridEditor : DiGridView<InternalForcesDataVM>
	{
		#region Public Constructor(s), Destructor

        public InternalForcesGridEditor() : base()
        {

        }
        #endregion

    }
}
