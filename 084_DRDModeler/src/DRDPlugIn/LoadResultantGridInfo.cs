/*
 * Grid view for ReactionResDataVM rows; all behaviour comes from DiGridView, and the constructor
 * adds nothing.
 */
using SyneLin.DRDesign;
using SyneLin.WsBase;
using SyneLin.WsBase.Controls;

namespace DRDModeler.DRDPlugIn
{
	public class LoadResultantGridInfo : DiGridView<ReactionResDataVM>
	{
		#region Public Constructor(s), Destructor

        public LoadResultantGridInfo() : base()
        {

        }
        #endregion
    }
}
