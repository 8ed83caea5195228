/*
 * Creates 3D presenters for structural-model elements and hides its scene at construction. The
 * full constructor passes the results setup's Element2DSetup to the base manager and keeps the
 * whole setup for member presenters. Beam draw data gets a Member1DInternalForcesPresenter built
 * from the model's ContainerStorage and that setup. Nodes on lines get a
 * ServiceOneNodeOnLinePresenter through an override of the base factory.
 */
using AnalysisModel;
using GALVENO.StructModel;
using GALVENO.Results;
using GALVENO.ResultsPresenter.Presenter3D.ElementPresenters;
using GALVENO.Presenter;
using GALVENO.StructuralModelPresenter;
using GALVENO.StructuralModelPresenter.Presenter3D;
using GALVENO.PresenterSetup.Setup;
using GALVENO.PresenterSetup.Presenter3D;

namespace GALVENO.Services.Common.ServiceOne.Presenter
{
    public class UncoiledPresenterManager : StructuralModelPresenter3DManager
    {
        /// <summary>
        /// Only the four-argument constructor assigns this, so after the parameterless one it stays
        /// null and is handed on as null.
        /// </summary>
        ResultsPresenterSetup setup;
        public UncoiledPresenterManager()
        {
            this.GetScene().Visible = false;
        }

        public UncoiledPresenterManager(IStructuralModel structuralModel, IAnalysisModel analysisModel, ResultsPresenterSetup resSetup, StructuralModelPresenterSetup structuralModelPresenterSetup)
            : base(structuralModel, analysisModel, resSetup.Element2DSetup, structuralModelPresenterSetup)
        {
            this.GetScene().Visible = false;
            this.setup = resSetup;
        }


        public IPresenter GetActualPresenter(ResultsBeamDrawData3D dataElmt)
        {
            return new Member1DInternalForcesPresenter((IResultsBeamDrawData3D)dataElmt, this.StructuralModel.ContainerStorage, setup);
        }


        protected override IPresenter GetActualPresenter(CI.Geometry3D.GeometryModel.NodeOnLine dataElement)
        {
            return new ServiceOneNodeOnLinePresenter(dataElement, this.StructuralModel.ContainerStorage);
        }
    }
}
