using System;
using System.Reflection;
using System.Reflection.Emit;

namespace DRDModeler.DataProviderService
{
	/// <summary>
	/// Like ResourceToken, but for a constructor. Each static non-public field of the resolved type
	/// gets a delegate that returns a new instance.
	/// </summary>
	internal class NodeSet
	{
		private static readonly int @lock;

		private static readonly int nextCaption;

		private static readonly int uriAvailable;

		private static readonly int handlerToken;

		private static readonly int sessionCount;

		private static readonly int propStoreLength;

		private static readonly int propStoreInstance;

		private static readonly int activeHandler;

		private static readonly int dataCache;

		private static readonly int categoryMap;

		private static readonly int sessionInstance;

		private static readonly int valuesSet;

		private static readonly int childAddress;

		private static readonly int filterCount;

		private static readonly int nodeCollection;

		private static readonly int containerCollection;

		private static readonly int currentWindow;

		private static readonly int currentAddress;

		private static readonly int nameAvailable;

		private static readonly int parentPropStore;

		private static readonly ModuleHandle previousCaption;

		static NodeSet()
		{
			if (typeof(MulticastDelegate) != null)
			{
				previousCaption = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
			}
		}

		public NodeSet()
		{
		}

		public static void IncreaseConnection(int @lock, int nextCaption, int uriAvailable)
		{
			Type type;
			ConstructorInfo constructorInfo;
			try
			{
				ModuleHandle moduleHandle = previousCaption;
				type = Type.GetTypeFromHandle(moduleHandle.ResolveTypeHandle(@lock));
				// 16777215 means no generic context. Any other value is resolved as the declaring
				// type token.
				if (uriAvailable == 16777215)
				{
					ModuleHandle moduleHandle2 = previousCaption;
					constructorInfo = (ConstructorInfo)MethodBase.GetMethodFromHandle(moduleHandle2.ResolveMethodHandle(nextCaption));
				}
				else
				{
					ModuleHandle moduleHandle3 = previousCaption;
					constructorInfo = (ConstructorInfo)MethodBase.GetMethodFromHandle(moduleHandle3.ResolveMethodHandle(nextCaption), previousCaption.ResolveTypeHandle(uriAvailable));
				}
			}
			catch (Exception)
			{
				// Token resolution errors reach the caller. Per-field errors below do not.
				throw;
			}
			FieldInfo[] fields = type.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField);
			for (int i = 0; i < fields.Length; i++)
			{
				try
				{
					// Parameter types match the constructor exactly, with no target slot, because
					// newobj creates the object itself.
					ParameterInfo[] parameters = constructorInfo.GetParameters();
					int num = parameters.Length;
					Type[] array = new Type[num];
					for (int j = 0; j < num; j++)
					{
						array[j] = parameters[j].ParameterType;
					}
					// The declaring type is the return type, so the delegate yields the new
					// instance.
					DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, constructorInfo.DeclaringType, array, type, skipVisibility: true);
					ILGenerator iLGenerator = dynamicMethod.GetILGenerator();
					// Arguments are pushed in order. A parameterless constructor pushes nothing.
					if (num > 0)
					{
						iLGenerator.Emit(OpCodes.Ldarg_0);
					}
					if (num > 1)
					{
						iLGenerator.Emit(OpCodes.Ldarg_1);
					}
					if (num > 2)
					{
						iLGenerator.Emit(OpCodes.Ldarg_2);
					}
					if (num > 3)
					{
						iLGenerator.Emit(OpCodes.Ldarg_3);
					}
					if (num > 4)
					{
						for (int k = 4; k < num; k++)
						{
							// Arguments from index 4 up need the short indexed form.
							iLGenerator.Emit(OpCodes.Ldarg_S, (byte)k);
						}
					}
					iLGenerator.Emit(OpCodes.Newobj, constructorInfo);
					iLGenerator.Emit(OpCodes.Ret);
					Delegate value = dynamicMethod.CreateDelegate(type);
					// A failure on one field is ignored, and the loop continues.
					fields[i].SetValue(null, value);
				}
				catch (Exception)
				{
				}
			}
		}
	}
}
