using System;
using System.Reflection;
using System.Reflection.Emit;

namespace DRDModeler.DataProviderService
{
	/// <summary>
	/// Binds each static non-public field of a type, resolved from a metadata token, to a delegate
	/// that calls one method resolved from another token.
	/// </summary>
	internal class ResourceToken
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

		static ResourceToken()
		{
			if (typeof(MulticastDelegate) != null)
			{
				// Only the first module of the executing assembly is kept. Every token passed to
				// DisconnectView is resolved against it.
				previousCaption = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
			}
		}

		public ResourceToken()
		{
		}

		private int IncreaseConnection
		{
			get
			{
				return 1;
			}
		}

		public static void DisconnectView(int @lock, int nextCaption, int uriAvailable)
		{
			Type type;
			MethodInfo methodInfo;
			try
			{
				ModuleHandle moduleHandle = previousCaption;
				type = Type.GetTypeFromHandle(moduleHandle.ResolveTypeHandle(@lock));
				// 16777215 (0xFFFFFF) means no generic context. Any other value is resolved as a
				// type token and given as the method's declaring type.
				if (uriAvailable == 16777215)
				{
					ModuleHandle moduleHandle2 = previousCaption;
					methodInfo = (MethodInfo)MethodBase.GetMethodFromHandle(moduleHandle2.ResolveMethodHandle(nextCaption));
				}
				else
				{
					ModuleHandle moduleHandle3 = previousCaption;
					methodInfo = (MethodInfo)MethodBase.GetMethodFromHandle(moduleHandle3.ResolveMethodHandle(nextCaption), previousCaption.ResolveTypeHandle(uriAvailable));
				}
			}
			catch (Exception)
			{
				// Token resolution errors reach the caller, unlike the per-field failures below.
				throw;
			}
			FieldInfo[] fields = type.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField);
			for (int i = 0; i < fields.Length; i++)
			{
				try
				{
					Delegate value;
					if (methodInfo.IsStatic)
					{
						value = Delegate.CreateDelegate(fields[i].FieldType, methodInfo);
					}
					else
					{
						// An instance method gets a shim whose first parameter is the target. It
						// is by-ref for value types, so the call acts on the caller's copy, and
						// object otherwise.
						ParameterInfo[] parameters = methodInfo.GetParameters();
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
						DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, methodInfo.ReturnType, array, type, skipVisibility: true);
						ILGenerator iLGenerator = dynamicMethod.GetILGenerator();
						iLGenerator.Emit(OpCodes.Ldarg_0);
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
								// Arguments from index 4 up have no dedicated opcode and use the
								// short indexed form.
								iLGenerator.Emit(OpCodes.Ldarg_S, k);
							}
						}
						// Fields marked family-or-assembly get a virtual call. All other fields
						// get a direct call.
						iLGenerator.Emit(fields[i].IsFamilyOrAssembly ? OpCodes.Callvirt : OpCodes.Call, methodInfo);
						iLGenerator.Emit(OpCodes.Ret);
						value = dynamicMethod.CreateDelegate(type);
					}
					// A failure on one field is ignored. That field keeps its previous value and
					// the loop goes on.
					fields[i].SetValue(null, value);
				}
				catch (Exception)
				{
				}
			}
		}
	}
}
