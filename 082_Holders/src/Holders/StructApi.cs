/*
 * Two unrelated helpers live here. PropertyPathBase reads a named property of a component through
 * System.ComponentModel property descriptors, then builds a display string from the component
 * type, the property name and value, a default name supplied by the subclass, and a description;
 * PropertyPathReader and ItemPathReader differ only in that default name. DynamicDelegateBinder
 * resolves metadata tokens in the first module of the executing assembly and assigns each
 * non-public static field of a type a delegate to the resolved method. For instance methods it
 * emits a forwarding DynamicMethod.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace Holders
{
	internal abstract class PropertyPathBase
	{
		private object component;

		private string propertyName;

		private string description;

		/// <summary>
		/// Returns null as soon as any link is missing: no component, the InstanceHolder138 check
		/// on the name, no descriptor collection, or no matching descriptor.
		/// </summary>
		internal object PropertyValue
		{
			get
			{
				if (component == null || InstanceHolder138.Invoke(propertyName))
				{
					return null;
				}
				System.ComponentModel.PropertyDescriptorCollection propertyDescriptorCollection = InstanceHolder047.Invoke(component);
				if (propertyDescriptorCollection == null)
				{
					return null;
				}
				System.ComponentModel.PropertyDescriptor componentModel = PropertyLookup.Call(propertyDescriptorCollection, propertyName, false);
				if (componentModel == null)
				{
					return null;
				}
				return Holder102.Call(componentModel, component);
			}
		}

		protected abstract string GetDefaultName();

		internal PropertyPathBase(object component, string propertyName, string description)
		{
			this.component = component;
			this.propertyName = propertyName;
			this.description = description;
		}

		/// <summary>
		/// With a component, the string is the type part (if a type is found), then separator 747,
		/// then either the property name with its value or the name alone when the value is null.
		/// Without a component, it is the name part alone. The default name and the description are
		/// each appended with a separator only when the string built so far is non-empty.
		/// </summary>
		internal string BuildDisplayName()
		{
			string value = string.Empty;
			if (component != null)
			{
				System.Type componentType = SingletonHolder96.Call(component);
				if (TypeInequality.Invoke(componentType, null))
				{
					value = InstanceHolder018.Invoke(StringStore.Get(740), TypeName.Call(componentType));
				}
				if (!InstanceHolder138.Invoke(propertyName))
				{
					value = Weir.Invoke(value, StringStore.Get(747));
					object obj = PropertyValue;
					if (obj != null)
					{
						value = Weir.Invoke(value, Nimbus.Invoke(StringStore.Get(752), propertyName, Holder003.Call(obj)));
					}
					else
					{
						value = Weir.Invoke(value, InstanceHolder018.Invoke(StringStore.Get(740), propertyName));
					}
				}
			}
			else if (!InstanceHolder138.Invoke(propertyName))
			{
				value = InstanceHolder018.Invoke(StringStore.Get(740), propertyName);
			}
			string defaultName = GetDefaultName();
			if (!InstanceHolder138.Invoke(defaultName))
			{
				if (!InstanceHolder138.Invoke(value))
				{
					value = Weir.Invoke(value, StringStore.Get(747));
				}
				value = Weir.Invoke(value, defaultName);
			}
			if (!InstanceHolder138.Invoke(description))
			{
				if (!InstanceHolder138.Invoke(value))
				{
					value = Weir.Invoke(value, StringStore.Get(747));
				}
				value = Weir.Invoke(value, description);
			}
			return value;
		}
	}

	internal class PropertyPathReader : PropertyPathBase
	{
		internal PropertyPathReader(object component, string propertyName, string description)
			: base(component, propertyName, description)
		{
		}

		protected override string GetDefaultName()
		{
			return StringStore.Get(783);
		}
	}

	internal class DynamicDelegateBinder
	{
		/// <summary>
		/// Resolved once in the static constructor. Every token passed to BindStaticFieldDelegates
		/// is resolved against this module.
		/// </summary>
		private static readonly System.ModuleHandle moduleHandle;

		static DynamicDelegateBinder()
		{
			if (typeof(System.MulticastDelegate) != null)
			{
				moduleHandle = System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
			}
		}

		/// <summary>
		/// The method token is resolved within the declaring type's context, except when
		/// declaringTypeToken is 16777215; then it is resolved without one.
		/// </summary>
		public static void BindStaticFieldDelegates(int typeToken, int methodToken, int declaringTypeToken)
		{
			try
			{
				System.Type typeFromHandle = System.Type.GetTypeFromHandle(moduleHandle.ResolveTypeHandle(typeToken));
				MethodInfo method = ((declaringTypeToken != 16777215) ? ((System.Reflection.MethodInfo)System.Reflection.MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(methodToken), moduleHandle.ResolveTypeHandle(declaringTypeToken))) : ((System.Reflection.MethodInfo)System.Reflection.MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(methodToken))));
				// Every non-public static field of the type is assigned. A failure on one field,
				// for example a delegate type that does not match, is swallowed, so the remaining
				// fields are still bound.
				FieldInfo[] fields = typeFromHandle.GetFields(BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.GetField);
				foreach (FieldInfo fieldInfo in fields)
				{
					try
					{
						System.Delegate value;
						if (method.IsStatic)
						{
							value = System.Delegate.CreateDelegate(fieldInfo.FieldType, method);
						}
						else
						{
							// For an instance method, the forwarding method takes the receiver as
							// its first parameter, followed by the original parameters. The
							// receiver is passed by reference for value types so the call acts on
							// the caller's storage, and as object for reference types.
							System.Reflection.ParameterInfo[] parameters = method.GetParameters();
							int num = parameters.Length + 1;
							Type[] array = new Type[num];
							if (method.DeclaringType.IsValueType)
							{
								array[0] = method.DeclaringType.MakeByRefType();
							}
							else
							{
								array[0] = typeof(object);
							}
							for (int j = 1; j < num; j++)
							{
								array[j] = parameters[j - 1].ParameterType;
							}
							// The forwarding method is owned by the type being bound, and
							// skipVisibility lets it call non-public methods.
							System.Reflection.Emit.DynamicMethod dynamicMethod = new System.Reflection.Emit.DynamicMethod(string.Empty, method.ReturnType, array, typeFromHandle, skipVisibility: true);
							System.Reflection.Emit.ILGenerator iLGenerator = dynamicMethod.GetILGenerator();
							// Pushes every argument in order, using the short Ldarg forms for
							// indexes 0 to 3 and Ldarg_S for index 4 and up. A method with two
							// parameters gives num 3, which emits Ldarg_0, Ldarg_1 and Ldarg_2.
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
									iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_S, (byte)k);
								}
							}
							// Callvirt or Call is chosen from the target field's FamilyOrAssembly
							// access flag, not from the method.
							iLGenerator.Emit(fieldInfo.IsFamilyOrAssembly ? System.Reflection.Emit.OpCodes.Callvirt : System.Reflection.Emit.OpCodes.Call, method);
							iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ret);
							value = dynamicMethod.CreateDelegate(fieldInfo.FieldType);
						}
						fieldInfo.SetValue(null, value);
					}
					catch (System.Exception)
					{
					}
				}
			}
			catch (System.Exception)
			{
				// Token-resolution failures outside the per-field loop are rethrown to the caller.
				throw;
			}
		}
	}

	internal class ItemPathReader : PropertyPathBase
	{
		internal ItemPathReader(object component, string propertyName, string description)
			: base(component, propertyName, description)
		{
		}

		protected override string GetDefaultName()
		{
			return StringStore.Get(834);
		}
	}
}
