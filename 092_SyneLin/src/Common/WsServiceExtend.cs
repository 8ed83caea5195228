/*
 * Provides reflection helpers for service dispatch. FindMethod resolves a method name on an
 * interface and falls back to the interfaces it inherits, and WsService uses it to choose the
 * method to invoke. The checks marked with ConditionalAttribute are called only from code compiled
 * with DEBUG defined. They throw when an interface lacks WsServiceInterfaceAttribute, or when a
 * method lacks WsServiceMethodAttribute or has parameter or return types that are neither byte
 * arrays, data contracts, arrays, lists nor dictionaries.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.Serialization;

namespace SyneLin.Common
{
	public static class WsServiceExtend
	{
		#region RegisterService	
		[Conditional("DEBUG")]
		public static void AllTestInterface(Type _interface)
		{
			MethodInfo[] iMethods = _interface.GetMethods();

			foreach (MethodInfo mi in iMethods)
			{
				Object[] mattris = mi.GetCustomAttributes(typeof(WsServiceMethodAttribute), false);
				if (mattris.Length == 0)
					continue;
			}
		}

		/// <summary>
		/// When retType is given, the declared return type must equal it exactly, so a derived type
		/// fails.
		/// </summary>
		[Conditional("DEBUG")]
		static void TestMethod(Type _interface, MethodInfo item, Type retType = null)
		{
			// test parametru
			ParameterInfo[] pinfos = item.GetParameters();
			foreach (ParameterInfo p in pinfos)
			{
				// A parameter passes if it is byte[], carries DataContractAttribute directly
				// (inherited attributes are not searched), or passes IsDataContractCompatible.
				if (p.ParameterType != typeof(byte[]) 
					&& p.ParameterType.GetCustomAttributes(typeof(DataContractAttribute), false).Length == 0
					&& !IsDataContractCompatible(p.ParameterType))
					throw new Exception(String.Format("Metoda '{0}.{1}'- parametr '{2}' - typ '{3}' nema nastaveny atribut 'DataContractAttribute'",
						_interface.FullName, item.Name, p.Name, p.ParameterType.Name));
			}
			
			if (item.ReturnType != typeof(void) && item.ReflectedType != typeof(byte[]) 
				&& item.ReturnType.GetCustomAttributes(typeof(DataContractAttribute), false).Length == 0
				&& !IsDataContractCompatible(item.ReturnType))
				throw new Exception(String.Format("Metoda '{0}.{1}'- navratova hodnota - typ '{2}'  nema nastaveny atribut 'DataContractAttribute'",
					_interface.FullName, item.Name, item.ReturnType.Name));
			
			if (retType != null && item.ReturnType != retType)
				throw new Exception(String.Format("Metoda '{0}.{1}'- navratova hodnota - typ '{2}'  neni shodna s typem {3}",
					_interface.FullName, item.Name, item.ReturnType.Name, retType.Name));
		}

		public static bool IsDataContractCompatible(Type t)
		{
			// The match is made by simple name, so int[] passes because its base type is Array,
			// List<string> passes as "List`1", and int fails. Any generic type named List`1 or
			// Dictionary`2 passes, whatever its namespace.
			return t.BaseType == typeof(Array) || t.Name == "List`1" || t.Name == "Dictionary`2";
		}

		[Conditional("DEBUG")]
		public static void TestInterface(Type _interface)
		{
			// The attribute must be declared on the interface itself, since inherited attributes
			// are not searched.
			if (_interface.GetCustomAttributes(typeof(WsServiceInterfaceAttribute), false).Length == 0)
				throw new Exception(String.Format("Interface '{0}' - nema nastaveny atribut 'WsServiceInterfaceAttribute'",
					_interface.FullName));
		}

		[Conditional("DEBUG")]
		public static void TestMethod(Type _interface, String method, Type retType = null)
		{
			// The method is found through FindMethod, so one declared on a base interface counts.
			// The attribute check then applies to that declaration.
			MethodInfo info = FindMethod(_interface, method);
			if (info == null)
				throw new Exception(String.Format("Interface '{0}' - nema metodu '{1}'", _interface.FullName, method));
			if (info.GetCustomAttributes(typeof(WsServiceMethodAttribute), false).Length == 0)
				throw new Exception(String.Format("Interface '{0}' metoda '{1}' - nema nastaveny atribut 'WsServiceMethodAttribute'",
					_interface.FullName, method));
			TestMethod(_interface, info, retType);
		}
		#endregion

		#region "Find method"

		/// <summary>
		/// Hieararchicke vyhledani metody  
		/// </summary>
		/// <param name="_interface"></param>
		/// <param name="method"></param>
		/// <returns></returns>
		public static MethodInfo FindMethod(Type _interface, String name)
		{
			// Type.GetMethod on an interface does not return members of its base interfaces, which
			// is why the inherited interfaces are searched. It throws AmbiguousMatchException when
			// the name is overloaded.
			MethodInfo result = _interface.GetMethod(name);
			if (result == null)
			{
				// GetInterfaces returns every inherited interface in no guaranteed order. If two
				// of them declare the same name, which one wins is not fixed.
				Type[] interfaces = _interface.GetInterfaces();
				foreach (Type type in interfaces)
				{
					result = FindMethod(type, name);
					if (result != null)
						break;
				}
			}

			return result;
		}
		#endregion
	}//WsServiceExtend
}
