/*
 * Turns a text parameter beginning with "Tendons:" or "Member:" into an item kind and a list of
 * integer IDs. The constructor parses immediately, and the text after the prefix is handed to
 * ParseHelper.ParseID.
 */
using System;
using System.Collections.Generic;
using CI.Common;
using CI.DataModel;
using GALVENO.PrestressSetup;
using GALVENO.StructModel.Structures;
using GALVENO.UI.Services.Prestress.Core;

namespace GALVENO.Prestress.TendonDesignerProject
{
  /// <summary>
  /// ProjectParams
  /// </summary>
  public class ProjectParams
  {
    public ProjectParams(string param)
    {
      this.ParseStrParams(param);
      
    }

    public enum ItemType : int
    {
      Tendon = 0,
      Member = 1
    }
    
    public ProjectParams.ItemType Type { get; private set; }
    
    public IList<int> Items { get; private set; }

    /// <summary>
    /// The prefix match is case-sensitive and done after trimming, and the prefix is cut off by its
    /// length of 8 or 7 characters. Example: " Member:3 " becomes "Member:3", then "3". For any
    /// other prefix neither property is set, so Type stays Tendon and Items stays null. The
    /// constructor ignores the returned flag.
    /// </summary>
    private bool ParseStrParams(string param)
    {
      bool noError = true;
      string inputStr = param.Trim();
      if (inputStr.StartsWith("Tendons:"))
      {
        inputStr = inputStr.Remove(0, 8);
        this.Type = ItemType.Tendon;
        this.Items = ParseHelper.ParseID(inputStr, ref noError);
      }
      else if (inputStr.StartsWith("Member:"))
      {
        inputStr = inputStr.Remove(0, 7);
        this.Type = ItemType.Member;
        this.Items = ParseHelper.ParseID(inputStr, ref noError);
      }
      return noError;
    }
  }


}
