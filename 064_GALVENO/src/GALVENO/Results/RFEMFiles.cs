/*
 * Opens a set of binary result files that share one base name, then reads result tables for one
 * section at a time from them. OnOpen must run first. It picks the file extensions from the
 * calculation type, opens the readers and takes the load-case count from the first integer of the
 * Int32 file. ReadNumberOfSection then sets numberSectionsTotal, which ReadAllResults relies on
 * for its loop and array sizes. For each section, GetAllDataSetOneSection reads one table at an
 * offset found by LenDataOneSectionTyp45, which combines a 20-double header read from the DX1
 * reader with either an index record from the NX1 reader or a record-by-record scan.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.BasicTypes;

namespace GALVENO.Results
{
    public class RFEMFiles
    {
        /// <summary>
        /// Number of doubles per item in the NX1 index, used in the offset 8 * count *
        /// numComponent.
        /// </summary>
        private const int numComponent = 2;
        private DoubleBlockReader DX1;
        private DoubleBlockReader NX1;
        private Int32BlockReader NL1;
        long typeLoad;
        /// <summary>
        /// Load-case count read in OnOpen. Every table holds numLC * 6 values per section.
        /// </summary>
        int numLC;
        bool isOpen;
        /// <summary>
        /// Set by ReadNumberOfSection and read by ReadAllResults, so it must be set before results
        /// are read.
        /// </summary>
        int numberSectionsTotal;

        public RFEMFiles()
        {
        }

        public int NumLC
        {
            set { numLC = value; }
            get { return numLC; }
        }

        public bool IsOpen
        {
            get { return isOpen; }
            set { isOpen = value; }
        }

        private DoubleBlockReader FileDx_1
        {
            get { return DX1; }
            set { DX1 = value; }
        }

        private DoubleBlockReader FileNx_1
        {
            get { return NX1; }
            set { NX1 = value; }
        }

        private Int32BlockReader FileNl_1
        {
            get { return NL1; }
            set { NL1 = value; }
        }

        public void OnOpen(long  typeCalc,  string nameFileBezExt, bool write)
        {
            string ext_NX1 = "";
            string ext_DX1 = "";
            string ext_NL1 = "";
            // Stored on every call, including for an unknown type that returns early below.
            typeLoad = typeCalc;

            switch (typeCalc)
            {
                case (long)TypeCalc.Nonlinear: 
                case (long)TypeCalc.Quality:  
                    ext_NX1 = System.IO.Path.ChangeExtension(nameFileBezExt, StringsResult.
                        ext_Type101_102_111_NX1);   
                    break;
                case (long)TypeCalc.LinearStatics:
                    ext_NX1 = System.IO.Path.ChangeExtension(nameFileBezExt, StringsResult.
                        ext_Type112_NX1);
                    break;
                case (long)TypeCalc.ModalAnalyse:
                    ext_NX1 = System.IO.Path.ChangeExtension(nameFileBezExt, StringsResult.
                        ext_Type113_NX1);
                    break;
                case (long)TypeCalc.BucklingAnalyse:
                    ext_NX1 = System.IO.Path.ChangeExtension(nameFileBezExt, StringsResult.
                        ext_Type116_NX1);
                    break;
                case (long)TypeCalc.FindForm:
                    ext_NX1 = System.IO.Path.ChangeExtension(nameFileBezExt, StringsResult.
                        ext_Type117_NX1);
                    ext_DX1 = System.IO.Path.ChangeExtension(nameFileBezExt, StringsResult.
                        ext_Type117_DX1);
                    ext_NL1 = System.IO.Path.ChangeExtension(nameFileBezExt, StringsResult.
                        ext_Type117_NL1);
                    break;
                default:
                    // An unknown type opens no reader, so numLC and the readers keep their earlier
                    // values.
                    ShellExecuteERR.MessageError(this, false);
                    return;
            }

            ShellExecuteERR.MessageError(this, true);

            FileNx_1 = BlockReader.New();
            bool o_k_1 = FileIO.c_open_file(FileNx_1, ext_NX1);


            FileDx_1 = BlockReader.New();
            bool o_k_2 = FileIO.c_open_file(FileDx_1, ext_DX1);
            FileNl_1 = Int32BlockReader.New();
            bool o_k_3 = FileIO.c_open_file(FileNl_1, ext_NL1);

            // Needs FileNl_1 to be open, so it must come after the three open calls.
            numLC = ReadNumberAvailableLC();

            ShellExecuteERR.MessageError(this, true);
        } 

        public void OnClose()
        {
            FileIO.c_close_file(FileNx_1);
            FileIO.c_close_file(FileDx_1);
            FileIO.c_close_file(FileNl_1);
            ShellExecuteERR.MessageError(this, false);
        }

        private void ReadNX1(ref double[] header1)
        {
            // Fills the array with 20 doubles from the start of the DX1 reader, not the NX1
            // reader. Indices 0, 1, 3 and 7 are used as offsets by LenDataOneSectionTyp45.
            header1 = new double[20];
            int here1 = FileDx_1.functionDoubleReadBlock(header1, 0, 20);
        }

        private int ReadNumberAvailableLC()
        {
            int[] Header1 = new int[1];
            int here3 = FileNl_1.functionInt32ReadBlock(Header1, 0, 1);
            numLC = Header1[0];
            return numLC;
        }

        public int ReadNumberOfSection(TypeResults typeRes, ResObjectSelectItem itemSel)
        {
            double[] x = new double[2];
            int n1 = 0;
            numberSectionsTotal = 0;
            switch (typeRes)
            {
                case TypeResults.X:
                case TypeResults.Rx:
                    // The offset is 8 times a count of doubles. For example, with 3 selected
                    // items, n1 = 8 * 3 * 2 = 48, and the second of the two doubles read there is
                    // the section count.
                    n1 = 8 * itemSel.Count() * numComponent;
                    FileNx_1.functionDoubleReadBlock(x, n1, 2);
                    numberSectionsTotal = (int)x[1];
                    break;
                case TypeResults.F:
                case TypeResults.M:
                    // F and M always give one section. Us, UZ, R and any other type leave 0, so
                    // ReadAllResults then reads nothing.
                    numberSectionsTotal = 1;
                    break;
                case TypeResults.Us:
                    break;
                case TypeResults.UZ:
                    break;
                case TypeResults.R:
                    break;
                default:
                    break;
            }
            return numberSectionsTotal;
        }

      public void ReadAllResults(TypeResults typeRes, int codeNumber, ref float [] pVal, ref IList<IIdentSection> dx )
        {
            // The first double of each table is the section's dX and the rest are numLC * 6
            // values. With numLC = 2, lenTable4 = 13, and section i fills pVal[i * 12] to pVal[i *
            // 12 + 11].
            int lenTable3 = numberSectionsTotal * numLC * 6;
            int lenTable4 = numLC * 6 + 1;
            pVal = new float[lenTable3];
            // This one array is reused for every section, so a section that is not read keeps the
            // previous section's values.
            double[] temp4 = new double[lenTable4];
            dx = new List<IIdentSection>();
            DxBeam dxBeam;
            for( int i = 0; i < numberSectionsTotal; i ++)
            { 
                if ( typeRes == TypeResults.M)
                {
                    // For M the section number passed on is i + 1, while other types pass i.
                    GetAllDataSetOneSection(typeRes, codeNumber, (i + 1), lenTable4, ref temp4);
                }
                else
                {
                    GetAllDataSetOneSection(typeRes, codeNumber, (i), lenTable4, ref temp4);
                }
                dxBeam = DxBeam.New();
                dxBeam.dX = temp4[0];
                dx.Add(dxBeam);
                for (int j = 1; j < lenTable4; j++)
                {
                    pVal[i * (lenTable4 - 1) + (j - 1)] = (float)temp4[j];
                }
            }
        }

      private void GetAllDataSetOneSection( TypeResults typeRes, int ind, int numSection, int numValue, ref double[] Table4 )
      {
          // The value returned counts doubles and is turned into a byte offset here. The -1 for a
          // failed F/M search becomes -8, which the check below skips.
          int offSection = LenDataOneSectionTyp45(ind, numSection, typeRes) * 8;
          switch (typeRes)
          {
              case TypeResults.X:
                  {
                      int n1 = FileDx_1.functionDoubleReadBlock(Table4, offSection, numValue);
                  } 
                  break;
              case TypeResults.Rx:
                  {
                      int n1 = FileDx_1.functionDoubleReadBlock(Table4, offSection, numValue);
                  };
                  break;
              case TypeResults.F:
              case TypeResults.M:
                  if (offSection >= 0)
                  {
                      int n1 = FileDx_1.functionDoubleReadBlock(Table4, offSection, numValue);
                  }
                  break;
              case TypeResults.Us:
                  {
                      int p4 = FileDx_1.functionDoubleReadBlock(Table4, offSection, numValue);
                  }
                  break;
              case TypeResults.UZ:
                  // Nothing is read for UZ, so Table4 is left unchanged.
                  break;
              case TypeResults.R:
                  {
                      FileDx_1.functionDoubleReadBlock(Table4, offSection, numValue);
                  }
                  break;
              case TypeResults.Stress:
                  {
                      int p8 = FileDx_1.functionDoubleReadBlock(Table4, offSection, numValue);
                  }
                  break;
              default:

                  break;
          }

        }

        private int LenDataOneSectionTyp45(int index, int _section, TypeResults typeRes)
        {
            double[] x = new double[2];
            double[] header1 = null;
            int offset = 0;
            int idSection = 0;
            bool yes = false;
            // Called on every lookup, so the header is read again for each section.
            ReadNX1(ref header1);
            switch (typeRes)
            {
                case TypeResults.X:
                    offset = 8 * index * 2;
                    FileNx_1.functionDoubleReadBlock(x, offset, 2);
                    // Gives the base x[0] + header1[1] plus section * (numLC * 6 + 1). For
                    // example, with x[0] = 100, header1[1] = 20, section 2 and numLC = 2, the
                    // result is 100 + 20 + 2 + 24 = 146.
                    return (int)(x[0] + header1[1] + _section + _section * numLC * 6);
                case TypeResults.Rx:
                    // Like X, but the index starts at header1[0] and the data base is header1[3].
                    // Only the local header copy is changed.
                    header1[0] = header1[0] + 8 * index * 2;
                    FileNx_1.functionDoubleReadBlock(x, (int)header1[0], 2);
                    return (int)(x[0] + header1[3] + _section + _section * numLC * 6);
                case TypeResults.F:
                case TypeResults.M:
                    {
                        // Record stride in doubles: one id followed by 2 * numLC * 6 values.
                        x[1] = (1 + 2 * numLC * 6);
                        // Moves record by record from header1[7] until the id equals index. An id
                        // of -1 or the end of the file ends the search, and -1 is then returned.
                        do
                        {
                            double[] xx = new double[1];
                            int nRead = FileDx_1.functionDoubleReadBlock(xx, (int)(8d * header1[7]), 1);
                            if (nRead < 1)
                            {
                                break;
                            }

                            idSection = (int)xx[0];
                            yes = (idSection == index);
                            if (!yes)
                            {
                                header1[7] += x[1];
                            }
                        }
                        while (!yes && idSection != -1);
                        // The position just after the matching id, so the read in
                        // GetAllDataSetOneSection starts at the record's values and does not
                        // include the id.
                        x[0] = yes ? header1[7] + 1d : -1d;
                    }
                    break;
                case TypeResults.Us:
                    break;
                case TypeResults.UZ:
                    break;
                case TypeResults.R:
                    break;
                default:
                    break;
            }
            // For Us, UZ, R and other types, x[0] is still 0, so the offset returned is 0.
            return (int)x[0];
        }
}
}
