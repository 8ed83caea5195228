/*
 * Compares two objects property by property through reflection and reports which public properties
 * differ. The report is an ObjectDiff that carries the object's type, its integer ID if it has
 * one, and one Difference per changed property name.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace PrideZa.Tools
{
    public class Difference
    {
        public string PropertyName { get; set; }
    }

    public class ObjectDiff
    {
        public ObjectDiff()
        {
            Differencies = new List<Difference>();
        }

        /// <summary>
        /// Builds a report that already names a single changed property, without comparing any
        /// values.
        /// </summary>
        public ObjectDiff(int id, Type type, string propertyName)
        {
            ID = id;
            ObjectType = type;
            Differencies = new List<Difference>() { new Difference() { PropertyName = propertyName } };
        }

        public Type ObjectType { get; set; }

        public int ID { get; set; }

        public List<Difference> Differencies { get; set; }
    }

    public static class ObjectDiffTools
    {
        /// <summary>
        /// Properties come from the runtime type of oldValue and are read from both objects with
        /// the same PropertyInfo. If reading either value throws, for example because newValue has
        /// a different type, that property is skipped by the empty catch.
        /// </summary>
        public static ObjectDiff GetDifferences<T>(T oldValue, T newValue)
        {
            ObjectDiff difference = new ObjectDiff() { ObjectType = newValue.GetType() };
            foreach (var property in oldValue.GetType().GetProperties())
            {
                try
                {
                    object oldProp = property.GetValue(oldValue);
                    object newProp = property.GetValue(newValue);
                    // Matches "ID", "Id" or "id", but only when the property is an int; the ID is
                    // taken from newValue.
                    if (string.Compare(property.Name, "ID", true) == 0 && property.PropertyType == typeof(int))
                    {
                        difference.ID = (int)newProp;
                    }

                    // A property that goes from null to a value, or from a value to null, is
                    // recorded as well.
                    if (!object.Equals(oldProp, newProp))
                    {
                        difference.Differencies.Add(new Difference() { PropertyName = property.Name });
                    }
                }
                catch { }
            }

            return difference;
        }
    }
}
