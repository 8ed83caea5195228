using System;
using System.Reflection;
using System.Reflection.Emit;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Nonconformity;

namespace Singletons
{
    /// <summary>
    /// The validation a member part inherits (base.ValidDataObject: the material check of
    /// MemberPart), called without virtual dispatch so that a part's own override can run it first.
    /// </summary>
    internal static class InstanceHolder1095
    {
        private static readonly Func<MemberPart, DRModel2DNonConformities, bool> baseValidation = CreateBaseValidation();

        internal static bool ValidateBase(MemberPart part, DRModel2DNonConformities nonconformities)
        {
            return baseValidation(part, nonconformities);
        }

        private static Func<MemberPart, DRModel2DNonConformities, bool> CreateBaseValidation()
        {
            MethodInfo method = typeof(MemberPart).GetMethod("ValidDataObject", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(DRModel2DNonConformities) }, null);
            var call = new DynamicMethod("ValidateBase", typeof(bool), new[] { typeof(MemberPart), typeof(DRModel2DNonConformities) }, typeof(MemberPart).Module, true);
            ILGenerator il = call.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldarg_1);
            il.Emit(OpCodes.Call, method);
            il.Emit(OpCodes.Ret);
            return (Func<MemberPart, DRModel2DNonConformities, bool>)call.CreateDelegate(typeof(Func<MemberPart, DRModel2DNonConformities, bool>));
        }
    }
}
