using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace CI.Common
{
	/// <summary>
	/// Copies values between objects by the names of their properties.
	/// </summary>
	public static class ReflectionTools
	{
		/// <summary>
		/// Copies the value of each public readable property of the source into the writable
		/// property of the same name of the target, but for the names left out.
		/// </summary>
		/// <param name="source">The object the values come from.</param>
		/// <param name="target">The object the values go to.</param>
		/// <param name="throwErrorOnMissingFields">Whether a property that the target lacks or cannot set is an error.</param>
		/// <param name="ignoredProperties">The names of the properties not copied.</param>
		public static void CopyProperties(object source, object target, bool throwErrorOnMissingFields = false, string[] ignoredProperties = null)
		{
			var targetType = target.GetType();
			foreach (var property in source.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
			{
				if (ignoredProperties != null && ignoredProperties.Contains(property.Name))
				{
					continue;
				}

				var targetProperty = targetType.GetProperty(property.Name, BindingFlags.Public | BindingFlags.Instance);
				if (targetProperty == null || !targetProperty.CanWrite || !targetProperty.PropertyType.IsAssignableFrom(property.PropertyType))
				{
					if (throwErrorOnMissingFields)
					{
						throw new MissingMemberException(targetType.FullName, property.Name);
					}

					continue;
				}

				targetProperty.SetValue(target, property.GetValue(source));
			}
		}

		/// <summary>
		/// The public instance properties of the object that hold a <typeparamref name="T"/> and can
		/// be read and written, each with the object that owns it.
		/// </summary>
		public static IEnumerable<Tuple<PropertyInfo, object>> GetAllPublicPropertiesOfType<T>(object source)
		{
			return source.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
				.Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && typeof(T).IsAssignableFrom(p.PropertyType))
				.Select(p => Tuple.Create(p, source))
				.ToList();
		}
	}
}
