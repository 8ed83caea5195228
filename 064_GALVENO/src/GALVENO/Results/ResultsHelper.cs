using System;
using System.Collections.Generic;
using System.IO;

namespace GALVENO.Results
{
  /// <summary>
  /// Combine multiple result files together, or split multiple load cases into individual files
  /// </summary>
  public static partial class ResultsHelper
  {
    #region Append
    /// <summary>
    /// Append a load cases result files to a destination file
    /// </summary>
    /// <param name="filePathNoExt1">File path from which to take result exc file extension (e.g., E:\proj\model1)</param>
    /// <param name="filePathNoExt2">Append file path from which to take result exc file extension (e.g., E:\proj\model2)</param>
    /// <param name="type">File types to append</param>
    public static void Append(string filePathNoExt1, string filePathNoExt2, ResultFileType type)
    {
      //S99
      if (type.HasFlag(ResultFileType.S99))
        AppendS99(filePathNoExt1, filePathNoExt2);
      //S01
      if (type.HasFlag(ResultFileType.S01))
        AppendS01(filePathNoExt1, filePathNoExt2);
      //S02
      if (type.HasFlag(ResultFileType.S02))
        AppendS02(filePathNoExt1, filePathNoExt2);
      //S03
      if (type.HasFlag(ResultFileType.S03))
        AppendS03(filePathNoExt1, filePathNoExt2);
      //S04
      if (type.HasFlag(ResultFileType.S04))
        AppendS04(filePathNoExt1, filePathNoExt2);
      //S08
      if (type.HasFlag(ResultFileType.S08))
        AppendS08(filePathNoExt1, filePathNoExt2);
    }

    /// <summary>
    /// Append S01 (displacements) load cases
    /// </summary>
    static void AppendS01(string filePath1, string filePath2)
    {
      // Each result type is stored as a data file and an info file that share a base path and
      // differ only by extension. Both files must be passed together.
      string dataPath1 = filePath1 + FileHelper.cS01;
      string dataPath2 = filePath2 + FileHelper.cS01;
      string infoPath1 = filePath1 + FileHelper.cS01Info;
      string infoPath2 = filePath2 + FileHelper.cS01Info;
      AppendFiles(dataPath1, dataPath2, infoPath1, infoPath2);
    }

    /// <summary>
    /// Append S02 (force) load cases
    /// </summary>
    static void AppendS02(string filePath1, string filePath2)
    {
      string dataPath1 = filePath1 + FileHelper.cS02;
      string dataPath2 = filePath2 + FileHelper.cS02;
      string infoPath1 = filePath1 + FileHelper.cS02Info;
      string infoPath2 = filePath2 + FileHelper.cS02Info;
      AppendFiles(dataPath1, dataPath2, infoPath1, infoPath2);
    }

    /// <summary>
    /// Append the second set of files to the first set, replacing the first set
    /// </summary>
    static void AppendFiles(
      string dataFilePath1, string dataFilePath2, string infoFilePath1, string infoFilePath2)
    {
      // The merge is written to temporary files first, because the first file is both an input and
      // the destination and cannot be overwritten while it is still being read. The originals are
      // only replaced after all the streams are closed.
      string tempDataPath = dataFilePath1 + ".tmp";
      string tempInfoPath = infoFilePath1 + ".tmp";
      MergeFiles(dataFilePath1, dataFilePath2, tempDataPath, infoFilePath1, infoFilePath2, tempInfoPath);
      // File.Move fails if the destination exists, so the old file must be deleted first. If the
      // program stops between the delete and the move, only the .tmp file remains.
      File.Delete(dataFilePath1);
      File.Move(tempDataPath, dataFilePath1);
      File.Delete(infoFilePath1);
      File.Move(tempInfoPath, infoFilePath1);
    }

    /// <summary>
    /// Append S03 (stress) load cases
    /// </summary>
    static void AppendS03(string filePath1, string filePath2)
    {
      // Stress results also store positions, so the positioned append is used for them.
      string dataPath1 = filePath1 + FileHelper.cS03;
      string dataPath2 = filePath2 + FileHelper.cS03;
      string infoPath1 = filePath1 + FileHelper.cS03Info;
      string infoPath2 = filePath2 + FileHelper.cS03Info;
      AppendPositionedFiles(dataPath1, dataPath2, infoPath1, infoPath2);
    }

