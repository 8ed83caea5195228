/*
 * Reads stirrups-group data for a data type from a file named from the element catalog and the
 * type's label. The constructor loads the file's index of group id to file position with an
 * Int64BlockReader, closes it, and then opens the same file as a FloatBlockFile. ReadGroups uses
 * that index to read one group's floats and turn them into a DataStirrupsGroup. If the file cannot
 * be opened, the index stays empty and the float file is never created, so ReadGroups returns
 * empty lists.
 */
using SyneLin.DRDesign;
using GALVENO.Results;
using AnalysisModel;
using System.Collections.Generic;
using Singletons;

namespace SyneLin.DRDesignCalculator.Result
{ 
	public class DataGroupReader : DataReader
    {
        private readonly DataType _dataType;
        /// <summary>
        /// Maps each group id to the offset of its float record in the file; it is filled once by
        /// ReadFromFile.
        /// </summary>
        private Dictionary<int, long> _buffer;
        private FloatBlockFile _file;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataGroupReader"/> class.
        /// </summary>
        /// <param name="dataType">Type of the data.</param>
        /// <param name="analysisModel">The analysis model.</param>
        public DataGroupReader(DataType dataType, IAnalysisModel analysisModel) 
        {
            _dataType = dataType;
            ReadFromFile(analysisModel);
        }

        private void ReadFromFile(IAnalysisModel analysisModel)
        {
            _buffer = new Dictionary<int, long>();
            Int64BlockReader reader = new Int64BlockReader();
            // On failure the method returns here, so _buffer stays empty and _file stays null.
            if (!Open(reader, GetFileName(analysisModel.ElmCatalog, DataTypeLabels.GetLabel(_dataType))))
            {
                return;
            }
            long[] indexBuffer = new long[3];
            int offset = 0;
            // The first long of the header is the group count, and the offset then moves past that
            // one long only.
            int bytesRead = reader.ReadToBuffer(indexBuffer, offset, 2);
            long groupCount = indexBuffer[0];
            offset += 8;
            // Each index entry is two longs, a group id and a file position, so the offset grows
            // by 16 per entry. A repeated group id makes Dictionary.Add throw.
            for (int i = 0; i < groupCount; i++)
            {
                bytesRead = reader.ReadToBuffer(indexBuffer, offset, 2);
                int groupId = (int)(indexBuffer[0]);
                long filePos = indexBuffer[1];
                offset += 8;
                offset += 8;
                _buffer.Add(groupId, filePos);
            }
            reader.Close();
            _file = new FloatBlockFile();
            Open(_file, GetFileName(analysisModel.ElmCatalog, DataTypeLabels.GetLabel(_dataType)), false);
        }

        /// <summary>
        /// Gets the data groups.
        /// </summary>
        /// <param name="groupId">The identifier.</param>
        /// <returns></returns>
        internal IList<DataGroup> ReadGroups(int groupId)
        {
            int valueCount = 0;
            // Only stirrups groups are supported, and each stores six floats: the begin and end
            // points as x, y, z.
            if (_dataType == DataType.StirrupsGroup)
            {
                valueCount = 6;
            }
            else
            {
                throw new System.NotSupportedException("_dataType");
            }
            IList<DataGroup> groups = new List<DataGroup>();

            long index;
            // An unknown id, or an index that could not be loaded, gives an empty list. The list
            // never holds more than one group.
            if (_buffer.TryGetValue(groupId, out index))
            {
                int offset = (int)index;
                float[] buffer = new float[valueCount];
                var result = _file.Read(buffer, offset, valueCount);
                DataGroup dataGroup = null;
                if (_dataType == DataType.StirrupsGroup)
                {
                    dataGroup = new DataStirrupsGroup(groupId);
                }
                else
                {
                    throw new System.NotSupportedException("_dataType");
                }
                // SetValues throws unless the buffer length matches the group's value count, which
                // is 6 here.
                dataGroup.SetValues(buffer);
                groups.Add(dataGroup);
            }
            return groups;
        }


        protected override void Disposing()
        {
            if (_file != null)
            {
                _file.Dispose();
                // Nulling the field makes a second Disposing call do nothing.
                _file = null;
            }
        }

        protected override void Closing()
        {
            // The null check covers the case where the file could not be opened in ReadFromFile.
            _file?.Close();
        }
    }
}
