// A stand-in for the outside spreadsheet library: only the members that MainForm calls,
// loading workbooks by handing on to ExcelDataReader.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using ExcelDataReader;
using ExcelDataReader.Exceptions;

namespace Bytescout.Spreadsheet
{
    public enum CacheType
    {
        Memory
    }

    public class SpreadsheetProtectionPasswordRequired : Exception
    {
        public SpreadsheetProtectionPasswordRequired(Exception inner)
            : base("The document is protected by a password.", inner)
        {
        }
    }

    public class Spreadsheet : IDisposable
    {
        public string RegistrationName { get; set; }
        public string RegistrationKey { get; set; }
        public List<Worksheet> Worksheets { get; private set; }

        public Spreadsheet()
        {
            Worksheets = new List<Worksheet>();
        }

        public void LoadFromFile(string fileName)
        {
            LoadFromFile(fileName, CacheType.Memory, null, null, null);
        }

        // delimiter and encoding are for text files, which this stand-in does not read
        public void LoadFromFile(string fileName, CacheType cacheType, string delimiter, Encoding encoding, string password)
        {
            List<Worksheet> worksheets = new List<Worksheet>();

            try
            {
                using (FileStream stream = File.OpenRead(fileName))
                using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream, new ExcelReaderConfiguration { Password = password }))
                {
                    do
                    {
                        Worksheet worksheet = new Worksheet(reader.Name);
                        while (reader.Read())
                        {
                            object[] values = new object[reader.FieldCount];
                            for (int col = 0; col < values.Length; col++)
                            {
                                values[col] = reader.GetValue(col);
                                if (values[col] != null && col > worksheet.NotEmptyColumnMax)
                                    worksheet.NotEmptyColumnMax = col;
                            }
                            worksheet.Rows.Add(values);
                        }
                        worksheets.Add(worksheet);
                    }
                    while (reader.NextResult());
                }
            }
            catch (InvalidPasswordException ex)
            {
                throw new SpreadsheetProtectionPasswordRequired(ex);
            }

            Worksheets = worksheets;
        }

        public void Dispose()
        {
            Worksheets.Clear();
        }
    }

    public class Worksheet
    {
        public string Name { get; private set; }
        public List<object[]> Rows { get; private set; }
        public ColumnCollection Columns { get; private set; }

        public Worksheet(string name)
        {
            Name = name;
            Rows = new List<object[]>();
            Columns = new ColumnCollection();
            NotEmptyColumnMax = -1;
        }

        // the index of the last column that holds a value, found while the rows are read
        public int NotEmptyColumnMax { get; internal set; }
    }

    public class ColumnCollection
    {
        private readonly Dictionary<int, Column> _columns = new Dictionary<int, Column>();

        public Column this[int index]
        {
            get
            {
                Column column;
                if (!_columns.TryGetValue(index, out column))
                    _columns[index] = column = new Column();
                return column;
            }
        }
    }

    public class Column
    {
        public uint Width { get; set; }
    }
}
