using System;
using System.Linq;
using SyneLin.WsLib.PlugIn;
using Unity;

namespace SyneLin.WsLibCssService
{
    /// <summary>
    /// Makes the fastener library items by the id of their type. The types are the concrete
    /// classes of this assembly that implement <see cref="IFastenerLibItem"/>, each under its
    /// GUID; every item is made in the factory's container.
    /// </summary>
    public class FastenerLibFactory : WsLibFactory<IFastenerLibItem>
    {
        public FastenerLibFactory(IUnityContainer container) : base(container)
        {
        }

        protected override void Initialize()
        {
            foreach (Type type in typeof(FastenerLibFactory).Assembly.GetTypes()
                .Where(t => t.IsClass && !t.IsAbstract && typeof(IFastenerLibItem).IsAssignableFrom(t)))
            {
                base.RegisterType(type);
            }
        }

        /// <summary>A new fastener library item of the type with the id; null for a type not registered.</summary>
        public IFastenerLibItem GetFastenerLib(Guid typeId)
        {
            return CreateType(typeId);
        }
    }
}
