using System;
using System.Reflection;
using System.Reflection.Emit;

namespace PrideZa.SMember
{
	/// <summary>
	/// Binds delegate fields to the methods named by metadata tokens in this module.
	/// </summary>
	internal class RegistryTable
	{
		private static readonly int rootCategory;

		private static readonly int fontEnabled;

		private static readonly int queryMap;

		private static readonly int captionInstance;

		private static readonly int url;

		private static readonly int session;

		private static readonly int font;

		private static readonly int fontList;

		private static readonly int outputToken;

		private static readonly int currentTimer;

		private static readonly int wrapperCollection;

		private static readonly int lineCollection;

		private static readonly int reasonToken;

		private static readonly int dataInstance;

		private static readonly int lastQuery;

		private static readonly int colorHandle;

		private static readonly int previousSyncObject;

		private static readonly int logID;

		private static readonly int cancelList;

		private static readonly int dataSet;

		private static readonly ModuleHandle moduleHandle;

		private int UpdateDirectory
		{
			get
			{
				return 1;
			}
		}

		static RegistryTable()
		{
			if (typeof(MulticastDelegate) != null)
			{
				RegistryTable.moduleHandle = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
			}
		}

		/// <summary>
		/// Arguments: rootCategory is the token of the type that holds the fields, fontEnabled is
		/// the method token, and queryMap is a generic-context type token.
		/// </summary>
		public static void ExitAddin(int rootCategory, int fontEnabled, int queryMap)
		{
			Type type;
			MethodInfo method;
			try
			{
				type = Type.GetTypeFromHandle(RegistryTable.moduleHandle.ResolveTypeHandle(rootCategory));
				object obj2;
				// 0xFFFFFF (16777215) means there is no generic context type.
				if (queryMap == 16777215)
				{
					obj2 = MethodBase.GetMethodFromHandle(RegistryTable.moduleHandle.ResolveMethodHandle(fontEnabled));
				}
				else
				{
					obj2 = MethodBase.GetMethodFromHandle(RegistryTable.moduleHandle.ResolveMethodHandle(fontEnabled), RegistryTable.moduleHandle.ResolveTypeHandle(queryMap));
				}
				method = (MethodInfo)obj2;
			}
			catch (Exception)
			{
				throw;
			}
			// Every static non-public field of the type gets its own delegate. A field that fails
			// to bind stays unset, and the remaining fields are still processed.
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField))
			{
				try
				{
					Delegate proxy;
					if (method.IsStatic)
					{
						proxy = Delegate.CreateDelegate(field.FieldType, method);
					}
					else
					{
						// Instance methods need a wrapper whose first argument is the receiver.
						ParameterInfo[] parameters = method.GetParameters();
						int count = parameters.Length + 1;
						Type[] parameterTypes = new Type[count];
						// Value-type receivers are passed by reference, so the call acts on the
						// caller's copy.
						if (method.DeclaringType.IsValueType)
						{
							parameterTypes[0] = method.DeclaringType.MakeByRefType();
						}
						else
						{
							parameterTypes[0] = typeof(object);
						}
						for (int i = 1; i < count; i++)
						{
							parameterTypes[i] = parameters[i - 1].ParameterType;
						}
						DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, method.ReturnType, parameterTypes, type, true);
						ILGenerator il = dynamicMethod.GetILGenerator();
						il.Emit(OpCodes.Ldarg_0);
						if (count > 1)
						{
							il.Emit(OpCodes.Ldarg_1);
						}
						if (count > 2)
						{
							il.Emit(OpCodes.Ldarg_2);
						}
						if (count > 3)
						{
							il.Emit(OpCodes.Ldarg_3);
						}
						// Arguments 4 and up use Ldarg_S, whose byte operand limits the index to
						// 255.
						if (count > 4)
						{
							for (int j = 4; j < count; j++)
							{
								il.Emit(OpCodes.Ldarg_S, (byte)j);
							}
						}
						// The field's access flags decide whether the wrapper uses callvirt or
						// call.
						il.Emit(field.IsFamilyOrAssembly ? OpCodes.Callvirt : OpCodes.Call, method);
						il.Emit(OpCodes.Ret);
						proxy = dynamicMethod.CreateDelegate(type);
					}
					field.SetValue(null, proxy);
				}
				catch (Exception)
				{
				}
			}
		}
	}
}
