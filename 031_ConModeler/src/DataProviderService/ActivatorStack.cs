using System;

namespace ConModeler.DataProviderService
{
	/// <summary>
	/// Fills static fields with delegates bound at runtime from metadata tokens of this assembly.
	/// </summary>
	internal class ActivatorStack
	{
		private static readonly int previousVersion;
		private static readonly int namesList;
		private static readonly int containerToken;
		private static readonly int currentNames;
		private static readonly int lockHeader;
		private static readonly int activeSession;
		private static readonly int nextOptions;
		private static readonly int messageToken;
		private static readonly int propStoreHeader;
		private static readonly int nodeCollection;
		private static readonly int queryCache;
		private static readonly int nextSession;
		private static readonly int rootData;
		private static readonly int timerHandle;
		private static readonly int rootCaption;
		private static readonly int filterSet;
		private static readonly int reasonInstance;
		private static readonly int containerCount;
		private static readonly int outputHandle;
		private static readonly int versionEnabled;
		private static readonly ModuleHandle currentKeywords;
		static ActivatorStack()
		{
			if (typeof(MulticastDelegate) != null)
			{
				// Tokens passed to InsertBookmark resolve against the first module of the
				// executing assembly.
				ActivatorStack.currentKeywords = System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
			}
		}

		private int RebuildMethod
		{
			get
			{
				return 1;
			}
		}

		/// <summary>
		/// previousVersion is the type whose static non-public fields are filled, and namesList is
		/// the method. containerToken supplies the declaring type for resolution, and 16777215
		/// means none.
		/// </summary>
		public static void InsertBookmark(int previousVersion, int namesList, int containerToken)
		{
			Type typeFromHandle;
			System.Reflection.MethodInfo methodInfo;
			try
			{
				var currentKeywords = ActivatorStack.currentKeywords;
				typeFromHandle = Type.GetTypeFromHandle(currentKeywords.ResolveTypeHandle(previousVersion));
				if (containerToken == 16777215)
				{
					var currentKeywords2 = ActivatorStack.currentKeywords;
					methodInfo = (System.Reflection.MethodInfo)System.Reflection.MethodBase.GetMethodFromHandle(currentKeywords2.ResolveMethodHandle(namesList));
				}
				else
				{
					var currentKeywords3 = ActivatorStack.currentKeywords;
					methodInfo = (System.Reflection.MethodInfo)System.Reflection.MethodBase.GetMethodFromHandle(currentKeywords3.ResolveMethodHandle(namesList), ActivatorStack.currentKeywords.ResolveTypeHandle(containerToken));
				}
			}
			catch (Exception)
			{
				// Token resolution failures reach the caller.
				throw;
			}
			// Every matching field gets the same method; a field whose delegate type does not fit
			// is skipped silently.
			System.Reflection.FieldInfo[] fields = typeFromHandle.GetFields(System.Reflection.BindingFlags.GetField | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
			for (int i = 0; i < fields.Length; i++)
			{
				System.Reflection.FieldInfo fieldInfo = fields[i];
				try
				{
					Delegate value;
					if (methodInfo.IsStatic)
					{
						value = Delegate.CreateDelegate(fieldInfo.FieldType, methodInfo);
					}
					else
					{
						// For instance methods, the wrapper takes the instance first (by reference
						// for structs, as object otherwise), then the method's parameters: int
						// F(string) on a class becomes (object, string) returning int.
						System.Reflection.ParameterInfo[] parameters = methodInfo.GetParameters();
						int num = parameters.Length + 1;
						Type[] array = new Type[num];
						if (methodInfo.DeclaringType.IsValueType)
						{
							array[0] = methodInfo.DeclaringType.MakeByRefType();
						}
						else
						{
							array[0] = typeof(object);
						}
						for (int j = 1; j < num; j++)
						{
							array[j] = parameters[j - 1].ParameterType;
						}
						// skipVisibility lets the wrapper call non-public members of the owner
						// type.
						System.Reflection.Emit.DynamicMethod dynamicMethod = new System.Reflection.Emit.DynamicMethod(string.Empty, methodInfo.ReturnType, array, typeFromHandle, true);
						System.Reflection.Emit.ILGenerator iLGenerator = dynamicMethod.GetILGenerator();
						iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
						if (num > 1)
						{
							iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_1);
						}
						if (num > 2)
						{
							iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_2);
						}
						if (num > 3)
						{
							iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_3);
						}
						if (num > 4)
						{
							for (int k = 4; k < num; k++)
							{
								// Ldarg_S takes a byte index, which limits wrappers to 256
								// arguments.
								iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_S, (byte)k);
							}
						}
						// Callvirt is used for FamilyOrAssembly fields and Call otherwise.
						iLGenerator.Emit(fieldInfo.IsFamilyOrAssembly ? System.Reflection.Emit.OpCodes.Callvirt : System.Reflection.Emit.OpCodes.Call, methodInfo);
						iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ret);
						value = dynamicMethod.CreateDelegate(typeFromHandle);
					}
					fieldInfo.SetValue(null, value);
				}
				catch (Exception)
				{
				}
			}
		}
	}

}
