// Stand-in for the host program's SDK (WelmeTixCode): a printer stand-in, since there is no printer
// here. It "prints" each file into a folder: PRINTER_DIR, else "printer" under the temp folder.
using System;
using System.Collections.Generic;
using System.Drawing;
using iTextSharp.text.pdf;

namespace WelmeTixCode
{
    public class Render
    {
        private readonly List<string> files;
        private readonly PointF offset;
        private readonly SizeF sizeOffset;

        /// <summary>
        /// offset moves each page (points, X right, Y up); sizeOffset grows it by its Width and
        /// Height in points.
        /// </summary>
        public Render(List<string> files, PointF offset, SizeF sizeOffset)
        {
            this.files = files;
            this.offset = offset;
            this.sizeOffset = sizeOffset;
        }

        /// <summary>
        /// Prints the files in order, each as printed-N.pdf, N counting on from what the printer
        /// folder holds, and writes one line "printed PATH" a file.
        /// </summary>
        public void PrintPdf()
        {
            string folder = Environment.GetEnvironmentVariable("PRINTER_DIR");
            if (string.IsNullOrEmpty(folder))
            {
                folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "printer");
            }
            System.IO.Directory.CreateDirectory(folder);
            int number = System.IO.Directory.GetFiles(folder, "printed-*.pdf").Length;
            foreach (var file in files)
            {
                number++;
                string path = System.IO.Path.Combine(folder, "printed-" + number + ".pdf");
                var reader = new PdfReader(file);
                using (var output = new System.IO.FileStream(path, System.IO.FileMode.Create))
                {
                    var document = new iTextSharp.text.Document();
                    var writer = PdfWriter.GetInstance(document, output);
                    for (int i = 1; i <= reader.NumberOfPages; i++)
                    {
                        var size = reader.GetPageSize(i);
                        document.SetPageSize(size);
                        if (i == 1) document.Open(); else document.NewPage();
                        float scaleX = (size.Width + sizeOffset.Width) / size.Width;
                        float scaleY = (size.Height + sizeOffset.Height) / size.Height;
                        writer.DirectContent.AddTemplate(writer.GetImportedPage(reader, i), scaleX, 0, 0, scaleY, offset.X, offset.Y);
                    }
                    document.Close();
                }
                reader.Close();
                Console.WriteLine("printed " + path);
            }
        }
    }
}
