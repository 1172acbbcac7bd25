// Stand-in for the Excel reader plug-in (namespace Excel: ExcelReaderFactory, IExcelDataReader), handing on to the
// NuGet package ExcelDataReader 3.9.0: AsDataSet gives one DataTable per sheet, named after it, columns Column0..
// (object values, DBNull for empty cells), one DataRow per sheet row, empty rows included.
using System;
using System.Data;
using System.IO;
using System.Text;

namespace Excel
{
    public interface IExcelDataReader
    {
        DataSet AsDataSet();
    }

    public static class ExcelReaderFactory
    {
        // ExcelDataReader needs the legacy code pages (e.g. 1252) for some files; they are in the framework.
        static ExcelReaderFactory() => Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

        /// <summary>A reader of an .xlsx stream; the stream is closed once AsDataSet has read it.</summary>
        public static IExcelDataReader CreateOpenXmlReader(Stream fileStream)
            => new Reader(ExcelDataReader.ExcelReaderFactory.CreateOpenXmlReader(fileStream));

        class Reader : IExcelDataReader
        {
            ExcelDataReader.IExcelDataReader inner;
            DataSet result;

            public Reader(ExcelDataReader.IExcelDataReader inner) { this.inner = inner; }

            public DataSet AsDataSet()
            {
                if (result != null) return result;
                result = new DataSet();
                using (inner)
                {
                    do
                    {
                        var table = new DataTable(inner.Name);
                        while (inner.Read())
                        {
                            while (table.Columns.Count < inner.FieldCount) table.Columns.Add("Column" + table.Columns.Count, typeof(object));
                            var row = table.NewRow();
                            for (int i = 0; i < inner.FieldCount; i++) row[i] = inner.GetValue(i) ?? DBNull.Value;
                            table.Rows.Add(row);
                        }
                        result.Tables.Add(table);
                    } while (inner.NextResult());
                }
                inner = null;
                return result;
            }
        }
    }
}
