/*
 * Declares two ways to get EntityInfo for an object: returned directly, or passed to a callback.
 */
using System;

namespace PrideZa.SMember.Services
{
    public interface IEntityInfoService
    {
        EntityInfo GetEntityInfo(object entity);
        void GetEntityInfo(object entity, Action<EntityInfo> callback);
    }
}