    /// <summary>
    /// Append S08 load cases
    /// </summary>
    static void AppendS08(string filePath1, string filePath2)
    {
      string dataPath1 = filePath1 + FileHelper.cS08;
      string dataPath2 = filePath2 + FileHelper.cS08;
      string infoPath1 = filePath1 + FileHelper.cS08Info;
      string infoPath2 = filePath2 + FileHelper.cS08Info;
      AppendPositionedFiles(dataPath1, dataPath2, infoPath1, infoPath2);
    }

    /// <summary>
    /// Append S04 (strain) load cases
    /// </summary>
    static void AppendS04(string filePath1, string filePath2)
    {
      string dataPath1 = filePath1 + FileHelper.cS04;
      string dataPath2 = filePath2 + FileHelper.cS04;
      string infoPath1 = filePath1 + FileHelper.cS04Info;
      string infoPath2 = filePath2 + FileHelper.cS04Info;
      AppendPositionedFiles(dataPath1, dataPath2, infoPath1, infoPath2);
    }

    /// <summary>
    /// Append the second set of files with positions to the first set, replacing the first set
    /// </summary>
    static void AppendPositionedFiles(
      string dataFilePath1, string dataFilePath2, string infoFilePath1, string infoFilePath2)
    {
      // The approach is the same as in AppendFiles. The source is read completely into the .tmp
      // files before the first set is replaced.
      string tempDataPath = dataFilePath1 + ".tmp";
      string tempInfoPath = infoFilePath1 + ".tmp";
      MergePositionedFiles(dataFilePath1, dataFilePath2, tempDataPath, infoFilePath1, infoFilePath2, tempInfoPath);
      File.Delete(dataFilePath1);
      File.Move(tempDataPath, dataFilePath1);
      File.Delete(infoFilePath1);
      File.Move(tempInfoPath, infoFilePath1);
    }

