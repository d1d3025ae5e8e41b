// Stand-in for the legacy reporting program WT-Reporting: exports the records of the ID list as xls (HTML table), pdf or html.
using System.Data;
using System.Globalization;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using GalviDex.Base;

namespace ReportingApp
{
    internal static class Program
    {
        /// <summary>
        /// Arguments as the IPC server passes them: /id:IDList /location:"…" /direct:"template.mrt" /export:"file.ext" …
        /// </summary>
        private static int Main(string[] args)
        {
            var options = args.Select(a => Regex.Match(a, "^/([^:]+):(.*)$")).Where(m => m.Success)
                .ToDictionary(m => m.Groups[1].Value.ToLowerInvariant(), m => m.Groups[2].Value.Trim('"'));
            var export = options["export"];
            var title = $"{Path.GetFileNameWithoutExtension(options["direct"])} ({(options.TryGetValue("location", out var l) ? l : "")})";
            var table = Records(options["user"]);
            var content = Path.GetExtension(export).ToLowerInvariant() == ".pdf" ? Pdf(title, table) : Encoding.UTF8.GetBytes(Html(title, table));
            File.WriteAllBytes(export, content);
            return 0;
        }

        /// <summary>
        /// The Actions rows whose numbers the caller put into WTDIDList for this user.
        /// </summary>
        private static DataTable Records(string userName)
        {
            using (var dataSet = WTDataProvider.GetInstance().OpenDataset(
                       "SELECT a.* FROM Actions a WHERE a.Nr IN (SELECT l.ID FROM WTDIDList l JOIN AppUsers u ON u.AppUserId = l.AppUserId WHERE u.Name = @Name) ORDER BY a.Nr",
                       new[] { new QueryParametersDefinition("@Name", null, DbType.String, 50, userName, false) }))
                return dataSet.DataSet.Tables[WTDataSet.TableName];
        }

        private static string Html(string title, DataTable table)
        {
            var html = new StringBuilder($"<html><head><meta charset=\"utf-8\"><title>{WebUtility.HtmlEncode(title)}</title></head><body><h1>{WebUtility.HtmlEncode(title)}</h1><table border=\"1\"><tr>");
            foreach (DataColumn column in table.Columns) html.Append($"<th>{WebUtility.HtmlEncode(column.ColumnName)}</th>");
            html.Append("</tr>");
            foreach (DataRow row in table.Rows)
                html.Append("<tr>").Append(string.Concat(row.ItemArray.Select(v => $"<td>{WebUtility.HtmlEncode(Text(v))}</td>"))).Append("</tr>");
            return html.Append("</table></body></html>").ToString();
        }

        /// <summary>
        /// One PDF page per 50 lines: the title, the column names, then one line per record.
        /// </summary>
        private static byte[] Pdf(string title, DataTable table)
        {
            var lines = new[] { title, string.Join(" | ", table.Columns.Cast<DataColumn>().Select(c => c.ColumnName)) }
                .Concat(table.Rows.Cast<DataRow>().Select(r => string.Join(" | ", r.ItemArray.Select(Text)))).ToList();
            var pages = Enumerable.Range(0, (lines.Count + 49) / 50).Select(p => lines.Skip(p * 50).Take(50).ToList()).ToList();
            var objects = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>", null, "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>" };
            var kids = new List<string>();
            foreach (var page in pages)
            {
                var stream = new StringBuilder("BT /F1 9 Tf 12 TL 40 800 Td\n");
                foreach (var line in page) stream.Append('(').Append(line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") Tj T*\n");
                stream.Append("ET");
                objects.Add($"<< /Length {Latin1.GetByteCount(stream.ToString())} >>\nstream\n{stream}\nendstream");
                objects.Add($"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents {objects.Count} 0 R >>");
                kids.Add($"{objects.Count} 0 R");
            }
            objects[1] = $"<< /Type /Pages /Kids [{string.Join(" ", kids)}] /Count {kids.Count} >>";
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (var i = 0; i < objects.Count; i++)
            {
                offsets.Add(Latin1.GetByteCount(pdf.ToString()));
                pdf.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
            }
            var xref = Latin1.GetByteCount(pdf.ToString());
            pdf.Append($"xref\n0 {objects.Count + 1}\n0000000000 65535 f \n");
            foreach (var offset in offsets) pdf.Append($"{offset:D10} 00000 n \n");
            pdf.Append($"trailer\n<< /Size {objects.Count + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            return Latin1.GetBytes(pdf.ToString());
        }

        private static readonly Encoding Latin1 = Encoding.GetEncoding(1252);

        private static string Text(object value) => Convert.ToString(value, CultureInfo.InvariantCulture);
    }
}
