/*
 * Draws a solid block as one colored surface mesh built from its geometry, with selection and
 * color tied to the block's assembly.
 */
using CI.DataModel;
using CI.EyeshotAdapter;
using CI.GraphicModel;
using CI.GraphicModel.GraphicEntities;
using GALVENO.Presenter;
using GALVENO.PresentationStrategy;
using SyneLin.Connections.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace SyneLin.ConnectionPresenter.Presenters
{
    public class SolidBlockPresenter : IPresenter
    {
        ISolidBlock model;

        IConnectionPresenterSetup connectionPresentSetup = null;
        public SolidBlockPresenter(IConnectionPresenterSetup connectionPresentSetup,ISolidBlock block)
        {
            this.connectionPresentSetup = connectionPresentSetup;
            // The data element is the assembly, not the block, so Color treats the block as
            // selected when its assembly is in the selection.
            this.DataElement = block.Assembly as IModelItem;
            model = block;
        }
        #region IPresenter Members

        public IModelItem DataElement
        {
            get;
            set;
        }

        public virtual Color Color
        {
            get
            {
                // Starts from the palette concrete color and switches to the current-item color
                // when selected. In all-transparent mode alpha is capped at 45, so 255 becomes 45
                // while 30 stays 30.
                Color clr =  connectionPresentSetup.PaletteSetting.Concrete;
                if (connectionPresentSetup.SelectedItems.Contains(DataElement))
                {
                    clr = connectionPresentSetup.PaletteSetting.Current;
                }

                if (connectionPresentSetup.PaletteSetting.TransparencySetting == ConModeler.ConnectionPlugIn.Transparency.AllTransparent)
                {
                    clr.A = Math.Min(clr.A, (byte)45);
                }

                return clr;
            }           
        }

        #endregion

        #region IPresenter Members


        public System.Collections.Generic.IList<IDrawEntity> PrepareAssociatedDrawEntities()
        {
            return null;
        }

        public IDrawEntity PrepareDrawEntity()
        {
            IDrawEntity de = new DrawEntity();
            IMesh me = GraphicModelFactory.CreateMesh();

            // Color is computed again on each read, so both color settings below use the selection
            // and palette state at build time.
            me.LoadSurfaceMesh(model.Geometry);
            me.Color = Color;
            me.EntityColor = Color;
            // EntityData points the mesh back to the draw entity it is added to.
            me.EntityData = de;
            de.Entities.Add(me as IEntity);

            return de;
        }

        #endregion
    }
}
