using System;
using System.Reflection;
using System.Reflection.Emit;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Nonconformity;

namespace Singletons
{
    /// <summary>
    /// The validation a model object inherits (base.ValidDataObject of Model2DBase), called without
    /// virtual dispatch so that an object's own override can run it first.
    /// </summary>
    internal static class SingletonHolder015
    {
        private static readonly Func<Model2DBase, DRModel2DNonConformities, bool> baseValidation = CreateBaseValidation();

        internal static bool ValidateBase(Model2DBase item, DRModel2DNonConformities nonconformities)
        {
            return baseValidation(item, nonconformities);
        }

        private static Func<Model2DBase, DRModel2DNonConformities, bool> CreateBaseValidation()
        {
            MethodInfo method = typeof(Model2DBase).GetMethod("ValidDataObject", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(DRModel2DNonConformities) }, null);
            var call = new DynamicMethod("ValidateBase", typeof(bool), new[] { typeof(Model2DBase), typeof(DRModel2DNonConformities) }, typeof(Model2DBase).Module, true);
            ILGenerator il = call.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldarg_1);
            il.Emit(OpCodes.Call, method);
            il.Emit(OpCodes.Ret);
            return (Func<Model2DBase, DRModel2DNonConformities, bool>)call.CreateDelegate(typeof(Func<Model2DBase, DRModel2DNonConformities, bool>));
        }
    }
}
