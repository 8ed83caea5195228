using Unity;

namespace SyneLin.Common.Parameters
{
    /// <summary>
    /// The wrapper of one link between a parameter and a property of the model (<see cref="ParameterModelLink"/>).
    /// </summary>
    public class ParameterModelLinkWr : DiWrapper<ParameterModelLink>
    {
        [InjectionConstructor]
        public ParameterModelLinkWr(IUnityContainer unity) : base(unity) { }

        public override int GetID(ParameterModelLink from) => from.Id;

        public override void SetID(ParameterModelLink to, int id) => to.Id = id;

        public override void Copy(ParameterModelLink from, ParameterModelLink to) => ParameterModelLink.Copy(from, to);
    }
}
