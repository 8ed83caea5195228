using System;
using System.Reflection;

namespace DRDModeler
{
	/// <summary>
	/// Like TextFileInvoker, but the delegates call the resolved method on an instance passed by
	/// reference, not through a constructor.
	/// </summary>
	internal class Bookmark
	{
		private static readonly int lineSet;
		private static readonly int containerEnabled;
		private static readonly int childManager;
		private static readonly int timerInitialized;
		private static readonly int parentValues;
		private static readonly int keywordsCount;
		private static readonly int lineInstance;
		private static readonly int firstGenerator;
		private static readonly int sessionHandle;
		private static readonly int timerInstance;
		private static readonly int valuesCollection;
		private static readonly int colorHeader;
		private static readonly int idInstance;
		private static readonly int lineList;
		private static readonly int versionID;
		private static readonly int previousId;
		private static readonly int uriSet;
		private static readonly int pathHeader;
		private static readonly int userDataSet;
		private static readonly int previousHandler;
		private static readonly ModuleHandle moduleHandle;

		static Bookmark()
		{
			if (typeof(MulticastDelegate) != null)
				moduleHandle = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
		}

		public static void QuotePlugin(int lineSet, int containerEnabled, int childManager)
		{
			Type type = null;
			ConstructorInfo constructorInfo = null;
			try
			{
				var resolveTypeHandle = moduleHandle.ResolveTypeHandle(lineSet);
				type = Type.GetTypeFromHandle(resolveTypeHandle);
				// 16777215 equals 0xFFFFFF and marks "no declaring type". Any other value is
				// resolved as the declaring type for the method handle.
				if (childManager == 16777215)
				{
					constructorInfo = (ConstructorInfo)MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(containerEnabled));
				}
				else
				{
					constructorInfo = (ConstructorInfo)MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(containerEnabled), moduleHandle.ResolveTypeHandle(childManager));
				}
			}
			catch (Exception)
			{
				throw;
			}

			FieldInfo[] fields = type.GetFields(BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.GetField);
			foreach (FieldInfo fieldInfo in fields)
			{
				try
				{
					ParameterInfo[] parameters = constructorInfo.GetParameters();
					// One extra leading parameter carries the target instance. For example, a
					// two-parameter method gets a three-slot signature.
					int num = parameters.Length + 1;
					Type[] array = new Type[num];
					// The first slot is the declaring type by reference, so value types are called
					// in place rather than on a copy.
					array[0] = constructorInfo.DeclaringType.MakeByRefType();
					for (int i = 1; i < num; i++)
						array[i] = parameters[i - 1].ParameterType;
					// Passing null as the return type makes the dynamic method return void.
					var value = new System.Reflection.Emit.DynamicMethod(string.Empty, null, array, type, true);
					var iLGenerator = value.GetILGenerator();
					if (num > 0)
						iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
					if (num > 1)
						iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_1);
					if (num > 2)
						iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_2);
					if (num > 3)
						iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_3);
					if (num > 4)
					{
						for (int i = 4; i < num; i++)
						{
							iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_S, i);
						}
					}

					// Call, not Newobj: the method runs on the by-reference instance in argument 0
					// instead of creating a new object.
					iLGenerator.Emit(System.Reflection.Emit.OpCodes.Call, constructorInfo);
					iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ret);
					// Failures for a single field are swallowed, and the loop continues with the
					// next field.
					Delegate d = value.CreateDelegate(type);
					fieldInfo.SetValue(null, d);
				}
				catch (Exception)
				{
				}
			}
		}
	}
}
