using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using PrideZa.Diagnostics;
using System.Reflection;

namespace PrideZa.SMemberStore.Tools
{
    /// <summary>
    /// Represents an object for containing settings of difference between objects of the same type.
    /// </summary>
    [DebuggerDisplay("{PropertyName}")]
    public class Difference
    {
        /// <summary>
        /// The name of the property containing a difference.
        /// </summary>
        public string PropertyName { get; set; }
    }

    /// <summary>
    /// Represents an abstraction for storing settings of the differences between objects of the same type.
    /// </summary>
    public class ObjectDiff
    {
        /// <summary>
        /// The type containing the difference of the properties.
        /// </summary>
        public Type ObjectType { get; set; }

        /// <summary>
        /// The id of the object containing the difference.
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Sets differencies of the specific properties between objects.
        /// </summary>
        public List<Difference> Differencies { get; set; }

        /// <summary>
        /// Gets differencies of the specific properties between objects (<see cref="Differencies"/>).
        /// </summary>
        public List<Difference> Differences => Differencies;

        /// <summary>
        /// Returns a new instance of the <see cref="ObjectDiff"/> class.
        /// </summary>
        public ObjectDiff()
        {
            Differencies = new List<Difference>();
        }

        /// <summary>
        /// Returns a new instance of the <see cref="ObjectDiff"/> class for the named object, changed
        /// under the property name (or change tag) given.
        /// </summary>
        public ObjectDiff(int id, string name, string propertyName)
            : this(id, (Type)null, propertyName)
        {
            Name = name;
        }

        /// <summary>
        /// Returns a difference of the named object, changed under the change tag given.
        /// </summary>
        public static ObjectDiff Create(int id, string name, string changeTag) => new ObjectDiff(id, name, changeTag);

        /// <summary>
        /// The name of the object containing the difference, where it was given.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Returns a new instance of the <see cref="ObjectDiff"/> class with specific setting values.
        /// </summary>
        /// <param name="id">The id of the object containing difference.</param>
        /// <param name="type">The type containing difference.</param>
        /// <param name="propertyName">The name of the property containing difference.</param>
        public ObjectDiff(int id, Type type, string propertyName)
        {
            ID = id;
            ObjectType = type;
            Differencies = new List<Difference>()
            {
                new Difference() { PropertyName = propertyName }
            };
        }
    }

    /// <summary>
    /// Represents a static tool for analyzing differences between object properties.
    /// </summary>
    public static class ObjectDiffTools
    {
        private static readonly IIdeaLogger Logger = IdeaLogger.Create(nameof(ObjectDiffTools));

        /// <summary>
        /// Gets newly created ObjectDiff which contains changed properties from oldValue and newValue object.
        /// </summary>
        /// <typeparam name="T">The type of the analyzed objects.</typeparam>
        /// <param name="oldValue">The old object used for comparison.</param>
        /// <param name="newValue">The new object used for comparison.</param>
        /// <returns>Returns an extent of properties differences between old and new state of the given object.</returns>
        public static ObjectDiff GetDifferences<T>(T oldValue, T newValue)
        {
            // Point support nodes go to their own overload, which skips their FE component items
            // property.
            GALVENO.StructModel.Structure.IPointSupportNode pointSupportNode = oldValue as GALVENO.StructModel.Structure.IPointSupportNode;
            if (pointSupportNode != null)
            {
                return GetDifferences(pointSupportNode, newValue as GALVENO.StructModel.Structure.IPointSupportNode);
            }

            ObjectDiff objectDiff = new ObjectDiff();
            // The type is taken from newValue, so a null newValue throws here, outside the try
            // block.
            objectDiff.ObjectType = newValue.GetType();
            ObjectDiff result = objectDiff;
            try
            {
                // Properties are read from oldValue's runtime type, so newValue must expose the
                // same properties, or the reflection call throws and is caught below.
                PropertyInfo[] properties = oldValue.GetType().GetProperties();
                foreach (PropertyInfo propertyInfo in properties)
                {
                    object value = propertyInfo.GetValue(oldValue);
                    object value2 = propertyInfo.GetValue(newValue);
                    // The ID is taken from the new object, and only when the property is an int,
                    // matched case-insensitively (for example "Id" or "id").
                    if (String.Compare(propertyInfo.Name, "ID", true) == 0)
                    {
                        if (propertyInfo.PropertyType.TypeHandle.Equals(typeof(int).TypeHandle))
                        {
                            int iD = (int)value2;
                            result.ID = iD;
                        }
                    }

                    // Reference types without an Equals override compare by reference, so every
                    // such property counts as changed unless both objects share the same instance.
                    // A property that goes from null to a value is recorded as well.
                    if (!object.Equals(value, value2))
                    {
                        List<Difference> differencies = result.Differencies;
                        Difference difference = new Difference();
                        difference.PropertyName = propertyInfo.Name;
                        differencies.Add(difference);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Error in getting differences.", ex);
            }

            return result;
        }

        /// <summary>
        /// Gets newly created ObjectDiff which contains changed properties from oldValue and newValue object.
        /// </summary>
        /// <param name="oldValue">The old object used for comparison.</param>
        /// <param name="newValue">The new object used for comparison.</param>
        /// <returns>Returns an extent of properties differences between old and new state of the given object.</returns>
        public static ObjectDiff GetDifferences(GALVENO.StructModel.Structure.IPointSupportNode oldValue, GALVENO.StructModel.Structure.IPointSupportNode newValue)
        {
            ObjectDiff objectDiff = new ObjectDiff();
            objectDiff.ObjectType = newValue.GetType();
            ObjectDiff result = objectDiff;
            try
            {
                PropertyInfo[] properties = oldValue.GetType().GetProperties();
                foreach (PropertyInfo propertyInfo in properties)
                {
                    // This property is skipped by name and never compared.
                    if (propertyInfo.Name == "IPointSupportNodeFEComponentItems")
                        continue;
                    object value = propertyInfo.GetValue(oldValue);
                    object value2 = propertyInfo.GetValue(newValue);
                    if (String.Compare(propertyInfo.Name, "ID", true) == 0)
                    {
                        if (propertyInfo.PropertyType.TypeHandle.Equals(typeof(int).TypeHandle))
                        {
                            int iD = (int)value2;
                            result.ID = iD;
                        }
                    }

                    if (!object.Equals(value, value2))
                    {
                        List<Difference> differencies = result.Differencies;
                        Difference difference = new Difference();
                        difference.PropertyName = propertyInfo.Name;
                        differencies.Add(difference);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Error in getting differences.", ex);
            }

            return result;
        }
    }
}
