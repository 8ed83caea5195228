using Unity;

namespace SyneLin.Common.Parameters
{
    /// <summary>
    /// The wrapper of one parameter of an editor's data (<see cref="ParameterData"/>), keyed by its id.
    /// </summary>
    public class ParameterWr : DiWrapper<ParameterData>
    {
        [InjectionConstructor]
        public ParameterWr(IUnityContainer unity) : base(unity) { }

        public override int GetID(ParameterData from) => from.Id;

        public override void SetID(ParameterData to, int id) => to.Id = id;

        public override void Copy(ParameterData from, ParameterData to) => ParameterData.Copy(from, to);
    }
}
