/*
 * Reads and rewrites binary files made of 64-bit integer blocks that link 1D finite element
 * numbers to a section number and a seek position. Each file starts with a two-long header whose
 * first value is the record count, followed by fixed-size records. The records are read and
 * written through Int64BlockReader and Int64BlockFile, with a byte offset that advances eight for
 * each long. FillSeeker04 loads the three-long records into a dictionary, and the private helpers
 * either copy a file with some fields cleared or patch one entry in place. A small record type
 * holds per-node float values, and a separate class pairs a load case index with a coefficient.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CI.Geometry;
using CI.Geometry3D;
using GALVENO.Model.StrModel;
using GALVENO.Results.Section;
using GALVENO.StructModel;
using GALVENO.StructModel.Element1D;
using AnalysisModel;
using AnalysisModel.Desktop;
using AnalysisModel.Loading;
using AnalysisModel.Persistence;
using CI.Common;
using GALVENO.Desktop;
using CI.Geometry.Persistence;
using GALVENO.Results.Section.BarSection;
using GALVENO.Services.CommonData;
using Singletons;

namespace GALVENO.Results
{
    /// <summary>
    /// Class for access to data for K2 format files.
    /// </summary>
    public partial class SolverK2Files : IDisposable
    {
        // ReSharper disable once UnusedMember.Local
        private void ReadResultBlocks(string fileName, string inFileName)
        {
            // Returns before any output is created when the source file is missing.
            if (!File.Exists(inFileName))
            {
                return;
            }
            var reader = new Int64BlockReader();
            reader.Open(inFileName);
            var writer = new Int64BlockFile();
            writer.Open(fileName, true);
            // The buffer first holds the header pair (count, second value) and then each two-long
            // record in turn.
            var buff = new long[2];
            var offs = 0;
            var num = reader.Read(buff, offs, 2);
            var numElem = buff[0];
            writer.Write(buff, offs, 2);
            // The header is two longs, so the offset moves 16 bytes and the first record starts at
            // offset 16.
            offs += 8;
            offs += 8;
            for (var i = 0; i < numElem; ++i)
            {
                num = reader.Read(buff, offs, 2);
                var linkSaveNumber = buff[0].AsInt();
                var externalNumber = buff[1].AsInt();
                // The second long of each pair is cleared before it is written, so the output
                // keeps only the first value of each record; for example, a pair (7, 42) is
                // written as (7, 0).
                buff[1] = 0;
                writer.Write(buff, offs, 2);
                offs += 8;
                offs += 8;
            }
            writer.Close();
            reader.Close();
        }

        /// <summary>
        /// Get the array indicating the pointers to the data of 1D finite elements.
        /// </summary>
        /// <param name="name">The file name with pointers.</param>
        /// <param name="fileSeeker">The collection</param>
        /// <returns>System time of file?</returns>
        public static long FillSeeker04(string name, IDictionary<int, FileSeekFemElem1D> fileSeeker)
        {
            // A missing file returns 0 and leaves the dictionary unchanged.
            if (!File.Exists(name))
            {
                return 0;
            }
            var reader = new Int64BlockReader();
            reader.Open(name);
            var buff = new long[3];
            var offs = 0;
            var num = reader.Read(buff, offs, 2);
            var numElem = buff[0];
            offs += 8;
            // The second header long is not interpreted here; it is returned to the caller as it
            // is.
            var timeDouble = buff[1];
            offs += 8;
            // Records are three longs (24 bytes) after the 16-byte header, so record i starts at
            // 16 + 24i, which puts the third record at 64.
            for (var i = 0; i < numElem; ++i)
            {
                num = reader.Read(buff, offs, 3);
                var linkSaveNumber = buff[0].AsInt();
                offs += 8;
                var fem1dfile = new FileSeekFemElem1D
                {
                    NumSection = buff[1].AsInt(),
                    Seek = buff[2].AsInt()
                };
                offs += 8;
                offs += 8;
                // Only the first record for a number is kept, so later duplicates are skipped and
                // entries already in the dictionary from earlier calls are not replaced.
                if (!fileSeeker.ContainsKey(linkSaveNumber))
                {
                    fileSeeker.Add(linkSaveNumber, fem1dfile);
                }
            }
            reader.Close();
            return timeDouble;
        }

        // ReSharper disable once UnusedMember.Local
        private void ReadSeekRecords(string fileName, string inFileName)
        {
            if (!File.Exists(inFileName))
            {
                return;
            }

            var reader = new Int64BlockReader();
            reader.Open(inFileName);
            var writer = new Int64BlockFile();
            writer.Open(fileName, true);
            var buff = new long[3];
            var offs = 0;
            var num = reader.Read(buff, offs, 2);
            var numElem = buff[0];
            writer.Write(buff, offs, 2);
            offs += 8;
            offs += 8;
            for (var i = 0; i < numElem; ++i)
            {
                num = reader.Read(buff, offs, 3);
                var linkSaveNumber = buff[0].AsInt();
                var fem1dfile = new FileSeekFemElem1D
                {
                    NumSection = buff[1].AsInt(),
                    Seek = buff[2].AsInt()
                };
                // Each record is copied with only its number kept, and its second and third slots
                // are written as zero.
                buff[1] = buff[2] = 0;
                writer.Write(buff, offs, 3);
                offs += 8;
                offs += 8;
                offs += 8;
            }
            writer.Close();
            reader.Close();
        }

        // ReSharper disable once UnusedMember.Local
        private void UpdateSeekEntry(
            string fileName,
            int number,
            long seek,
            int currentLoadCase
            )
        {
            // The flag passed as true is used on a file that this method both reads and writes.
            var writer = new Int64BlockFile();
            writer.Open(fileName, true);
            var offs = 0;
            var buff = new long[3];
            writer.Read(buff, offs, 2);
            var numbers = buff[0];
            offs += 8;
            offs += 8;
            var find = false;
            // Scans the record count read from the header, so the loop never runs past the stored
            // records.
            for (var i = 0; i < numbers; ++i)
            {
                writer.Read(buff, offs, 3);
                var recordNumber = buff[0].AsInt();
                // The offset now points at the second slot of the current record, which is where a
                // match is overwritten.
                offs += 8;
                if (recordNumber == number)
                {
                    var fem1dfile = new FileSeekFemElem1D
                    {
                        NumSection = buff[1].AsInt(),
                        Seek = buff[2].AsInt()
                    };
                    // On a match, the load case goes into the second slot and the seek into the
                    // third, while the record number stays as it was.
                    buff[0] = currentLoadCase;
                    buff[1] = seek;
                    writer.Write(buff, offs, 2);
                    find = true;
                    break;
                }
                offs += 8;
                offs += 8;
            }
            // With no match, the position has moved past every scanned record, so a new three-long
            // record is written right after them and the header count grows by one.
            if (!find)
            {
                // The appended record is laid out as number, load case, seek.
                buff[0] = number;
                buff[1] = currentLoadCase;
                buff[2] = seek;
                writer.Write(buff, offs, 3);
                // Only the first header long is rewritten, so the second header value stays
                // unchanged.
                buff[0] = numbers + 1;
                writer.Write(buff, 0, 1);
            }
            writer.Close();
        }

        // ReSharper disable once ClassNeverInstantiated.Local
        internal class DeformationRecord
        {
            /// <summary>
            /// Values is allocated with the length passed to the constructor and is public, so
            /// callers fill it directly.
            /// </summary>
            public float[] Values;
            private int _node;
            private int _elem;

            public DeformationRecord(int length)
            {
                Values = new float[length];
            }

            public int Node
            {
                get { return _node; }
                set { _node = value; }
            }

            public int Elem
            {
                get { return _elem; }
                set { _elem = value; }
            }
        }
    }

    /// <summary>
    /// Load case index with its coefficient.
    /// </summary>
    public class LoadCaseCoefficient
    {
        /// <summary>
        /// Number of load case.
        /// </summary>
        public int IndexLoadCase;

        /// <summary>
        /// Load case coefficient.
        /// </summary>
        public float Coefficient;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public LoadCaseCoefficient()
        {
            // Both fields start at zero, so a default instance refers to load case 0 with a zero
            // factor.
            IndexLoadCase = 0;
            Coefficient = 0;
        }
    }
}
