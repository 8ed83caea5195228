/*
 * Resolves a type token and a constructor token against the assembly's first module. Then, for
 * every non-public static field of that type, it emits a dynamic method that creates a new
 * instance with the constructor and returns it, and stores the resulting delegate in the field.
 * Each field thereby becomes a factory delegate that takes exactly the constructor's parameters.
 */
namespace GALVENO.SteelServiceOne
{
    using System;
    using System.Reflection;
    using System.Reflection.Emit;

    internal class ViewFactory
    {
        /// <summary>
        /// Set once by the static constructor, and every token in PublishClient is resolved against
        /// it.
        /// </summary>
        private static readonly System.ModuleHandle lineToken;

        static ViewFactory()
        {
            if (typeof(System.MulticastDelegate) != null)
                lineToken =
                    System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
        }

        public static void PublishClient(int variableList, int firstReason, int rootNames)
        {
            Type staticDivisionFirstMethod;
            System.Reflection.ConstructorInfo delayPaginatedContent;

            try
            {
                staticDivisionFirstMethod = System.Type.GetTypeFromHandle(lineToken.ResolveTypeHandle(variableList));
                // 16777215 selects the overload without a declaring type. Any other value is
                // resolved as a type token so that a constructor of a generic type binds to that
                // instantiation.
                if (rootNames == 16777215)
                    delayPaginatedContent = (System.Reflection.ConstructorInfo)System.Reflection.MethodBase.GetMethodFromHandle(lineToken.ResolveMethodHandle(firstReason));
                else
                    delayPaginatedContent = (System.Reflection.ConstructorInfo)System.Reflection.MethodBase.GetMethodFromHandle(lineToken.ResolveMethodHandle(firstReason), lineToken.ResolveTypeHandle(rootNames));
            }
            catch (Exception) { throw; }

            foreach (var p in staticDivisionFirstMethod.GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.GetField))
            {
                try
                {
                    System.Reflection.ParameterInfo[] parameters = delayPaginatedContent.GetParameters();
                    // There is no instance slot: a constructor taking (int, string) gives the
                    // signature (int, string), returning the declaring type.
                    int methodSource = parameters.Length;
                    Type[] listenerContract = new Type[methodSource];

                    for (int i = 0; i < methodSource; i++)
                    {
                        listenerContract[i] = parameters[i].ParameterType;
                    }

                    System.Reflection.Emit.DynamicMethod solvedApplicationId = new System.Reflection.Emit.DynamicMethod(string.Empty, delayPaginatedContent.DeclaringType, listenerContract, staticDivisionFirstMethod, true);
                    System.Reflection.Emit.ILGenerator ignoreInit = solvedApplicationId.GetILGenerator();
                    // Arguments are forwarded in order, so with zero parameters nothing is pushed
                    // and Newobj calls the parameterless constructor.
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

                    // Newobj allocates the object and runs the constructor, leaving the new
                    // instance on the stack for Ret.
                    ignoreInit.Emit(System.Reflection.Emit.OpCodes.Newobj, delayPaginatedContent);
                    ignoreInit.Emit(System.Reflection.Emit.OpCodes.Ret);

                    // Throws when the resolved type is not a delegate with this exact signature,
                    // and SetValue throws when the field cannot hold the delegate. The empty catch
                    // then leaves that field unset and continues.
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
