/*
 * Parses text lines: it splits one line into scaled numbers, cuts a list of lines into groups that
 * each start at a header line, and collects the lines that follow headers beginning with '*' and
 * containing a given text. The grouping and extraction methods pass through the input once, keep
 * the order of lines and return new lists.
 */
namespace StructuralModelTools
{
  using System;
  using System.Globalization;
  using System.Collections.Generic;

  /// <summary>
  /// Provides string operations methods.
  /// </summary>
  internal static class StringOperations
  {
    /// <summary>
    /// Extracts doubles from the separated string.
    /// </summary>
    public static IList<double> ExtractDouble(string textElement, char separator, double unitCoeffLength)
    {
      IList<double> output = new List<double>();

      // Pieces that fail to parse, such as empty ones between adjacent separators, are skipped, so
      // the result can be shorter than the piece count. Example: "1.5;x;2" with ';' and
      // coefficient 1000 gives 1500 and 2000.
      string[] groupSection = textElement.Split(separator);
      NumberStyles style = NumberStyles.Any;
      double outNumber = 0;

      for (int i = 0; i < groupSection.Length; i++)
      {
        // The invariant culture decides the decimal and thousands separators, so the same text
        // parses the same way on every machine.
        if (Double.TryParse(groupSection[i], style, CultureInfo.InvariantCulture, out outNumber))
        {
          outNumber = outNumber * unitCoeffLength;
          output.Add(outNumber);
        }
      }
      return output;
    }

    /// <summary>
    /// Works only with strings witch form: "KeySection,..., ...\r\n"
    /// </summary>
    public static IList<IList<string>> ExtractGroupsSections(IList<string> textLines)
    {
      IList<IList<string>> outputList = new List<IList<string>>();

      IList<string> subList = null;

      foreach (var item in textLines)
      {
        // A new group begins at every line whose sixth character, index 5, is a comma; lines
        // before the first such line belong to no group and are dropped, and a line shorter than
        // six characters makes the indexer throw.
        char firstString = item[5];

        if (',' == firstString)
        {
          subList = new List<string>();
          outputList.Add(subList);
        }

        if (subList != null)
        {
          subList.Add(item);
        }

      }

      return outputList;
    }

    /// <summary>
    /// Works with strings witch are contains the groups
    /// </summary>
    public static IList<IList<string>> ExtractGroups(IList<string> textLines, string mainString)
    {
      IList<IList<string>> outputList = new List<IList<string>>();

      IList<string> subList = null;

      foreach (var item in textLines)
      {
        // A line containing mainString opens a new group and becomes its first member; lines
        // before the first match are dropped.
        if (item.Contains(mainString))
        {
          subList = new List<string>();
          outputList.Add(subList);
        }

        if (subList != null)
        {
          subList.Add(item);
          continue;
        }

      }

      return outputList;
    }

public static IList<string> ExtractLines(IList<string> textLines, string mainString)
{
    IList<string> output = new List<string>();
    char search = '*';
    bool startExtract = false;

    foreach (var item in textLines)
    {
        // Collects only the first section: the lines after the first '*' line containing
        // mainString, up to but excluding the next '*' line, where the loop stops even if that
        // line matches again; an empty line throws at index 0.
        char firstString = item[0];

        if (search == firstString)
        {
            if (startExtract)
            {
                break;
            }

            if (item.Contains(mainString))
            {
                startExtract = true;
                continue;
            }

        }

        if (startExtract)
        {
            output.Add(item);
        }

    }

    return output;
}

public static IList<string> ExtractLinesMoreGroup(IList<string> textLines, string mainString)
{
    IList<string> output = new List<string>();
    char search = '*';
    bool startExtract = false;

    foreach (var item in textLines)
    {
        char firstString = item[0];

        // Unlike ExtractLines, a later '*' line ends the current section without stopping the
        // loop, and a matching one starts another, so every matching section is joined into one
        // list without its header line.
        if (search == firstString)
        {
            if (startExtract)
            {
                startExtract = false;
            }

            if (item.Contains(mainString))
            {
                startExtract = true;
                continue;
            }

        }

        if (startExtract)
        {
            output.Add(item);
        }

    }

    return output;
}

  }
}
