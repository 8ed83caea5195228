/*
 * Grid view for LoadImpulseDataVM rows; all behaviour comes from DiGridView, and the constructor
 * adds nothing.
 */
using SyneLin.DRDesign;
using SyneLin.WsBase;
using SyneLin.WsBase.Controls;
using System.Windows.Controls;

namespace DRDModeler.DRDPlugIn
{
	public class LoadImpulsesGridEditor : DiGridView<LoadImpulseDataVM>
	{
		#region Public Constructor(s), Destructor

        public LoadImpulsesGridEditor() : base()
        {

        }
        #endregion

    }
}
