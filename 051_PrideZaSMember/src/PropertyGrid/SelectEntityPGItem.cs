/*
 * Provides a property-grid item that fills a value property on its parent object either from an
 * editor list or by picking a plate in the model. CreateEditor subscribes to CommandActionEvent,
 * creates the Select command and binds the editor control to three properties of the parent named
 * in the constructor: the record collection (one-way) and the filter and value properties
 * (two-way). OnSelect runs a single pick limited to IPlate, matches the picked entity's
 * description against the records and writes any match to the value property through reflection.
 * OnCommandAction tracks the latest command status so that CanSelect can enable or disable Select,
 * and OnDispose removes the subscription. Select stays null until CreateEditor has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using CI.DataModel;
using GALVENO.ServicePresentationManager.Selection;
using GALVENO.UI.Common.Commands;
using GALVENO.UI.Common.Commands.Selection;
using GALVENO.UI.Common.Selection;
using ConModeler;
using ConModeler.ConnectionPlugIn;
using SyneLin.Controls.PropertyGrid;
using SyneLin.Controls.PropertyGrid.Editors;
using PrideZa.EyeshotTools.Services;
using PrideZa.SMember.Services;
using Prism.Commands;
using Prism.Events;
using Unity;
using EntityType = ConModeler.ConnectionPlugIn.DataContract.EntityType;

namespace PrideZa.SMember.PropertyGrid
{
  internal class SelectEntityPGItem : PGItem, IPropertyGridEditorService
  {
    /// <summary>
    /// The required part types.
    /// </summary>
    private RequiredPartTypeDescritionArray myPartTypeLst;

    /// <summary>
    /// The value property name.
    /// Property of myParent
    /// </summary>
    private readonly string myValuePropertyName;

    /// <summary>
    /// The collection property name.
    /// Property of myParent
    /// </summary>
    private readonly string myCollectionPropName;

    /// <summary>
    /// The filter property name.
    /// Property of myParent
    /// </summary>
    private readonly string myFilterPropertyName;

    private IEventAggregator evAggregator;
    private IUnityContainer myContainer;

    /// <summary>
    /// Starts as Inactive, so Select is enabled before any command event arrives, provided the
    /// collection already holds records.
    /// </summary>
    CommandStatus lastCommandStatus = CommandStatus.Inactive;

    public SelectEntityPGItem(string propertyName, object parent, string collectionPropName, string filterPropertyName, RequiredPartTypeDescritionArray filter, IUnityContainer container)
      : base(propertyName, parent)
    {
      myPartTypeLst = filter;
      myValuePropertyName = propertyName;
      myCollectionPropName = collectionPropName;
      myFilterPropertyName = filterPropertyName;
      evAggregator = container.Resolve<IEventAggregator>();
      myContainer = container;
    }

    public RequiredPartTypeDescrition[] PartTypeLst
    {
      get
      {
        return myPartTypeLst.Directory.Values.ToArray();
      }
    }

    /// <summary>
    /// Gets the select command.
    /// </summary>
    public ICommand Select { get; private set; }

    /// <summary>
    /// Gets the value indicating whether this instance is header.
    /// </summary>
    public bool IsHeader { get; set; }

    /// <summary>
    /// Receives every CommandActionEvent published through the aggregator, not only those raised by
    /// this item's own selection command. It stores the status and makes WPF query CanSelect again.
    /// </summary>
    private void OnCommandAction(CommandActionEventArg obj)
    {
      lastCommandStatus = obj.CommandStatus;
      (Select as DelegateCommand<object>)?.RaiseCanExecuteChanged();
    }

    private bool CanSelect(object arg)
    {
      // Select is enabled only when the last reported status is Inactive or Active and the
      // parent's record collection has at least one entry.
      if (((lastCommandStatus == CommandStatus.Inactive) || (lastCommandStatus == CommandStatus.Active)) &&
               ArrayItems.Any())
      {
        return true;
      }
      return false;
    }

    ///// <summary>
    ///// The on select method.
    ///// </summary>
    ///// <param name="obj">
    ///// The m object.
    ///// </param>
    private void OnSelect(object obj)
    {
      var selectionController = myContainer.Resolve<ISelectionController>();
      var selector = new BasicSelector(new List<Type>() { typeof(SyneLin.Connections.Model.IPlate) }, null);
      var selectionCommandContext = new SelectionCommandContext() { SelectionController = selectionController, Selector = selector };
      var selectionCommand = new SingleSelectionCommand(evAggregator, selectionCommandContext, Application.Current.MainWindow);
      // The handler runs on every status change of the command, but it acts only when the status
      // becomes Active, which is when a pick has been made.
      selectionCommand.CommandAction += (s, arg) =>
      {
        if (arg.CommandStatus == CommandStatus.Active)
        {
          // The command is stopped before the result is handled, so one pick ends the command.
          selectionCommand.Stop();
          if (selector.SelectedItems.Count > 0)
          {
            // Only the first picked item is used, even if the selector holds more than one.
            IModelItem modelItem = selector.SelectedItems.First();
            var entityInfoService = myContainer.Resolve<IEntityInfoService>();
            var entityInfo = entityInfoService.GetInfo(modelItem);
            // If the entity has no info or its description is not a MemberEntityDescription, this
            // is null and the value property keeps its current value.
            var description = entityInfo?.Description as MemberEntityDescription;

            if (description != null)
            {
              if (this.ArrayItems.Count > 0)
              {
                // The first pass needs an exact match on all four fields: entity type, material,
                // cross-section shape and cross-section subpart.
                var item = this.ArrayItems.FirstOrDefault(rec =>
                {
                  if (rec.RequiredTypes == (EntityType)description.ObjectType)
                  {
                    if (rec.RequiredMaterialType == description.MaterialType)
                    {
                      if (rec.CrossSectionShape == description.CrossSectionShape)
                      {
                        return (rec.CrossSectionSubPart == description.CrossSectionSubPart);
                      }
                    }
                  }

                  return false;
                });

                // If no exact match is found, the fallback rule depends on the entity type of the
                // first record in the collection.
                if (item == null)
                {
                  var sele = this.ArrayItems.First();
                  if (sele.RequiredTypes == EntityType.SMEMBER)
                  {
                    // The SMEMBER fallback ignores shape and subpart. The record's material must
                    // equal both the picked material and the parent's cross-section material, and
                    // the parent must be a BOLT. For example, a plate picked under a bolt, with
                    // the same material on both, matches the first SMEMBER record of that
                    // material.
                    item = this.ArrayItems.FirstOrDefault(rec =>
                    {
                      if (rec.RequiredTypes == EntityType.SMEMBER)
                      {
                        if (rec.RequiredMaterialType == description.MaterialType)
                        {
                          if (rec.RequiredMaterialType == entityInfo.ParentDescription.CrossSectionMaterial)
                          {
                            return ((EntityType)entityInfo.ParentDescription.ObjectType == EntityType.BOLT);
                          }
                        }
                      }

                      return false;
                    });
                  }
                  else if (sele.RequiredTypes == EntityType.BOLT)
                  {
                    // The BOLT fallback matches on type, material and shape only, so a record with
                    // a different subpart can still be chosen.
                    item = this.ArrayItems.FirstOrDefault(rec =>
                    {
                      if (rec.RequiredTypes == EntityType.BOLT)
                      {
                        if (rec.RequiredMaterialType == description.MaterialType)
                        {
                          return rec.CrossSectionShape == description.CrossSectionShape;
                        }
                      }

                      return false;
                    });
                  }
                }

                // When neither pass finds a record, nothing is written.
                if (item != null)
                {
                  this.SelectedItem = item;
                }
              }
            }
          }

          // clear current selection
          selector.Clear();
        }
      };
      selectionCommand.Start(obj);
    }

    ///// <summary>
    ///// Gets the array items.
    ///// </summary>
    private ICollection<FilterSelectOpCmdProp.Rec> ArrayItems
    {
      get
      {
        // The property is looked up by name on each access. The result is null if the parent has
        // no such property or its value is not an ICollection of Rec.
        PropertyInfo p = myParent.GetType().GetProperty(myCollectionPropName);
        if (p != null)
        {
          return p.GetValue(myParent) as ICollection<FilterSelectOpCmdProp.Rec>;
        }

        return null;
      }
    }

    /// <summary>
    /// Set object Id from selected item.
    /// </summary>
    private FilterSelectOpCmdProp.Rec SelectedItem
    {
      set
      {
        // The write goes through the parent's own setter, so any logic in that setter runs. If the
        // property does not exist, nothing happens.
        PropertyInfo p = myParent.GetType().GetProperty(myValuePropertyName);
        if (p != null)
        {
          p.SetValue(myParent, value);
        }
      }
    }

    public ValueEditorBase CreateEditor(IPropertyGridItem pgItem, PropertyGridLabel label)
    {
      // A new subscription is added on every CreateEditor call, and OnDispose removes it.
      evAggregator.GetEvent<CommandActionEvent>().Subscribe(this.OnCommandAction);

      // The command is replaced on each call, so it must be created before the editor is bound to
      // the item.
      this.Select = new DelegateCommand<object>(OnSelect, CanSelect);

      var se = new Views.PropertyGrid.SelectEntityPGItemEditor() { DataContext = pgItem };

      // BindingOperations.SetBinding は、Bindexpression を返す・・・プロパティにバインド
      // PG上とUserコントロールを紐づける
      // PG上の myCollectionPropName と se の ItemsSourceProperty をバインド
      var itemsSourceBind = new Binding(myCollectionPropName) { Source = myParent, Mode = BindingMode.OneWay };

      // set ItemsSource bind with custom UserControl.ItemsSource property
      // USerに　collectionをバインド　Member　Boltみたいな
      var res = BindingOperations.SetBinding(se, Views.PropertyGrid.SelectEntityPGItemEditor.ItemsSourceProperty, itemsSourceBind);
      // The filter binding is two-way, so a filter chosen in the editor is written back to the
      // parent.
      var selectedItemnBind = new Binding(myFilterPropertyName) { Source = myParent, Mode = BindingMode.TwoWay };
      var res1 = BindingOperations.SetBinding(se, Views.PropertyGrid.SelectEntityPGItemEditor.SelectedFilterProperty, selectedItemnBind);
      // The value binding is two-way, so a record set by OnSelect through reflection reaches the
      // editor, and a choice made in the editor reaches the parent.
      var selectedItemBinding = new Binding(myValuePropertyName) { Source = myParent, Mode = BindingMode.TwoWay };
      var res2 = BindingOperations.SetBinding(se, Views.PropertyGrid.SelectEntityPGItemEditor.SelectedItemProperty, selectedItemBinding);

      return new DefaultEditor(label, pgItem, se, double.NaN, 100d);
    }

    protected override void OnDispose()
    {
      evAggregator.GetEvent<CommandActionEvent>().Unsubscribe(this.OnCommandAction);
      // After disposal the aggregator reference is cleared, so CreateEditor must not be called on
      // a disposed item.
      evAggregator = null;
    }
  }
}
