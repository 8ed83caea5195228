/*
 * Three HTML protocol chapters that build the creep, shrinkage and detailed shrinkage tables once
 * their DataContext is set. Each constructor subscribes to DataContextChanged, whose handler runs
 * SetItemsSource. That method reads the DataContext as a result sequence and merges the EC2
 * results dictionary into the chapter's Resources. It then asks a presenter for a table and adds
 * it under a localized title. IsEmpty starts false and becomes true when the sequence is missing
 * or empty or the presenter returns no table. Callers should therefore read IsEmpty only after the
 * DataContext has been assigned.
 */
using System.Windows;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using System.Linq;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.EC2 {
  public class ChapterCreepEC2: HtmlProtocolChapter
  {
    #region Variables

    /// <summary>
    /// Passed to AddTable to choose whether explanations are written with the table.
    /// </summary>
    bool addExplanations;
    /// <summary>
    /// Nothing ever sets this back to false, so once a DataContext yields no table the chapter
    /// stays empty.
    /// </summary>
    bool isEmpty;

    #endregion Variables
    
    public ChapterCreepEC2(bool addExplanations)  {      
      this.DataContextChanged += OnDataContextChanged;
      isEmpty = false;
      this.addExplanations = addExplanations;
    }

    public bool IsEmpty
    {
      get { return isEmpty; }
    }

    /// <summary>
    /// The handler is static, so the chapter comes from sender.
    /// </summary>
    private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e) {
      (sender as ChapterCreepEC2).SetItemsSource();
    }

    private void SetItemsSource() {
      // A DataContext that is not a sequence of IResCreep gives null here and the chapter is
      // marked empty.
      var resnonLinear = DataContext as System.Collections.Generic.IEnumerable<IResCreep>;
      if (resnonLinear == null) {
        isEmpty = true;
        return;
      }

      // Distinct uses the items' default equality and is lazy, so Count, ElementAt and the
      // presenter each enumerate it again.
      var filter = resnonLinear.Distinct();


      if (filter.Count() == 0)
      {
        isEmpty = true;
        return;
      }

      // The presenters below receive this chapter's Resources, so the dictionary is merged before
      // they are created.
      Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new System.Uri(@"pack://application:,,,/GALVENO.ConcServicePresentation;component/Presenters/ResultsPresentationsEC2/DictionaryConcreteResultsEC2.xaml", System.UriKind.Absolute) });
      SimpleTable table;

      // The first distinct item's Automatic flag decides the table for the whole sequence. If the
      // first item is automatic, every item goes to the automatic presenter.
      if (filter.ElementAt(0).Automatic)
      {
        table = new ConcServicePresentation.Presenters.EC2.HtmlCreepTableEC2Automatic(filter, Resources).Table();

        if (table != null)
        {
          AddTable(table, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.TableCreepCoefficient, false, addExplanations);
        }
        else
        {
          isEmpty = true;
        }
      }
      else if (!(DataContext is System.Collections.Generic.IEnumerable<ResCreepStage>))
      {
        table = new ConcServicePresentation.Presenters.EC2.HtmlCreepTableEC2User(filter, Resources).Table();

        if (table != null)
        {
          AddTable(table, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.TableCreepCoefficient, false, addExplanations);
        }
        else
        {
          isEmpty = true;
        }
      }
      else
      {
        table = new ConcServicePresentation.Presenters.EC2.HtmlCreepTableEC2StageUser(filter, Resources).Table();

        if (table != null)
        {
          AddTable(table, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.TableCreepCoefficient, false, addExplanations);
        }
        else
        {
          isEmpty = true;
        }
      }


    }
  }

  public class ChapterShrinkageEC2 : HtmlProtocolChapter
  {
    #region Variables

    bool addExplanations;
    bool isEmpty;

    #endregion Variables

    public ChapterShrinkageEC2(bool addExplanations) {
      this.DataContextChanged += OnDataContextChanged;
      isEmpty = false;
      this.addExplanations = addExplanations;
    }

    public bool IsEmpty
    {
      get { return isEmpty; }
    }

    private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e) {
      (sender as ChapterShrinkageEC2).SetItemsSource();
    }

    private void SetItemsSource() {
      // A DataContext that is not a sequence of IResShrinkage leaves the chapter empty.
      var filter = DataContext as System.Collections.Generic.IEnumerable<IResShrinkage>;
      if (filter == null) {
        isEmpty = true;
        return;
      }

      // Emptiness is tested on the raw sequence, and the Automatic flag below is also read from
      // the raw sequence's first item.
      if (filter.Count() == 0)
      {
        isEmpty = true;
        return;
      }

      Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new System.Uri(@"pack://application:,,,/GALVENO.ConcServicePresentation;component/Presenters/ResultsPresentationsEC2/DictionaryConcreteResultsEC2.xaml", System.UriKind.Absolute) });

      // Both the automatic table and the user table below receive the distinct items.
      var filterDistinct = filter.Distinct();

      SimpleTable table;

      if (filter.ElementAt(0).Automatic)
      {
        table = new ConcServicePresentation.Presenters.EC2.HtmlShrinkageTableEC2Automatic(filterDistinct, Resources).Table();

        if (table != null)
        {
          AddTable(table, Properties.Resources.TableShrinkageCoefficient, false, addExplanations);
          // Returning here keeps the user table from also being built for automatic input.
          return;
        }

        isEmpty = true;
        return;
      }

      // Non-automatic input always uses the user table; shrinkage has no stage variant here.
      table = new ConcServicePresentation.Presenters.EC2.HtmlShrinkageTableEC2User(filterDistinct, Resources).Table();
      if (table != null)
      {
        AddTable(table, Properties.Resources.TableShrinkageCoefficient, false, addExplanations);
        return;
      }

      isEmpty = true;
    }
  }

  public class ChapterShrinkageEC2Detailed : HtmlProtocolChapter
  {
    #region Variables

    bool addExplanations;
    bool isEmpty;

    #endregion Variables
    
    public ChapterShrinkageEC2Detailed(bool addExplanations) {
      DataContextChanged += OnDataContextChanged;
      isEmpty = false;
      this.addExplanations = addExplanations;
    }

    public bool IsEmpty
    {
      get { return isEmpty; }
    }

    private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e) {
      ((ChapterShrinkageEC2Detailed)sender).SetItemsSource();
    }

    private void SetItemsSource() {
      // Same input rule as the shrinkage chapter: a null or non-IResShrinkage DataContext marks
      // the chapter empty.
      var filter = DataContext as System.Collections.Generic.IEnumerable<IResShrinkage>;
      if (filter == null) {
        isEmpty = true;
        return;
      }

      if (filter.Count() == 0)
      {
        isEmpty = true;
        return;
      }

      Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new System.Uri(@"pack://application:,,,/GALVENO.ConcServicePresentation;component/Presenters/ResultsPresentationsEC2/DictionaryConcreteResultsEC2.xaml", System.UriKind.Absolute) });

      // This presenter gets the raw sequence, so duplicate items are not removed as they are in
      // the other two chapters.
      var table = new ConcServicePresentation.Presenters.EC2.HtmlShrinkageTableEC2Detailed(filter, Resources).Table();

      // A null table sets isEmpty, as in the other two chapters.
      if (table != null)
      {
        // The table is added with a null title.
        AddTable(table, null, false, addExplanations);
      }
      else
      {
        isEmpty = true;
      }
    }
  }
}
