/*
 * Serializable project selection whose Members property renders the hashes of the selected items
 * as one comma-separated string.
 */
using ASObjectsMgd;
using PrideZa.ConProjectManager;
using System.Linq;
using System.Text;

namespace SyneLin.AdvanceSteel {
	[System.Serializable]
	public class ASProjectSelection : SelectionProject {
		//***********************************************************************

		#region Constructor
		public ASProjectSelection() : base() { }
		#endregion Constructor

		//***********************************************************************

		#region Properties
		public SelectionDescriptorSerializableRevit selectionDescriptor { get; set; }
		public override string Members {
			get {
				StringBuilder v_oBuilder = new StringBuilder();
				// An empty selection returns an empty string here, before the last-item step below
				// would index at position -1.
				if( this.Selection.Data.Count() == 0 ) {
					return v_oBuilder.ToString();
				}

				Selectionidentificator v_identificator;
				// The loop stops one short of the end so every hash except the last gets a
				// trailing comma; hashes a, b, c yield "a,b,c".
				for( int v_i = 0; v_i < this.Selection.Data.Count() - 1; v_i++ ) {
					v_identificator = this.Selection.Data[ v_i ];
					v_oBuilder.Append( v_identificator.Hash ).Append( ',' );
				}
				v_identificator = this.Selection.Data[ this.Selection.Data.Count() - 1 ];
				v_oBuilder.Append( v_identificator.Hash );

				return v_oBuilder.ToString();
			}
		}
        #endregion Properties

    }
}
