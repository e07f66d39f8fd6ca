// Stand-in for the company's REST API: the documents it serves (lease, user manual, maintenance
// document, removal form) are small PDFs of US Letter pages (612x792) written here; the lease has two.
using System.Globalization;
using System.Text;

namespace FenlanexApi
{
    public static class Pdf
    {
        /// <summary>
        /// A valid one-page PDF showing a title and a few lines of text (ASCII).
        /// </summary>
        public static byte[] Make(string title, params string[] lines)
        {
            return Make(new[] { new[] { title }.Concat(lines).ToArray() });
        }

        /// <summary>
        /// A valid PDF of US Letter pages, each showing its first line as a title and the rest as text (ASCII).
        /// </summary>
        public static byte[] Make(string[][] pages)
        {
            List<string> objects = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [" + string.Join(" ", pages.Select((p, i) => (4 + 2 * i) + " 0 R")) + "] /Count " + pages.Length + " >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>"
            };
            foreach (string[] page in pages)
            {
                StringBuilder text = new StringBuilder("BT /F1 16 Tf 72 720 Td (" + Escape(page[0]) + ") Tj /F1 11 Tf");
                foreach (string line in page.Skip(1))
                {
                    text.Append(" 0 -20 Td (" + Escape(line) + ") Tj");
                }
                text.Append(" ET");
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (objects.Count + 2) + " 0 R >>");
                objects.Add("<< /Length " + text.Length + " >>\nstream\n" + text + "\nendstream");
            }
            StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
            List<int> offsets = new List<int>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
            foreach (int offset in offsets)
            {
                pdf.Append(offset.ToString("D10", CultureInfo.InvariantCulture) + " 00000 n \n");
            }
            pdf.Append("trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            return Encoding.ASCII.GetBytes(pdf.ToString());
        }

        static string Escape(string value)
        {
            StringBuilder escaped = new StringBuilder();
            foreach (char c in value ?? string.Empty)
            {
                if (c == '(' || c == ')' || c == '\\')
                {
                    escaped.Append('\\');
                }
                escaped.Append(c < 128 ? c : '?');
            }
            return escaped.ToString();
        }
    }
}
