/*
 * Applies one edited tree item to a settings object through reflection, with one overload per
 * settings state. Each overload takes the property named by the item's PropertyInfo and does
 * nothing when it is null. It then turns the item's Content into the property's type and sets it
 * on the state's settings object, and the cost overload also adds, updates and removes entries in
 * cost-item and cost-set lists. Numbers are parsed by ConvertToDouble, which accepts a comma or a
 * dot as decimal mark and scales by the item's conversion factor. The file also holds the solver
 * settings reducer, which calls the solver overload.
 */
using CI.ApplicationSettings;
using CI.ApplicationSettings.Cost;
using CI.ApplicationSettings.PreDesign;
using CI.ApplicationSettings.Solver;
using CI.Common;
using CI.Common.Store.Actions;
using CI.ProjectData;
using PrideZa.SettingsStore.Actions;
using PrideZa.SettingsStore.BasicTypes;
using PrideZa.SettingsStore.States;
using Redux;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CI.Common.UnitConverters;
using PrideZa.SettingsStore.Properties;
using PrideZa.SettingsStore.Services;

namespace PrideZa.SettingsStore.Reducers
{
    public static class ReducerHelper
    {
        /// <summary>
        /// The entry is picked by name. When no entry has that name, a new one is added whatever
        /// the action type, and Add on an existing entry changes nothing.
        /// </summary>
        public static void UpdateSettings(CostSettingsState costSettingsState, IHierarchicalItem item, ActionType actionType)
        {
            //based on item with propertyInfo
            //Sets property in Settings object (ie. costSettings.something = 5)
            //Adds or removes objects from list in Settings (ie. costSettings.CostItems.Add/Remove(something)).

            var propInfo = item.PropertyInfo;
            string propName = string.IsNullOrEmpty(item.SuperTitle) ? item.Title : item.SuperTitle;

            var value = item.Content;
            var unitConvFactor = item.TitleConversionFactor;
            // This is read before the PropertyInfo check, so the item must have a parent even when
            // it is then skipped.
            var parentTitle = item.Parent.Title;

            if (propInfo == null) //item doesn't have proper propertyInfo
                return;
            // The list returned by the property is edited in place, so the settings object sees
            // the change without a SetValue call.
            if (propInfo.PropertyType == typeof(List<CostItem>))
            {
                var costItems = propInfo.GetValue(costSettingsState.CostSettings) as IList<CostItem>;
                var itemToUpdate = costItems.ToList().Find(c => c.Title == propName);

                if (itemToUpdate == null) //add, else update
                    costItems.Add(new CostItem()
                    {
                        Title = propName,
                        Value = ConvertToDouble(value, unitConvFactor)
                    });
                else
                {
                    switch (actionType)
                    {
                        case ActionType.Add:
                            break;
                        case ActionType.Update:
                            itemToUpdate.Value = ConvertToDouble(value, unitConvFactor);
                            break;
                        case ActionType.Remove:
                            costItems.Remove(itemToUpdate);
                            break;
                    }
                }
            }
            else if (propInfo.PropertyType == typeof(List<CostSet>))
            {
                var costSets = propInfo.GetValue(costSettingsState.CostSettings) as IList<CostSet>;
                // Under a bolt grade, the item toggles a cost set: an existing set headed by the
                // item's title is removed, and otherwise an empty one is added. The action type is
                // not read here.
                if (item.ParentTitleEqualsTo(Resource.BoltGrade))
                {
                    var costSetToUpdate = costSets.ToList().Find(c => c.HeaderItem == item.Title);
                    if (costSetToUpdate != null)
                        costSets.Remove(costSetToUpdate);
                    else
                        costSets.Add(new CostSet()
                        {
                            HeaderItem = item.Title,
                            CostItems = new List<CostItem>()
                        });
                }
                // Under a bolt diameter, the grandparent's title names the cost set and the item
                // edits one cost item in it, keeping the item's MetaData on add. Nothing happens
                // when no set has that name.
                if (item.ParentTitleEqualsTo(Resource.BoltDiameter))
                {
                    //parent is a bolt diameter - we need to update cost item in it's parent costSet,
                    string grandParentName = item.Parent.Parent.Title;
                    var costSetToUpdate = costSets.ToList().Find(c => c.HeaderItem == grandParentName);
                    if (costSetToUpdate != null)
                    {
                        var costItemToUpdate = costSetToUpdate?.CostItems.ToList().Find(c => c.Title == propName);

                        if (costItemToUpdate == null) //Add
                            costSetToUpdate.CostItems.Add(new CostItem()
                            {
                                Title = propName,
                                Value = ConvertToDouble(value, unitConvFactor),
                                MetaData = item.MetaData
                            });
                        else
                        {
                            switch (actionType)
                            {
                                case ActionType.Add:
                                    break;
                                case ActionType.Update:
                                    costItemToUpdate.Value = ConvertToDouble(value, unitConvFactor);
                                    break;
                                case ActionType.Remove:
                                    costSetToUpdate.CostItems.Remove(costItemToUpdate);
                                    break;
                            }
                        }
                    }
                }
            }
            else //update value of a primitive type
            {
                // The comma is turned into a dot, so "2,5" converts as 2.5 under the invariant
                // culture.
                var changedValue = Convert.ChangeType(value.ToString().Replace(',', '.'), Type.GetTypeCode(propInfo.PropertyType), CultureInfo.InvariantCulture);
                // A non-zero number wins, e.g. "12,5" with factor 1 is stored as the double 12.5.
                var convertedValue = ConvertToDouble(value, unitConvFactor);
                // Zero and non-numeric content are stored as converted to the property's type
                // (the currency's text as typed).
                if (convertedValue != 0)
                    propInfo.SetValue(costSettingsState.CostSettings, convertedValue);
                else
                    propInfo.SetValue(costSettingsState.CostSettings, propInfo.PropertyType == typeof(string) ? value : changedValue);

            }

        }

