// Stand-in for the company's REST API: the documents it serves (lease, user manual, maintenance
// document, removal form) are small one-page PDFs written here.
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
            StringBuilder text = new StringBuilder("BT /F1 16 Tf 72 720 Td (" + Escape(title) + ") Tj /F1 11 Tf");
            foreach (string line in lines)
            {
                text.Append(" 0 -20 Td (" + Escape(line) + ") Tj");
            }
            text.Append(" ET");
            string[] objects =
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
                "<< /Length " + text.Length + " >>\nstream\n" + text + "\nendstream"
            };
            StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
            List<int> offsets = new List<int>();
            for (int i = 0; i < objects.Length; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 " + (objects.Length + 1) + "\n0000000000 65535 f \n");
            foreach (int offset in offsets)
            {
                pdf.Append(offset.ToString("D10", CultureInfo.InvariantCulture) + " 00000 n \n");
            }
            pdf.Append("trailer\n<< /Size " + (objects.Length + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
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
