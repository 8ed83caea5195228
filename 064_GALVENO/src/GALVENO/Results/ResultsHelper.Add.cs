using System;
using System.Collections.Generic;
using System.IO;

namespace GALVENO.Results
{
  /// <summary>
  /// The adding of result files that Add and AddLoadCase hand out: the values of the same items
  /// in other files are summed into a destination file, load case by load case, in place.
  /// A data file holds its load case count and item count, then a header per load case whose
  /// last long is the byte offset of the load case's values in the info file: 6 floats per item,
  /// or, for positioned results (the header's second long is the count of positions), a
  /// position and 6 floats per item for every position.
  /// </summary>
  public static partial class ResultsHelper
  {
    static void AddResults(IList<string> toAddPaths, string addToPath, ResultFileType type)
    {
      AddLoadCases(toAddPaths, null, addToPath, null, type, false);
    }

    static void AddResults(IList<string> toAddPaths, int toAddLcIndex,
      string addToPath, int addToLcIndex, ResultFileType type)
    {
      AddLoadCases(toAddPaths, toAddLcIndex, addToPath, addToLcIndex, type, false);
    }

    static void AddPositionedResults(IList<string> toAddPaths, string addToPath, ResultFileType type)
    {
      AddLoadCases(toAddPaths, null, addToPath, null, type, true);
    }

    static void AddPositionedResults(IList<string> toAddPaths, int toAddLcIndex,
      string addToPath, int addToLcIndex, ResultFileType type)
    {
      AddLoadCases(toAddPaths, toAddLcIndex, addToPath, addToLcIndex, type, true);
    }

    /// <summary>
    /// Adds every load case (both indexes null) or one load case of each file to the destination.
    /// </summary>
    static void AddLoadCases(IList<string> toAddPaths, int? toAddLcIndex,
      string addToPath, int? addToLcIndex, ResultFileType type, bool positioned)
    {
      GetNames(type, out string dataExt, out string infoExt);
      int headerLength = positioned ? 3 : 2;
      using (FileReaderWriter data = new FileReaderWriter(
        addToPath + dataExt, FileMode.Open, FileAccess.Read, FileShare.Read))
      using (FileReaderWriter info = new FileReaderWriter(
        addToPath + infoExt, FileMode.Open, FileAccess.ReadWrite, FileShare.Read))
      {
        long lnLoadCases = data.ReadLong();
        long lnCount = data.ReadLong();
        foreach (string path in toAddPaths)
        {
          using (FileReaderWriter addData = new FileReaderWriter(
            path + dataExt, FileMode.Open, FileAccess.Read, FileShare.Read))
          using (FileReaderWriter addInfo = new FileReaderWriter(
            path + infoExt, FileMode.Open, FileAccess.Read, FileShare.Read))
          {
            long lnAddLoadCases = addData.ReadLong();
            long lnAddCount = addData.ReadLong();
            // Values are added item by item, so both files must hold the same items.
            if (lnAddCount != lnCount)
              throw new Exception(string.Format(
                "The number of items differs between {0} and {1}", addToPath + dataExt, path + dataExt));
            if (toAddLcIndex == null && lnAddLoadCases != lnLoadCases)
              throw new Exception(string.Format(
                "The number of load cases differs between {0} and {1}", addToPath + dataExt, path + dataExt));

            long lnCases = addToLcIndex == null ? lnLoadCases : 1;
            for (long i = 0; i < lnCases; i++)
            {
              long[] laHeader = ReadHeader(data, (addToLcIndex ?? 0) + i, headerLength, lnLoadCases);
              long[] laAddHeader = ReadHeader(addData, (toAddLcIndex ?? 0) + i, headerLength, lnAddLoadCases);
              long lnPositions = positioned ? laHeader[1] : 1;
              if (positioned && laAddHeader[1] != lnPositions)
                throw new Exception(string.Format(
                  "The number of positions differs between {0} and {1}", addToPath + dataExt, path + dataExt));

              int lnStride = 6 * (int)lnCount + (positioned ? 1 : 0);
              float[] faValues = ReadFloats(info, laHeader[headerLength - 1], (int)lnPositions * lnStride);
              float[] faAdd = ReadFloats(addInfo, laAddHeader[headerLength - 1], (int)lnPositions * lnStride);
              // The destination keeps its own positions; only the values are summed.
              if (positioned)
                for (int pos = 0; pos < lnPositions; pos++)
                  faAdd[pos * lnStride] = 0f;
              ElementWiseMerge(faValues, faAdd);
              WriteFloats(info, laHeader[headerLength - 1], faValues);
            }
          }
        }
      }
    }

    static long[] ReadHeader(FileReaderWriter data, long lc, int headerLength, long lnLoadCases)
    {
      if (lc < 0 || lc >= lnLoadCases)
        throw new ArgumentOutOfRangeException(nameof(lc));
      long[] laHeader = new long[headerLength];
      data.Seek((2 + lc * headerLength) * sizeof(long), SeekOrigin.Begin);
      if (data.Read(laHeader) < headerLength)
        throw new EndOfStreamException();
      return laHeader;
    }

    static unsafe float[] ReadFloats(FileReaderWriter info, long offset, int count)
    {
      float[] faValues = new float[count];
      info.Seek(offset, SeekOrigin.Begin);
      fixed (float* pValues = faValues)
      {
        if (count > 0 && info.Read(pValues, 0, count) < count)
          throw new EndOfStreamException();
      }
      return faValues;
    }

    static unsafe void WriteFloats(FileReaderWriter info, long offset, float[] faValues)
    {
      info.Seek(offset, SeekOrigin.Begin);
      fixed (float* pValues = faValues)
      {
        if (faValues.Length > 0)
          info.Write(pValues, faValues.Length);
      }
    }
  }
}