        /// <summary>
        /// Guids are set as given, enums by name, doubles scaled by the title factor, and other
        /// types converted from text. Int content is set unchanged, and a non-zero parsed number
        /// finally replaces the converted value.
        /// </summary>
        public static void UpdateSettings(PDSettingsState pDSettingsState, IHierarchicalItem item)
        {
            var propInfo = item.PropertyInfo;

            var value = item.Content;
            double convertedValue;
            if (propInfo == null) //item doesn't have proper propertyInfo
                return;
            if (propInfo.PropertyType == typeof(Guid))
            {
                propInfo.SetValue(pDSettingsState.PDSettings, value);
                return;
            }
            object changedValue = value;
            // An enum name becomes its position in Enum.GetNames, converted to the enum's
            // underlying type code. Content that matches no name stays as given.
            if (propInfo.PropertyType.IsEnum)
            {
                var names = Enum.GetNames(propInfo.PropertyType);
                for (int i = 0; i < names.Length; i++)
                {
                    var name = names[i];
                    if (value.ToString() == name)
                    {
                        changedValue = Convert.ChangeType(i, Type.GetTypeCode(propInfo.PropertyType), CultureInfo.InvariantCulture);
                        break;
                    }
                }
            }
            else if (propInfo.PropertyType == typeof(double))
            {
                changedValue = ConvertToDouble(value, item.TitleConversionFactor);
            }
            else
            {
                changedValue = Convert.ChangeType(value.ToString().Replace(',', '.'), Type.GetTypeCode(propInfo.PropertyType), CultureInfo.InvariantCulture);
            }
            // KeyValuePair content matches no enum name, because its text has the form "[key,
            // value]". It therefore reaches here unchanged, and its Key is stored.
            if (propInfo.PropertyType == typeof(ManufacturingPreference) && changedValue is KeyValuePair<ManufacturingPreference, string> kvpMP)
            {
                changedValue = kvpMP.Key;
            }
            if (propInfo.PropertyType == typeof(PreferredRounding) && changedValue is KeyValuePair<PreferredRounding, string> kvpPR)
            {
                changedValue = kvpPR.Key;
            }
            // The test is on the content, not on changedValue, so an enum position found above
            // goes on to the final test. There the name text does not parse, giving 0, and
            // changedValue is set.
            if (value is int)
            {
                propInfo.SetValue(pDSettingsState.PDSettings, value);
                return;
            }

            // The typed number is scaled back by the factor its title gives, as the page shows it
            // (a percentage by 0.01, a thickness from mm to m). A non-zero result replaces changedValue.
            convertedValue = ConvertToDouble(value, item.TitleConversionFactor);

            if (convertedValue != 0)
                propInfo.SetValue(pDSettingsState.PDSettings, convertedValue);
            else
                propInfo.SetValue(pDSettingsState.PDSettings, changedValue);
        }

