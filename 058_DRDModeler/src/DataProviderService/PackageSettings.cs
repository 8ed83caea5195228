using System;
using System.Reflection;
using System.Reflection.Emit;




namespace DRDModeler.DataProviderService
{
    /// <summary>
    /// Fills a type's static delegate fields with methods that call a given constructor.
    /// </summary>
    internal class PackageSettings
    {
        private static readonly ModuleHandle moduleHandle;

        static PackageSettings()
        {
            // Tokens are resolved only against this assembly's first module.
            moduleHandle = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
        }

        public PackageSettings() { }

        public static void IncreaseConnection(int @lock, int nextCaption, int uriAvailable)
        {
            Type type;

            ConstructorInfo srcCtor;

            try
            {
                type = Type.GetTypeFromHandle(moduleHandle.ResolveTypeHandle(@lock));

                // 0xFFFFFF means no context type; otherwise that type resolves the constructor
                // within a generic declaring type.
                if (uriAvailable == 0xFFFFFF)
                    srcCtor = (ConstructorInfo)MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(nextCaption));
                else
                    srcCtor = (ConstructorInfo)MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(nextCaption), moduleHandle.ResolveTypeHandle(uriAvailable));

            }
            catch (Exception)
            {
                throw;

            }

            // Every non-public static field gets the same attempt.
            foreach (FieldInfo field in type.GetFields(BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.GetField))
            {
                try
                {
                    ParameterInfo[] parametersInfo = srcCtor.GetParameters();
                    int length = parametersInfo.Length + 1;
                    Type[] types = new Type[length];

                    // A by-ref instance comes first, so the constructor runs on an existing value;
                    // a two-parameter constructor gives three parameters.
                    types[0] = srcCtor.DeclaringType.MakeByRefType();

                    for (int i = 1; i < length; i++)
                    {
                        types[i] = parametersInfo[i - 1].ParameterType;
                    }

                    // Skipping visibility checks lets the method call non-public constructors.
                    DynamicMethod dm = new DynamicMethod(string.Empty, null, types, type, true);

                    ILGenerator ctorIL = dm.GetILGenerator();

                    // Length is at least one, so argument 0 is always loaded.
                    if (length > 0)
                        ctorIL.Emit(OpCodes.Ldarg_0);

                    if (length > 1)
                        ctorIL.Emit(OpCodes.Ldarg_1);

                    if (length > 2)
                        ctorIL.Emit(OpCodes.Ldarg_2);

                    if (length > 3)
                        ctorIL.Emit(OpCodes.Ldarg_3);

                    if (length > 4)
                    {
                        // The short form holds argument indexes up to 255.
                        for (int i = 4; i < length; i++)
                            ctorIL.Emit(OpCodes.Ldarg_S, (byte)i);
                    }

                    ctorIL.Emit(OpCodes.Call, srcCtor);

                    ctorIL.Emit(OpCodes.Ret);

                    // Fields that cannot take this delegate are left unchanged, because the
                    // exception is swallowed.
                    var ctordelegate = dm.CreateDelegate(type);

                    field.SetValue(null, ctordelegate);


                }
                catch (Exception)
                {

                }
            }
        }
    }
}
