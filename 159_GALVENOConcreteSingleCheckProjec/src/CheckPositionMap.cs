/*
 * Maps each model item to its positions and each position to a list of check sections, stored as
 * nested lists of key/value pairs rather than dictionaries. Add creates the item and position
 * entries on first use, the Remove overloads delete at the item, position or section level, and
 * the getters read the map. Item and position keys are found by reference comparison, because ==
 * is applied to interface and object types, and the first matching entry wins.
 */
namespace GALVENO.Concrete.SingleCheckProject.Builder
{
  using CI.DataModel;
  using GALVENO.Services.Concrete.ServicePoint;
  using System.Collections.Generic;
  using System.Linq;

  public class CheckPositionMap
  {
    /// <summary>
    /// Outer list of item entries; each entry holds its position entries, and each position entry
    /// holds its sections.
    /// </summary>
    private IList<KeyValuePair<IModelItem, IList<KeyValuePair<object, IList<SingleCheckSectionPosition>>>>> items;

    public CheckPositionMap()
    {
      this.items = new List<KeyValuePair<IModelItem, IList<KeyValuePair<object, IList<SingleCheckSectionPosition>>>>>();
    }

    public void Add(IModelItem item, object pos, SingleCheckSectionPosition sect)
    {
      // Finds the item entry, creating an empty one if none exists, so the position lookup below
      // always has a list to search.
      var item_pos_sect = this.items.Where(x => x.Key == item).ToList();
      IList<KeyValuePair<object, IList<SingleCheckSectionPosition>>> pos_dict = null;
      if (item_pos_sect == null || item_pos_sect.Count() < 1)
      {
        pos_dict = new List<KeyValuePair<object, IList<SingleCheckSectionPosition>>>();
        this.items.Add(new KeyValuePair<IModelItem, IList<KeyValuePair<object, IList<SingleCheckSectionPosition>>>>(item, pos_dict));
      }
      else
      {
        var x = item_pos_sect[0];
        pos_dict = x.Value;
      }

      var pos_sect = pos_dict.Where(y => y.Key == pos).ToList();
      IList<SingleCheckSectionPosition> sections = null;
      if (pos_sect == null || pos_sect.Count() < 1)
      {
        sections = new List<SingleCheckSectionPosition>();
        pos_dict.Add(new KeyValuePair<object, IList<SingleCheckSectionPosition>>(pos, sections));
      }
      else
      {
        var y = pos_sect[0];
        sections = y.Value;
      }

      // A section already under this item and position is not added twice; Contains compares with
      // Equals.
      if (!sections.Contains(sect))
      {
        sections.Add(sect);
      }
    }

    public void Remove(IModelItem item)
    {
      var item_pos_sect = this.items.Where(x => x.Key == item).ToList();

      if (item_pos_sect != null)
      {
        if (item_pos_sect.Count() > 0)
        {
          // Drops the item's whole entry, including every position and section under it.
          this.items.Remove(item_pos_sect[0]);
        }
      }
    }

    public void Remove(IModelItem item, object pos)
    {
      var item_pos_sect = this.items.Where(x => x.Key == item).ToList();

      if (item_pos_sect != null)
      {
        if (item_pos_sect.Count() > 0)
        {
          var pos_sect = item_pos_sect[0];
          var pos_dict = pos_sect.Value.Where(x => x.Key == pos).ToList();

          if (pos_dict != null && pos_dict.Count() > 0)
          {
            pos_sect = item_pos_sect[0];
            // Only this position entry goes; the item entry stays even if it no longer has any
            // positions.
            pos_sect.Value.Remove(pos_dict[0]);
          }
        }
      }
    }

    public void Remove(IModelItem item, object pos, SingleCheckSectionPosition section)
    {
      var item_pos_sect = this.items.Where(x => x.Key == item).ToList();

      if (item_pos_sect != null)
      {
        if (item_pos_sect.Count() > 0)
        {
          var pos_sect = item_pos_sect[0];
          var pos_dict = pos_sect.Value.Where(x => x.Key == pos).ToList();

          if (pos_dict != null && pos_dict.Count() > 0)
          {
            // This match only checks that the section is present; List.Remove then deletes its
            // first equal occurrence.
            var sects = pos_dict[0].Value.Where(x => x == section).ToList();

            if (sects != null)
            {
              if (sects.Count() > 0)
              {
                IList<SingleCheckSectionPosition> sectList = pos_dict[0].Value;
                sectList.Remove(section);
              }
            }
          }
        }
      }
    }

    public IList<SingleCheckSectionPosition> GetSections(IModelItem item, object pos)
    {
      var item_pos_sect = this.items.Where(x => x.Key == item).ToList();

      if (item_pos_sect != null)
      {
        if (item_pos_sect.Count() > 0)
        {
          var pos_dict = item_pos_sect[0].Value.Where(x => x.Key == pos).ToList();

          if (pos_dict != null && pos_dict.Count() > 0)
          {
            // Returns the stored list itself, so a caller's changes alter the map. Returns null
            // when the item or position is missing.
            return pos_dict[0].Value;
          }
        }
      }

      return null;
    }

    public IList<ISingleCheckSection> GetSections()
    {
      List<ISingleCheckSection> checkSections = new List<ISingleCheckSection>();
      foreach (var bc in items)
      {
        var items_positions = bc.Value;
        foreach (var rf in items_positions)
        {
          var sections = rf.Value;
          // Flattens every section across all items and positions; the as cast yields a null entry
          // for any section that is not an ISingleCheckSection.
          checkSections.AddRange(sections.Select(x => x as ISingleCheckSection));
        }
      }

      return checkSections;
    }

    /// <summary>
    /// Builds a new list on each read, so changing it does not change the map.
    /// </summary>
    public ICollection<IModelItem> Items => items.Select(x => x.Key).ToList();

    public ICollection<object> GetPositions(IModelItem item)
    {
      var item_pos_sect = this.items.Where(x => x.Key == item).ToList();

      if (item_pos_sect != null)
      {
        if (item_pos_sect.Count() > 0)
        {
          var pos_sect = item_pos_sect[0];
          return pos_sect.Value.Select(x => x.Key).ToList();
        }
      }

      // Returns null, not an empty collection, for an unknown item.
      return null;
    }

    public void Clear()
    {
      foreach (var i in items)
      {
        foreach (var pd in i.Value)
        {
          // The inner lists are emptied before the outer list is cleared, so any section list
          // already returned by GetSections(item, pos) becomes empty too.
          pd.Value.Clear();
        }

        i.Value.Clear();
      }

      items.Clear();
    }
  }
}
