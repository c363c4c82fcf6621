// Stand-in for the host program's SDK (WelmeTixCode): fills a one-page PDF template, page by page.
// The PDF work is handed on to iTextSharp.LGPLv2.Core.
using System.Collections.Generic;
using iTextSharp.text;
using iTextSharp.text.pdf;
using WelmeTixInterfaces;

namespace WelmeTixCode
{
    public class Generate
    {
        private readonly byte[] template;
        private readonly bool isDraft;
        private readonly bool digital;
        /// <summary>
        /// One finished PDF a page, in the order of the ApplyDataToPage calls.
        /// </summary>
        private readonly List<byte[]> pages = new List<byte[]>();

        /// <summary>
        /// digital: the whole form prints. Otherwise only the values print, for paper that already
        /// carries the form. isDraft stamps "DRAFT" across every page.
        /// </summary>
        public Generate(System.IO.Stream template, bool isDraft, bool digital)
        {
            var buffer = new System.IO.MemoryStream();
            template.CopyTo(buffer);
            this.template = buffer.ToArray();
            this.isDraft = isDraft;
            this.digital = digital;
        }

        /// <summary>
        /// Adds one page: a fresh copy of the template page with each field that the data names
        /// set to its value, then flattened. Names the template lacks are passed over.
        /// </summary>
        public void ApplyDataToPage(List<FieldData> data)
        {
            var reader = new PdfReader(template);
            if (!digital)
            {
                // The template's own drawing and text are left out, so only the values print.
                reader.GetPageN(1).Remove(PdfName.Contents);
            }
            var output = new System.IO.MemoryStream();
            var stamper = new PdfStamper(reader, output);
            foreach (var field in data)
            {
                // A value that was never set prints as an empty field.
                stamper.AcroFields.SetField(field.Name, field.Value ?? "");
            }
            stamper.FormFlattening = true;
            if (isDraft)
            {
                var size = reader.GetPageSize(1);
                var over = stamper.GetOverContent(1);
                over.BeginText();
                over.SetFontAndSize(BaseFont.CreateFont(), 96);
                over.ShowTextAligned(Element.ALIGN_CENTER, "DRAFT", size.Width / 2, size.Height / 2, 45);
                over.EndText();
            }
            stamper.Close();
            pages.Add(output.ToArray());
        }

        /// <summary>
        /// Writes all pages, in order, as one PDF.
        /// </summary>
        public void Save(string path)
        {
            using (var file = new System.IO.FileStream(path, System.IO.FileMode.Create))
            {
                var document = new Document();
                var copy = new PdfCopy(document, file);
                document.Open();
                foreach (var page in pages)
                {
                    var reader = new PdfReader(page);
                    // The page is flattened: its empty form would be copied as a broken reference.
                    reader.Catalog.Remove(PdfName.Acroform);
                    copy.AddPage(copy.GetImportedPage(reader, 1));
                }
                document.Close();
            }
        }

        /// <summary>
        /// Writes each page as its own PDF under the temp folder and returns the paths in page
        /// order.
        /// </summary>
        public List<string> SaveToFiles()
        {
            var files = new List<string>();
            foreach (var page in pages)
            {
                string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName() + ".pdf");
                System.IO.File.WriteAllBytes(path, page);
                files.Add(path);
            }
            return files;
        }
    }
}
