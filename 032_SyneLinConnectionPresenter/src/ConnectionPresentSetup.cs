using CI.DataModel;
using CI.Geometry3D;
using CI.PresentationStrategy;
using GALVENO.StructModel.Structure;

namespace SyneLin.ConnectionPresenter
{
}
