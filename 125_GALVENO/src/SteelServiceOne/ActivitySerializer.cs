/*
 * Turns three metadata tokens into delegates stored in static fields. PublishClient resolves a
 * type and a constructor against the assembly's first module. Then, for every non-public static
 * field of that type, it emits a void dynamic method that runs the constructor on an instance
 * passed by reference as its first argument, and assigns the resulting delegate to the field. The
 * static constructor sets the module handle that every token is resolved against.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;

namespace GALVENO.SteelServiceOne
{
    class ActivitySerializer
    {
        private static readonly System.ModuleHandle lineToken;

        static ActivitySerializer()
        {
            if (typeof(System.MulticastDelegate) != null)
                lineToken =
                    System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
        }

        /// <summary>
        /// variableList is a type token for the delegate type whose fields are filled, and
        /// firstReason is a method token for the constructor. When rootNames is 16777215, the
        /// overload without a declaring type is used. Any other value is resolved as a type token
        /// and passed along, so a constructor of a generic type binds to that instantiation.
        /// </summary>
        public static void PublishClient(int variableList, int firstReason, int rootNames)
        {
            Type staticDivisionFirstMethod;
            System.Reflection.ConstructorInfo delayPaginatedContent;

            // Resolution errors are rethrown to the caller, including the cast failing when the
            // method token is not a constructor.
            try
            {
                staticDivisionFirstMethod = System.Type.GetTypeFromHandle(lineToken.ResolveTypeHandle(variableList));
                if (rootNames == 16777215)
                    delayPaginatedContent = (System.Reflection.ConstructorInfo)System.Reflection.MethodBase.GetMethodFromHandle(lineToken.ResolveMethodHandle(firstReason));
                else
                    delayPaginatedContent = (System.Reflection.ConstructorInfo)System.Reflection.MethodBase.GetMethodFromHandle(lineToken.ResolveMethodHandle(firstReason), lineToken.ResolveTypeHandle(rootNames));
            }
            catch (Exception) { throw; }

            // Each field gets its own freshly built method and delegate. A failure for one field
            // is swallowed, which leaves that field unchanged while the loop continues.
            foreach (var p in staticDivisionFirstMethod.GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.GetField))
            {
                try
                {
                    System.Reflection.ParameterInfo[] parameters = delayPaginatedContent.GetParameters();
                    // The extra slot holds the instance: a constructor taking (int, string) gives
                    // methodSource 3 and the signature (ref Declaring, int, string).
                    int methodSource = parameters.Length + 1;
                    Type[] listenerContract = new Type[methodSource];

                    listenerContract[0] = delayPaginatedContent.DeclaringType.MakeByRefType();

                    for (int i = 1; i < methodSource; i++)
                    {
                        listenerContract[i] = parameters[i - 1].ParameterType;
                    }

                    System.Reflection.Emit.DynamicMethod solvedApplicationId = new System.Reflection.Emit.DynamicMethod(string.Empty, null, listenerContract, staticDivisionFirstMethod, true);
                    System.Reflection.Emit.ILGenerator ignoreInit = solvedApplicationId.GetILGenerator();
                    if (methodSource > 0)
                        ignoreInit.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
                    if (methodSource > 1)
                        ignoreInit.Emit(System.Reflection.Emit.OpCodes.Ldarg_1);
                    if (methodSource > 2)
                        ignoreInit.Emit(System.Reflection.Emit.OpCodes.Ldarg_2);
                    if (methodSource > 3)
                        ignoreInit.Emit(System.Reflection.Emit.OpCodes.Ldarg_3);
                    if (methodSource > 4)
                    {
                        for (int i = 4; i < methodSource; i++)
                        {
                            ignoreInit.Emit(System.Reflection.Emit.OpCodes.Ldarg_S, (byte)i);
                        }
                    }

                    // Call, not Newobj, runs the constructor as an instance method on the address
                    // in argument 0, so the caller's storage is initialised in place.
                    ignoreInit.Emit(System.Reflection.Emit.OpCodes.Call, delayPaginatedContent);
                    ignoreInit.Emit(System.Reflection.Emit.OpCodes.Ret);

                    // Throws when the resolved type is not a void delegate matching that
                    // signature, and the catch below then skips the field.
                    System.Delegate e = solvedApplicationId.CreateDelegate(staticDivisionFirstMethod);
                    p.SetValue(null, e);
                }
                catch (Exception)
                {
                }
            }


        }
    }
}