        /// <summary>
        /// Follows the same steps as the pre-design overload without the double and KeyValuePair
        /// cases. Here an int conversion result, such as an enum position, is set at once.
        /// </summary>
        public static void UpdateSettings(SolverSettingsState solverSettings, IHierarchicalItem item)
        {
            var propInfo = item.PropertyInfo;

            var value = item.Content;
            if (propInfo == null) //Item doesnt have proper propertyInfo
                return;
            if (propInfo.PropertyType == typeof(Guid))
            {
                propInfo.SetValue(solverSettings.SolverSettings, value);
                return;
            }

            object changedValue = value;

            if (propInfo.PropertyType.IsEnum)    // Convert enum values
            {
                var names = Enum.GetNames(propInfo.PropertyType);
                for (int i = 0; i < names.Length; i++)
                {
                    var name = names[i];
                    if (value.ToString() == name)
                    {
                        changedValue = Convert.ChangeType(i, Type.GetTypeCode(propInfo.PropertyType), CultureInfo.InvariantCulture);
                        break;
                    }
                }
            }
            else
            {
                // For a double property, "0,25" becomes 0.25 here. The later parse multiplies it
                // by the title factor, e.g. 0.25 × 100 = 25, and that result replaces it when
                // non-zero.
                changedValue = Convert.ChangeType(value.ToString().Replace(',', '.'), Type.GetTypeCode(propInfo.PropertyType), CultureInfo.InvariantCulture);
            }

            if (changedValue is int)
            {
                propInfo.SetValue(solverSettings.SolverSettings, changedValue);
                return;
            }
            var convertedValue = ConvertToDouble(value, item.TitleConversionFactor);

            // Zero cannot be told apart from text that does not parse, so a typed 0 is stored as
            // the converted value instead.
            if (convertedValue != 0)
                propInfo.SetValue(solverSettings.SolverSettings, convertedValue);
            else
                propInfo.SetValue(solverSettings.SolverSettings, changedValue);
        }

        /// <summary>
        /// Follows the same steps as the solver overload, on the state's concrete settings.
        /// </summary>
        public static void UpdateSettings(ConcreteSettingsState state, IHierarchicalItem item)
        {
            var propInfo = item.PropertyInfo;

            var value = item.Content;
            if (propInfo == null) //Item doesnt have proper propertyInfo
                return;
            if (propInfo.PropertyType == typeof(Guid))
            {
                propInfo.SetValue(state.ConcreteSettings, value);
                return;
            }

            object changedValue = value;

            if (propInfo.PropertyType.IsEnum)    // Convert enum values
            {
                string[] names = Enum.GetNames(propInfo.PropertyType);
                for (int i = 0; i < names.Length; i++)
                {
                    string name = names[i];
                    if (value.ToString() == name)
                    {
                        changedValue = Convert.ChangeType(i, Type.GetTypeCode(propInfo.PropertyType), CultureInfo.InvariantCulture);
                        break;
                    }
                }
            }
            else
            {
                changedValue = Convert.ChangeType(value.ToString().Replace(',', '.'), Type.GetTypeCode(propInfo.PropertyType), CultureInfo.InvariantCulture);
            }

            if (changedValue is int)
            {
                propInfo.SetValue(state.ConcreteSettings, changedValue);
                return;
            }

            var convertedValue = ConvertToDouble(value, item.TitleConversionFactor);

            if (convertedValue != 0)
                propInfo.SetValue(state.ConcreteSettings, convertedValue);
            else
                propInfo.SetValue(state.ConcreteSettings, changedValue);
        }


        /// <summary>
        /// Returns the parsed number times the factor, or 0 when the text does not parse, e.g.
        /// "1,5" with factor 0.001 gives 0.0015. Callers treat 0 as "no number".
        /// </summary>
        private static double ConvertToDouble(object obj, double conversionFactor)
        {
            if (double.TryParse(obj.ToString().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out double conv))
                return conv * conversionFactor;
            return 0;
        }
    }

    /// <summary>
    /// Reducer for the solver store. Unlike the other reducers shown, it returns the given state,
    /// not the new one, for an action it does not handle.
    /// </summary>
    public class SolverSettingsReducer : IAction
    {
        private readonly IAppSettings appSettingsService;

        public SolverSettingsReducer(IAppSettings appSettingsService)
        {
            this.appSettingsService = appSettingsService;
        }

        public SolverSettingsState Invoke(SolverSettingsState state, IAction action)
        {
            var newState = new SolverSettingsState(state);

            switch (action)
            {
                case SaveSettingsAction saveSettingsAction:
                    appSettingsService.SetSettings(newState.SolverSettings);
                    break;
                case UpdateSettingsAction updateSettingsAction:
                    ReducerHelper.UpdateSettings(newState, updateSettingsAction.Item);
                    break;
                case LoadSettingsAction loadSettingsAction:
                    // This is an explicit cast, so settings of another kind throw here instead of
                    // leaving null.
                    newState.SolverSettings = (ISolverSettings)loadSettingsAction.Settings;
                    break;
                case ActionSequence actionSequence:
                    // Each sub-action is applied to the result of the previous one, in order.
                    foreach (var subAction in (List<IAction>)actionSequence)
                        newState = Invoke(newState, subAction);
                    break;
                default:
                    return state;
            }
            return newState;
        }

    }
}
