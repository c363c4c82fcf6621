/*
 * Runs each of the eight print classes the way the host does, created through Activator and called
 * only through IPrint or IPhysicalPrint, and checks the results by reading the PDFs back with
 * PdfPig. It checks which inputs are kept, the error when no 1099-MISC is given, page counts, and
 * where each recipient's name appears. Names, ThreeForms, PageTexts and Count are public and
 * static, so PrintRuleTests imports them with using static.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanviLor.Forms2026;
using UglyToad.PdfPig;
using WelmeTixData.Forms2026;
using WelmeTixInterfaces;
using WelmeTixInterfaces.Forms2026;
using Xunit;

namespace LanviLor.Forms2026.Tests
{
    /// <summary>
    /// Each print class as the host calls it. The only tests that set PRINTER_DIR, so they run one
    /// after another in this class.
    /// </summary>
    public class PrintJobTests
    {
        /// <summary>
        /// Count finds names as plain substrings, so no name may occur inside another and each
        /// count is of that recipient alone.
        /// </summary>
        public static readonly string[] Names = { "Alvarez", "Brennan", "Castillo" };

        /// <summary>
        /// The eight print classes, each with the number of pages that three forms take.
        /// </summary>
        public static TheoryData<Type, int> Classes => new TheoryData<Type, int>
        {
            { typeof(Print_5110_1099MISC_2026_CopyA_Output), 2 },
            { typeof(Print_5111_1099MISC_2026_CopyB_Output), 2 },
            { typeof(Print_5112_1099MISC_2026_Copy2_1_Output), 2 },
            { typeof(Print_1099_MISC_CopyB_Copy2_WthInstrctns_2026), 2 },
            { typeof(Print_5111_1099MISC_2026_Backer), 3 },
            { typeof(Print_1099MISC_2026_Copy2_Output), 3 },
            { typeof(Print_1099MISC_2026_Copy1_Output), 3 },
            { typeof(Print_1099MISC_2026_Backer_FrVwing), 3 },
        };

        /// <summary>
        /// Cuts each Classes row down to its Type, for theories that take no page count.
        /// </summary>
        public static IEnumerable<object[]> Types => Classes.Select(row => new[] { row[0] });

        public static List<object> ThreeForms()
        {
            // Each form has only a name and box 1 set, so every other box prints empty.
            return Names.Select(name => (object)new _1099_MISC { RecipientName = name, Rents = 100 }).ToList();
        }

        /// <summary>
        /// The text of each page of a PDF.
        /// </summary>
        public static List<string> PageTexts(System.IO.Stream pdf)
        {
            using (var document = PdfDocument.Open(pdf))
            {
                // ToList reads every page's text while the document is still open, before using
                // disposes it.
                return document.GetPages().Select(page => page.Text).ToList();
            }
        }

        public static int Count(string text, string word)
        {
            // Counts non-overlapping hits from the length that removing them takes away: in
            // "Alvarez x Alvarez", 17 characters become 3, so (17 - 3) / 7 = 2. The word must not
            // be empty, since string.Replace rejects an empty old value.
            return (text.Length - text.Replace(word, "").Length) / word.Length;
        }

        [Theory]
        [MemberData(nameof(Types))]
        public void ExtractOperableItems_KeepsThe1099MiscItemsInOrder(Type type)
        {
            // dynamic because ExtractOperableItems belongs to neither interface, so it is found by
            // name at run time and must be public.
            dynamic printer = Activator.CreateInstance(type);
            var first = new _1099_MISC();
            var second = new _1099_MISC();

            List<I_1099_MISC> kept = printer.ExtractOperableItems(new List<object> { "text", first, 42, second });

            // _1099_MISC does not override Equals, so this expects the same two instances in their
            // order, not copies.
            Assert.Equal(new I_1099_MISC[] { first, second }, kept);
        }

        [Theory]
        [MemberData(nameof(Types))]
        public void PrintToPDFAndPrint_WithNo1099Misc_Throw(Type type)
        {
            var printer = Activator.CreateInstance(type);
            var forms = new List<object> { "text", 42 };

            // Assert.Throws wants exactly Exception; a derived exception type would fail the test.
            var toPdf = Assert.Throws<Exception>(() => ((IPrint)printer).PrintToPDF(forms, new PrintParameters()));
            var print = Assert.Throws<Exception>(() => ((IPhysicalPrint)printer).Print(forms, new PrintParameters()));

            Assert.Equal("No printable forms found", toPdf.Message);
            Assert.Equal("No printable forms found", print.Message);
        }

        [Theory]
        [MemberData(nameof(Classes))]
        public void PrintToPDF_PutsEachRecipientOnThePages(Type type, int pages)
        {
            var printer = (IPrint)Activator.CreateInstance(type);
            // FormKind keeps its default, Original, the enum's first member.
            var parameters = new PrintParameters { PrintType = PrintParameters.PrintTypeEnum.Digital };

            var texts = PageTexts(printer.PrintToPDF(ThreeForms(), parameters));

            Assert.Equal(pages, texts.Count);
            // The Copy B backer carries instructions only.
            int expected = type == typeof(Print_5111_1099MISC_2026_Backer) ? 0 : 1;
            // Joining the pages counts each name over the whole PDF, wherever it falls.
            Assert.All(Names, name => Assert.Equal(expected, Count(string.Concat(texts), name)));
        }

        [Theory]
        [MemberData(nameof(Classes))]
        public void Print_SendsEveryPageToThePrinter(Type type, int pages)
        {
            // A fresh, empty folder, so every printed-*.pdf found afterwards comes from this call.
            string folder = System.IO.Directory.CreateTempSubdirectory().FullName;
            Environment.SetEnvironmentVariable("PRINTER_DIR", folder);
            var printer = (IPhysicalPrint)Activator.CreateInstance(type);

            printer.Print(ThreeForms(), new PrintParameters());

            var printed = System.IO.Directory.GetFiles(folder, "printed-*.pdf");
            // Summing pages over all printed files holds whether the pages arrive as one file or
            // as several.
            Assert.Equal(pages, printed.Sum(file =>
            {
                using (var document = PdfDocument.Open(file))
                {
                    return document.NumberOfPages;
                }
            }));
        }
    }
}
