using CI.DataModel;
using CI.Geometry3D;
using GALVENO.PresentationStrategy;
using GALVENO.StructModel.Structure;

namespace SyneLin.ConnectionPresenter
{
}