    /// <summary>
    /// Append S99 (note) load cases
    /// </summary>
    static void AppendS99(string filePath1, string filePath2)
    {
      //data
      string dataPath1 = filePath1 + FileHelper.cS99;
      string dataPath2 = filePath2 + FileHelper.cS99;
      using (FileReaderWriter wr = new FileReaderWriter(
        dataPath1, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
      using (FileReaderWriter r = new FileReaderWriter(
        dataPath2, FileMode.Open, FileAccess.Read, FileShare.Read))
      {
        //get the note counts
        long lsize1 = wr.ReadLong();
        long licount2 = r.ReadLong();
        long ltotalCount = lsize1 + licount2;

        //write the total count at the start of the first file
        wr.Seek(0, SeekOrigin.Begin);
        // The total is written over the first file's count before anything is appended, so the
        // header matches the final number of notes.
        wr.Write(ltotalCount);//number of notes (lengths)

        // Each note has two lengths. For example, 3 notes in the second file give 6 longs.
        long[] laLengths = new long[licount2*2];
        //read the info
        int lnNote = r.Read(laLengths);
        //jump to the end of the first file
        wr.Seek(0, SeekOrigin.End);
        //and write the second set of sizes
        int lnNoteWrite = wr.Write(laLengths);
      }
    }
    #endregion

    #region Merge
    /// <summary>
    /// Merge the load cases of two result files into a new destination file
    /// </summary>
    /// <param name="filePathNoExt1">First file path exc file extension</param>
    /// <param name="filePathNoExt2">Second file path exc file extension</param>
    /// <param name="filePathNoExt">Destination file path exc file extension</param>
    /// <param name="type">File types to merge</param>
    public static void Merge(string filePathNoExt1, string filePathNoExt2, string filePathNoExt, ResultFileType type)
    {
      //S99
      if (type.HasFlag(ResultFileType.S99))
        MergeS99(filePathNoExt1, filePathNoExt2, filePathNoExt);
      //S01
      if (type.HasFlag(ResultFileType.S01))
        MergeS01(filePathNoExt1, filePathNoExt2, filePathNoExt);
      //S02
      if (type.HasFlag(ResultFileType.S02))
        MergeS02(filePathNoExt1, filePathNoExt2, filePathNoExt);
      //S03
      if (type.HasFlag(ResultFileType.S03))
        MergeS03(filePathNoExt1, filePathNoExt2, filePathNoExt);
      //S04
      if (type.HasFlag(ResultFileType.S04))
        MergeS04(filePathNoExt1, filePathNoExt2, filePathNoExt);
      //S08
      if (type.HasFlag(ResultFileType.S08))
        MergeS08(filePathNoExt1, filePathNoExt2, filePathNoExt);
    }

    /// <summary>
    /// Merge S01 (displacements) load cases
    /// </summary>
    static void MergeS01(string filePath1, string filePath2, string filePath)
    {
      // The destination paths are created or overwritten. The two sources are only read.
      string dataPath1 = filePath1 + FileHelper.cS01;
      string dataPath2 = filePath2 + FileHelper.cS01;
      string dataPath = filePath + FileHelper.cS01;
      string infoPath1 = filePath1 + FileHelper.cS01Info;
      string infoPath2 = filePath2 + FileHelper.cS01Info;
      string infoPath = filePath + FileHelper.cS01Info;
      MergeFiles(dataPath1, dataPath2, dataPath, infoPath1, infoPath2, infoPath);
    }

    /// <summary>
    /// Merge S02 (force) load cases
    /// </summary>
    static void MergeS02(string filePath1, string filePath2, string filePath)
    {
      string dataPath1 = filePath1 + FileHelper.cS02;
      string dataPath2 = filePath2 + FileHelper.cS02;
      string dataPath = filePath + FileHelper.cS02;
      string infoPath1 = filePath1 + FileHelper.cS02Info;
      string infoPath2 = filePath2 + FileHelper.cS02Info;
      string infoPath = filePath + FileHelper.cS02Info;
      MergeFiles(dataPath1, dataPath2, dataPath, infoPath1, infoPath2, infoPath);
    }

    /// <summary>
    /// Merge S03 (stress) load cases
    /// </summary>
    static void MergeS03(string filePath1, string filePath2, string filePath)
    {
      // Stress, strain and S08 results have per-position blocks, so they go through the positioned
      // merge.
      string dataPath1 = filePath1 + FileHelper.cS03;
      string dataPath2 = filePath2 + FileHelper.cS03;
      string dataPath = filePath + FileHelper.cS03;
      string infoPath1 = filePath1 + FileHelper.cS03Info;
      string infoPath2 = filePath2 + FileHelper.cS03Info;
      string infoPath = filePath + FileHelper.cS03Info;
      MergePositionedFiles(dataPath1, dataPath2, dataPath, infoPath1, infoPath2, infoPath);
    }

    /// <summary>
    /// Merge S08 load cases
    /// </summary>
    static void MergeS08(string filePath1, string filePath2, string filePath)
    {
      string dataPath1 = filePath1 + FileHelper.cS08;
      string dataPath2 = filePath2 + FileHelper.cS08;
      string dataPath = filePath + FileHelper.cS08;
      string infoPath1 = filePath1 + FileHelper.cS08Info;
      string infoPath2 = filePath2 + FileHelper.cS08Info;
      string infoPath = filePath + FileHelper.cS08Info;
      MergePositionedFiles(dataPath1, dataPath2, dataPath, infoPath1, infoPath2, infoPath);
    }

    /// <summary>
    /// Merge S04 (strain) load cases
    /// </summary>
    static void MergeS04(string filePath1, string filePath2, string filePath)
    {
      string dataPath1 = filePath1 + FileHelper.cS04;
      string dataPath2 = filePath2 + FileHelper.cS04;
      string dataPath = filePath + FileHelper.cS04;
      string infoPath1 = filePath1 + FileHelper.cS04Info;
      string infoPath2 = filePath2 + FileHelper.cS04Info;
      string infoPath = filePath + FileHelper.cS04Info;
      MergePositionedFiles(dataPath1, dataPath2, dataPath, infoPath1, infoPath2, infoPath);
    }

    /// <summary>
    /// Merge two sets of files into a destination set, load case by load case
    /// </summary>
    static unsafe void MergeFiles(
      string dataFilePath1, string dataFilePath2, string dataFilePathOut,
      string infoFilePath1, string infoFilePath2, string infoFilePathOut)
    {
      using (FileReaderWriter r1 = new FileReaderWriter(
        dataFilePath1, FileMode.Open, FileAccess.Read, FileShare.Read))
      using (FileReaderWriter r2 = new FileReaderWriter(
        dataFilePath2, FileMode.Open, FileAccess.Read, FileShare.Read))
      using (FileReaderWriter w = new FileReaderWriter(
        dataFilePathOut, FileMode.Create, FileAccess.Write, FileShare.Write))
      using (FileReaderWriter infoR1 = new FileReaderWriter(
        infoFilePath1, FileMode.Open, FileAccess.Read, FileShare.Read))
      using (FileReaderWriter infoR2 = new FileReaderWriter(
        infoFilePath2, FileMode.Open, FileAccess.Read, FileShare.Read))
      using (FileReaderWriter infoW = new FileReaderWriter(
        infoFilePathOut, FileMode.Create, FileAccess.Write, FileShare.Write))
      {
        // Each data file begins with the load case count and then the item count. The load case
        // counts must be equal, because load cases are paired by index. Item counts may differ,
        // and they are summed.
        long lnLoadCases1 = r1.ReadLong();
        long lnCount1 = r1.ReadLong();
        long lnLoadCases2 = r2.ReadLong();
        long lnCount2 = r2.ReadLong();
        if (lnLoadCases1 != lnLoadCases2)
          throw new Exception(string.Format(
            "The number of load cases differs between {0} and {1}", dataFilePath1, dataFilePath2));

        // The merged file keeps the shared load case count and has the combined item count.
        long lnTotal = lnCount1 + lnCount2;
        w.Write(lnLoadCases1);
        w.Write(lnTotal);

        long[] laHeader = new long[2];
        // A single buffer sized for one load case of both files is reused for every load case. It
        // holds 6 floats per item.
        float[] faValues = new float[6L * lnTotal];
        fixed (long* pHeader = laHeader)
        fixed (float* pValues = faValues)
        {
          // Each load case has a two-long header in the data file. The first long is copied as
          // read and the second is replaced with the offset of this load case's block in the new
          // info file.
          for (long lc = 0; lc < lnLoadCases1; lc++)
          {
            int lnRead = r1.Read(pHeader, 2);
            //offset of this load case in the destination file
            laHeader[1] = infoW.StreamLength;
            int lnWrite = w.Write(pHeader, 2);
            // Values from the first file fill the front of the buffer and values from the second
            // fill the rest. The item order in the output is therefore all first-model items and
            // then all second-model items. The casts to int limit each count to int.MaxValue / 6
            // items.
            int lnRead1 = infoR1.Read(pValues, 0, 6 * (int)lnCount1);
            int lnRead2 = infoR2.Read(pValues, 6 * (int)lnCount1, 6 * (int)lnCount2);
            infoW.Write(pValues, faValues.Length);
          }
        }
      }
    }

    /// <summary>
    /// Merge two sets of files with positions into a destination set, load case by load case
    /// </summary>
    static unsafe void MergePositionedFiles(
      string dataFilePath1, string dataFilePath2, string dataFilePathOut,
      string infoFilePath1, string infoFilePath2, string infoFilePathOut)
    {
      using (FileReaderWriter r1 = new FileReaderWriter(
        dataFilePath1, FileMode.Open, FileAccess.Read, FileShare.Read))
      using (FileReaderWriter r2 = new FileReaderWriter(
        dataFilePath2, FileMode.Open, FileAccess.Read, FileShare.Read))
      using (FileReaderWriter w = new FileReaderWriter(
        dataFilePathOut, FileMode.Create, FileAccess.Write, FileShare.Write))
      using (FileReaderWriter infoR1 = new FileReaderWriter(
        infoFilePath1, FileMode.Open, FileAccess.Read, FileShare.Read))
      using (FileReaderWriter infoR2 = new FileReaderWriter(
        infoFilePath2, FileMode.Open, FileAccess.Read, FileShare.Read))
      using (FileReaderWriter infoW = new FileReaderWriter(
        infoFilePathOut, FileMode.Create, FileAccess.Write, FileShare.Write))
      {
        long lnLoadCases1 = r1.ReadLong();
        long lnCount1 = r1.ReadLong();
        long lnLoadCases2 = r2.ReadLong();
        long lnCount2 = r2.ReadLong();
        if (lnLoadCases1 != lnLoadCases2)
          throw new Exception(string.Format(
            "The number of load cases differs between {0} and {1}", dataFilePath1, dataFilePath2));

        long lnTotal = lnCount1 + lnCount2;
        w.Write(lnLoadCases1);
        w.Write(lnTotal);

        long[] laHeader = new long[3];
        float[] faValues = new float[6L * lnTotal];
        fixed (long* pHeader = laHeader)
        fixed (float* pValues = faValues)
        {
          for (long lc = 0; lc < lnLoadCases1; lc++)
          {
            int lnRead = r1.Read(pHeader, 3);
            //offset of this load case in the destination file
            laHeader[2] = infoW.StreamLength;
            int lnWrite = w.Write(pHeader, 3);
            // For each position, the info files hold a position value followed by 6 floats per
            // item. With 10 items in the first file and 4 in the second, one output block is 1
            // position value plus 6 * 14 = 84 floats.
            for (long pos = 0; pos < laHeader[1]; pos++)
            {
              // Both files' position values must be read to keep the two streams aligned. Only the
              // value from the second file is written out, so the positions are assumed to match
              // between the two models.
              float fPosition = infoR1.ReadFloat();
              fPosition = infoR2.ReadFloat();
              int lnRead1 = infoR1.Read(pValues, 0, 6 * (int)lnCount1);
              int lnRead2 = infoR2.Read(pValues, 6 * (int)lnCount1, 6 * (int)lnCount2);
              infoW.Write(fPosition);
              infoW.Write(pValues, faValues.Length);
            }
          }
        }
      }
    }

    /// <summary>
    /// Merge S99 (note) load cases
    /// </summary>
    static void MergeS99(string filePath1, string filePath2, string filePath)
    {
      string dataPath1 = filePath1 + FileHelper.cS99;
      string dataPath2 = filePath2 + FileHelper.cS99;
      string dataPath = filePath + FileHelper.cS99;
      using (FileReaderWriter r1 = new FileReaderWriter(
        dataPath1, FileMode.Open, FileAccess.Read, FileShare.Read))
      using (FileReaderWriter r2 = new FileReaderWriter(
        dataPath2, FileMode.Open, FileAccess.Read, FileShare.Read))
      using (FileReaderWriter w = new FileReaderWriter(
        dataPath, FileMode.Create, FileAccess.Write, FileShare.Write))
      {
        // Each note file starts with its note count. The output count is the sum of both counts.
        long lnCount1 = r1.ReadLong();
        long lnCount2 = r2.ReadLong();
        long lnTotal = lnCount1 + lnCount2;
        w.Write(lnTotal);//number of notes

        //two lengths per note
        lnTotal *= 2;
        lnCount1 *= 2;
        lnCount2 *= 2;
        long[] laLengths = new long[lnTotal];
        // The first file's pairs fill the front of the array and the second file's pairs follow,
        // so note order is kept as first model then second model.
        int lnRead1 = r1.Read(laLengths, 0, (int)lnCount1);
        int lnRead2 = r2.Read(laLengths, (int)lnCount1, (int)lnCount2);
        w.Write(laLengths);
      }
    }
    #endregion

    #region Append Load cases merges load cases across two models
    /// <summary>
    /// Add a set of result files to a destination file
    /// </summary>
    /// <param name="toAddPaths">File paths (exc file extension) to result files which will be merged into addToPath</param>
    /// <param name="addToPath">File path (exc file extension) to result files which will be added to</param>
    /// <param name="type">Result file type to add</param>
    public static void Add(IList<string> toAddPaths, string addToPath, ResultFileType type)
    {
      // S99 has no branch here, so notes are never added. Each remaining flag is handled on its
      // own, in the order shown.
      if (type.HasFlag(ResultFileType.S01))
        AddResults(toAddPaths, addToPath, ResultFileType.S01);
      if (type.HasFlag(ResultFileType.S02))
        AddResults(toAddPaths, addToPath, ResultFileType.S02);
      if (type.HasFlag(ResultFileType.S03))
        AddPositionedResults(toAddPaths, addToPath, ResultFileType.S03);
      if (type.HasFlag(ResultFileType.S04))
        AddPositionedResults(toAddPaths, addToPath, ResultFileType.S04);
      if (type.HasFlag(ResultFileType.S08))
        AddPositionedResults(toAddPaths, addToPath, ResultFileType.S08);
    }

    /// <summary>
    /// Add a load case of a set of result files to a load case of a destination file
    /// </summary>
    /// <param name="toAddPaths">File paths (exc file extension) to result files which will be merged into addToPath</param>
    /// <param name="toAddLcIndex">Load case index to add to form the other set of files</param>
    /// <param name="addToPath">File path (exc file extension) to result files which will be added to</param>
    /// <param name="addToLcIndex">Load case indexes to add to form the other set of files</param>
    /// <param name="type">Result file type to add</param>
    public static void AddLoadCase(IList<string> toAddPaths, int toAddLcIndex,
      string addToPath, int addToLcIndex, ResultFileType type)
    {
      // Each set flag adds one load case from the source files into one load case of the
      // destination. Notes are not covered.
      if (type.HasFlag(ResultFileType.S01))
        //Add one load cases to another 
        AddResults(toAddPaths, toAddLcIndex, addToPath, addToLcIndex, ResultFileType.S01);
      if (type.HasFlag(ResultFileType.S02))
        //Add one load cases to another 
        AddResults(toAddPaths, toAddLcIndex, addToPath, addToLcIndex, ResultFileType.S02);
      if (type.HasFlag(ResultFileType.S03))
        //Add one load cases to another 
        AddPositionedResults(toAddPaths, toAddLcIndex, addToPath, addToLcIndex, ResultFileType.S03);
      if (type.HasFlag(ResultFileType.S04))
        //Add one load cases to another 
        AddPositionedResults(toAddPaths, toAddLcIndex, addToPath, addToLcIndex, ResultFileType.S04);
      if (type.HasFlag(ResultFileType.S08))
        //Add one load cases to another 
        AddPositionedResults(toAddPaths, toAddLcIndex, addToPath, addToLcIndex, ResultFileType.S08);
    }
    #endregion

    /// <summary>
    /// Perform an element-wise merge
    /// </summary>
    /// <param name="target">Vector to be merged, this vector is changed in place</param>
    /// <param name="delval">Vector to be added, this vector is not changed</param>
    static void ElementWiseMerge(float[] target, float[] delval)
    {
      // Both arrays must be at least as long as target. Only the elements of target change.
      for (int i = target.Length - 1; i >= 0; i--)
        target[i] += delval[i];
    }

    /// <summary>
    /// The two file extensions of a result file type
    /// </summary>
    /// <param name="type">Result file type</param>
    /// <param name="name1">First file extension</param>
    /// <param name="name2">Second file extension</param>
    private static void GetNames(ResultFileType type, out String name1, out String name2)
    {
      // Only single flag values have a match here. A combined flag value, or any type not listed,
      // throws NotSupportedException.
      switch (type)
      {
        case ResultFileType.S01: name1 = FileHelper.cS01; name2 = FileHelper.cS01Info; break;
        case ResultFileType.S02: name1 = FileHelper.cS02; name2 = FileHelper.cS02Info; break;
        case ResultFileType.S03: name1 = FileHelper.cS03; name2 = FileHelper.cS03Info; break;
        case ResultFileType.S04: name1 = FileHelper.cS04; name2 = FileHelper.cS04Info; break;
        case ResultFileType.S05: name1 = FileHelper.cS05; name2 = FileHelper.cS05Info; break;
        case ResultFileType.S06: name1 = FileHelper.cS06; name2 = FileHelper.cS06Info; break;
        case ResultFileType.S07: name1 = FileHelper.cS07; name2 = FileHelper.cS07Info; break;
        case ResultFileType.S08: name1 = FileHelper.cS08; name2 = FileHelper.cS08Info; break;
        default: throw new NotSupportedException();
      }
    }
  }
}
