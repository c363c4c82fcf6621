/*
 * Checks the print rules through PrintToPDF: Copy against Original slot filling, default data per
 * slot, draft stamping, pre-printed output and how amounts and check boxes print. Each test reads
 * page text back with PdfPig and counts words with the helpers imported from PrintJobTests.
 */
using System.Collections.Generic;
using System.Linq;
using UglyToad.PdfPig;
using WelmeTixData.Forms2026;
using WelmeTixInterfaces;
using Xunit;
using static LanviLor.Forms2026.Tests.PrintJobTests;

namespace LanviLor.Forms2026.Tests
{
    /// <summary>
    /// The rules that the print jobs rest on: form kind, default data, print type, draft and the
    /// values of the boxes.
    /// </summary>
    public class PrintRuleTests
    {
        private static List<string> PrintToPDF(IPrint printer, List<object> forms, PrintParameters parameters)
        {
            return PageTexts(printer.PrintToPDF(forms, parameters));
        }

        private static List<FieldData> Voided()
        {
            // One default for each of the two slots, with the slot number after "#", so a page's
            // count of "VOIDED" shows how many of its slots took defaults.
            return new List<FieldData>
            {
                new FieldData { Name = "Void#1", Value = "VOIDED" },
                new FieldData { Name = "Void#2", Value = "VOIDED" },
            };
        }

        [Fact]
        public void Copy_RepeatsEachRecipientAndTheDefaultsInEverySlotOfItsOwnPage()
        {
            var parameters = new PrintParameters { FormKind = PrintParameters.FormKindEnum.Copy, DefaultData = Voided() };

            var texts = PrintToPDF(new Print_5111_1099MISC_2026_CopyB_Output(), ThreeForms(), parameters);

            // Copy gives each of the three recipients a page of its own.
            Assert.Equal(3, texts.Count);
            for (int page = 0; page < 3; page++)
            {
                // This page's recipient appears twice, once in each slot, and the other two
                // recipients not at all.
                Assert.All(Names, name => Assert.Equal(name == Names[page] ? 2 : 0, Count(texts[page], name)));
                Assert.Equal(2, Count(texts[page], "VOIDED"));
            }
        }

        [Fact]
        public void Original_PutsRecipientsAndTheirDefaultsInSlotsInTurn()
        {
            var parameters = new PrintParameters { FormKind = PrintParameters.FormKindEnum.Original, DefaultData = Voided() };

            var pdf = new Print_5111_1099MISC_2026_CopyB_Output().PrintToPDF(ThreeForms(), parameters);

            using (var document = PdfDocument.Open(pdf))
            {
                var pages = document.GetPages().ToList();
                Assert.Equal(2, pages.Count);
                // Under Original the first two recipients share page 1 and the third one starts
                // page 2.
                Assert.Equal(new[] { 1, 1, 0 }, Names.Select(name => Count(pages[0].Text, name)));
                Assert.Equal(new[] { 0, 0, 1 }, Names.Select(name => Count(pages[1].Text, name)));
                // The second page starts again at slot 1, the upper half, and as it has no form in
                // slot 2 it takes only the slot 1 default.
                Assert.True(pages[1].GetWords().Single(word => word.Text == Names[2]).BoundingBox.Bottom > pages[1].Height / 2);
                Assert.Equal(2, Count(pages[0].Text, "VOIDED"));
                Assert.Equal(1, Count(pages[1].Text, "VOIDED"));
            }
        }

        [Fact]
        public void IsDraft_StampsDraftOnEveryPage()
        {
            var printer = new Print_1099MISC_2026_Copy1_Output();

            var draft = PrintToPDF(printer, ThreeForms(), new PrintParameters { IsDraft = true });
            // The same instance prints both jobs, so no DRAFT in the second result also shows that
            // no draft setting carries over from the first call.
            var final = PrintToPDF(printer, ThreeForms(), new PrintParameters { IsDraft = false });

            Assert.All(draft, text => Assert.Contains("DRAFT", text));
            Assert.All(final, text => Assert.DoesNotContain("DRAFT", text));
        }

        [Fact]
        public void PrePrinted_PrintsTheValuesWithoutTheForm()
        {
            var printer = new Print_5110_1099MISC_2026_CopyA_Output();

            var prePrinted = PrintToPDF(printer, ThreeForms(), new PrintParameters { PrintType = PrintParameters.PrintTypeEnum.PrePrinted });
            var digital = PrintToPDF(printer, ThreeForms(), new PrintParameters { PrintType = PrintParameters.PrintTypeEnum.Digital });

            // The form's own title is missing from the pre-printed page, while the recipient's
            // value is still there.
            Assert.DoesNotContain("Form 1099-MISC 2026", prePrinted[0]);
            Assert.Contains("Alvarez", prePrinted[0]);
            Assert.Contains("Form 1099-MISC 2026", digital[0]);
        }

        [Fact]
        public void Boxes_PrintAmountsAndChecks_AndLeaveZeroBlank()
        {
            // Rents of 0 must print nothing; 1234.5 prints as "1,234.50" through N2 with the
            // invariant culture; a true DirectSales prints "X".
            var forms = new List<object>
            {
                new _1099_MISC { Rents = 0, Royalties = 1234.5m, DirectSales = true },
                new _1099_MISC { Rents = 0, DirectSales = false },
            };

            // Copy1 puts three forms on three pages, so each of these two forms gets a page of its
            // own and texts[1] belongs to the second form.
            var texts = PrintToPDF(new Print_1099MISC_2026_Copy1_Output(), forms, new PrintParameters());

            Assert.Contains("1,234.50", texts[0]);
            Assert.Contains("X", texts[0]);
            Assert.DoesNotContain("0.00", texts[0]);
            // Under the default PrePrinted type the form's own text is expected to be missing, so
            // an "X" here would have to come from a checked box.
            Assert.DoesNotContain("X", texts[1]);
        }

        [Fact]
        public void CopyBBacker_UnderCopy_CarriesNoRecipientData()
        {
            var parameters = new PrintParameters { FormKind = PrintParameters.FormKindEnum.Copy, PrintType = PrintParameters.PrintTypeEnum.Digital };

            var texts = PrintToPDF(new Print_5111_1099MISC_2026_Backer(), ThreeForms(), parameters);

            // Under Copy the backer still gives a page for each form, but only the instructions
            // and none of the names.
            Assert.Equal(3, texts.Count);
            Assert.All(texts, text => Assert.Contains("Instructions for Recipient", text));
            Assert.All(Names, name => Assert.Equal(0, Count(string.Concat(texts), name)));
        }
    }
}
