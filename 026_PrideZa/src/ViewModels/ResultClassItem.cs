/*
 * Result class node of the load tree: the IResultClass constructor copies Id, Name, Description
 * and the critical effects flag from the model and keeps it in ResultClass, so later flag changes
 * are written back. IsEdited is set by every EvaluateCriticalEffects assignment and, after
 * CreateItems, by any change to Items.
 */
using GALVENO.StructModel.Loading;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace PrideZa.ViewModels;

public class ResultClassItem : LoadItemBase
{
    public ResultClassItem()
    {
        Items = new ObservableCollection<LoadItemBase>();
    }

    public ResultClassItem(IEnumerable<LoadItemBase> items)
    {
        CreateItems(items);
    }

    public ResultClassItem(IResultClass resultClass)
    {
        Id = resultClass.Id;
        Name = resultClass.Name;
        Description = resultClass.Description;
        // Writing the field, not the property, keeps construction from setting IsEdited or
        // touching the model.
        _evaluateCriticalEffects = resultClass.EvaluateCriticalEffects;
        ResultClass = resultClass;

        Items = new ObservableCollection<LoadItemBase>();
    }

    public int Id { get; set; }

    private bool _evaluateCriticalEffects;
    public bool EvaluateCriticalEffects
    {
        get => _evaluateCriticalEffects;
        set
        {
            // Marks IsEdited on every set, even when the value is unchanged.
            _evaluateCriticalEffects = value;
            IsEdited = true;

            if (ResultClass != null)
            {
                ResultClass.EvaluateCriticalEffects = value;
            }
        }
    }

    /// <summary>
    /// The name, the critical effects flag and the edit mark, under the names 026's result class
    /// page reads and writes them by.
    /// </summary>
    public string? ResultClassName { get => Name; set => Name = value; }

    public bool CriticalEffects { get => EvaluateCriticalEffects; set => EvaluateCriticalEffects = value; }

    public bool IsModified { get => IsEdited; set => IsEdited = value; }

    public ObservableCollection<LoadItemBase> Items { get; set; }

    public IResultClass? ResultClass { get; }

    public void CreateItems(IEnumerable<LoadItemBase> items)
    {
        Items = new ObservableCollection<LoadItemBase>(items);

        // Only collections made here are watched; replacing Items through its setter or through
        // the other constructors leaves later changes unmarked.
        Items.CollectionChanged += (_, __) => IsEdited = true;
    }
}
