/*
 * Prints 2026 1099-MISC records onto one of four templates embedded in the assembly, either
 * returning the filled PDF as a stream or sending it to a printer. The four classes differ only in
 * their attributes, resource name and template file name, and their methods are identical. In each
 * class, ExtractOperableItems picks out the records, ToFieldData turns each record into a field
 * list, and FillFormsData lays those lists out two to a page. The pages are then applied one by
 * one to a Generate object built from the template. PrintToPDF saves the result through a temp
 * file into memory, while Print saves it to files and hands them to Render.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using WelmeTixData;
using WelmeTixInterfaces;
using WelmeTixInterfaces.Forms2026;

namespace LanviLor.Forms2026
{
    #region Print_5110_1099MISC_2026_CopyA_Output

    /// <summary>
    /// The attributes tag the class with a form type, a year and a template file name; the class
    /// itself reads none of them and loads its template through RESOURCE_NAME instead.
    /// </summary>
    [FormType("1099-MISC")]
    [FormYear(2026)]
    [Print("5110-1099MISC-2026-CopyA-Output.pdf")]
    public class Print_5110_1099MISC_2026_CopyA_Output : IPrint, IPhysicalPrint
    {
        /// <summary>
        /// Manifest resource name passed to GetManifestResourceStream; it must match the embedded
        /// template exactly, otherwise that call returns null instead of a stream and Generate
        /// receives no template.
        /// </summary>
        public const string RESOURCE_NAME = "a2c01a06-0775-4463-bbe9-2466eba3872c";
        /// <summary>
        /// Slots per printed page; FillFormsData uses it both as the number of copies of one
        /// recipient and as the number of different recipients sharing a page.
        /// </summary>
        public const int FORMS_PER_PAGE = 2;

        /// <summary>
        /// Keeps only the objects whose runtime type implements I_1099_MISC, in their original
        /// order; anything else in the list is dropped without error. Both printing methods call
        /// this first.
        /// </summary>
        public List<I_1099_MISC> ExtractOperableItems(List<object> objects)
        {
            return objects.Where(q => typeof(I_1099_MISC).IsAssignableFrom(q.GetType())).Select(q => (I_1099_MISC)q).ToList();
        }

        /// <summary>
        /// Builds the filled PDF and returns it as an in-memory stream positioned at its start; no
        /// temp file remains once the method returns.
        /// </summary>
        public System.IO.Stream PrintToPDF(List<object> forms, PrintParameters parameters)
        {
            var operables = ExtractOperableItems(forms);
            // Input with no 1099-MISC records fails here, before the template is opened, so the
            // caller gets an exception rather than an empty PDF.
            if (operables.Count == 0) throw new Exception("No printable forms found");
            var allData = new List<List<FieldData>>();
            foreach (var f in operables)
            {
                // ToFieldData is called on the concrete _1099_MISC class, so each record is
                // expected to be an instance of that class rather than some other I_1099_MISC
                // implementation.
                var r = f as WelmeTixData.Forms2026._1099_MISC;
                var data = r.ToFieldData();
                // allData holds one field list per record, in the filtered input order, and the
                // page order follows from it.
                allData.Add(data);
            }

            // A FormKind of Copy selects the layout that repeats one recipient in every slot of
            // its own page; any other kind packs different recipients into the slots of a shared
            // page. DefaultData is merged into the pages in both layouts.
            var pagesData = FillFormsData(allData, FORMS_PER_PAGE, parameters.FormKind == PrintParameters.FormKindEnum.Copy, parameters.DefaultData);
            var thisAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            var resource = thisAssembly.GetManifestResourceStream(RESOURCE_NAME);
            // The draft flag and whether PrintType is Digital are passed to Generate together with
            // the template stream.
            var pdf = new WelmeTixCode.Generate(resource, parameters.IsDraft, parameters.PrintType == PrintParameters.PrintTypeEnum.Digital);
            // Pages are applied in the order FillFormsData produced them, one ApplyDataToPage call
            // per page.
            foreach (var page in pagesData)
            {
                pdf.ApplyDataToPage(page);
            }
            // GetTempFileName creates an empty file with a unique name. Save writes the PDF into
            // it, the bytes are copied into memory, and the file is deleted, so only the
            // MemoryStream outlives the call.
            string tempPath = System.IO.Path.GetTempFileName();
            pdf.Save(tempPath);
            var memStream = new System.IO.MemoryStream(System.IO.File.ReadAllBytes(tempPath));
            // Setting the position to zero makes the caller read the PDF from its first byte.
            memStream.Position = 0;
            System.IO.File.Delete(tempPath);
            return memStream;
        }

        /// <summary>
        /// Prepares the data exactly as PrintToPDF does, but sends the result to a printer instead
        /// of returning it.
        /// </summary>
        public void Print(List<object> forms, PrintParameters parameters)
        {
            var operables = ExtractOperableItems(forms);
            if (operables.Count == 0) throw new Exception("No printable forms found");
            var allData = new List<List<FieldData>>();
            foreach (var f in operables)
            {
                var r = f as WelmeTixData.Forms2026._1099_MISC;
                var data = r.ToFieldData();
                allData.Add(data);
            }

            var pagesData = FillFormsData(allData, FORMS_PER_PAGE, parameters.FormKind == PrintParameters.FormKindEnum.Copy, parameters.DefaultData);
            var thisAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            var resource = thisAssembly.GetManifestResourceStream(RESOURCE_NAME);
           
            WelmeTixCode.Generate pdf = new WelmeTixCode.Generate(resource, parameters.IsDraft, parameters.PrintType == PrintParameters.PrintTypeEnum.Digital);
            foreach (var page in pagesData)
            {
                pdf.ApplyDataToPage(page);
            }
            // SaveToFiles writes the filled document out. The resulting files go to Render
            // together with the pre-printed offset and size offset from the parameters, and
            // PrintPdf then prints them.
            var files = pdf.SaveToFiles();
            WelmeTixCode.Render renderer = new WelmeTixCode.Render(files, parameters.PrePrintedOffset, parameters.PrePrintedSizeOffset);
            renderer.PrintPdf();
        }

        /// <summary>
        /// Turns per-record field lists into per-page field lists, one inner list for each output
        /// page. A field whose name contains '#' gets a slot number appended so that each slot's
        /// fields are distinct, while a field without '#' keeps its name.
        /// </summary>
        private List<List<FieldData>> FillFormsData(List<List<FieldData>> data, int numberOfFormsPerPage, bool sameRecipientPerPage, List<FieldData> defaultData)
        {
            var ret = new List<List<FieldData>>();
            // In this mode every record gets its own page, so the number of pages equals the
            // number of records.
            if (sameRecipientPerPage)
            {
                // Same recipient appears X times on the same page
                foreach (var formData in data)
                {
                    var pageData = new List<FieldData>();
                    // copyNo runs from 1 to numberOfFormsPerPage. With FORMS_PER_PAGE set to 2, a
                    // field named Box1# appears on the same page as both Box1#1 and Box1#2.
                    for (int copyNo = 1; copyNo <= numberOfFormsPerPage; copyNo++)
                    {
                        // All fields of the form are on the page
                        foreach (var d in formData)
                        {
                            // Cloning keeps the renaming off the FieldData objects returned by
                            // ToFieldData and gives each copy its own object.
                            var clone = d.Clone();
                            if (clone.Name.Contains("#"))
                            {
                                clone.Name = clone.Name + copyNo;
                            }
                            pageData.Add(clone);
                        }
                        // Defaults are added after every copy, unfiltered and without cloning.
                        // With two copies, each default entry therefore appears twice in the page
                        // list as the same object.
                        if (defaultData.Count() > 0)
                        {
                            // Add the default data at the end of the list of fields
                            pageData.AddRange(defaultData);
                        }
                    }
                    // The page is closed only after all copies have been written; a record with an
                    // empty field list and no defaults still produces an empty page here.
                    ret.Add(pageData);
                }
            }
            else
            {
                // X form recipient are on the same page
                int formNo = 1;
                // formNo is the slot the next record goes into, counting from 1, and pageData
                // collects the fields of the page being built.
                var pageData = new List<FieldData>();
                foreach (var formData in data)
                {
                    foreach (var d in formData)
                    {
                        var clone = d.Clone();
                        if (clone.Name.Contains("#"))
                        {
                            // The slot number plays the role that the copy number plays in the
                            // other mode: the first record on a page gets suffix 1 and the second
                            // gets suffix 2.
                            clone.Name = clone.Name + formNo;
                        }
                        pageData.Add(clone);
                    }
                    if (defaultData.Count() > 0)
                    {
                        // Add the default data at the end of the list of fields
                        // Only fields where the last character of the name is the formNo should be added
                        var slotDefaults = defaultData.Where(q => q.Name.EndsWith(formNo.ToString())).ToList();
                        // Only defaults whose names end with the current slot number join the
                        // page. With two slots, a default named X2 is added alongside the second
                        // record and skipped for the first, so a page holding a single record
                        // receives only the slot 1 defaults.
                        pageData.AddRange(slotDefaults);
                    }
                    // When the slot just filled is the last one on the page, the page is finished
                    // and stored.
                    if (formNo >= numberOfFormsPerPage)
                    {
                        ret.Add(pageData);
                        // formNo is set to 0 because the increment below runs next, which makes
                        // the following record start at slot 1 of a fresh page.
                        formNo = 0;
                        pageData = new List<FieldData>();
                    }
                    formNo++;
                }
                // This keeps a last page that is only partly filled. For example, 3 forms at 2 per
                // page give the pages [form1 in slot 1, form2 in slot 2] and [form3 in slot 1].
                // When the form count divides evenly, pageData is empty here and no extra page is
                // added.
                if (pageData.Count > 0)
                {
                    // Not all fields were added to the page, add them now
                    ret.Add(pageData);
                }
            }
            // Returns an empty list for empty data, although both callers reject that case before
            // calling.
            return ret;
        }
    }

    #endregion
    #region Print_5111_1099MISC_2026_CopyB_Output

    /// <summary>
    /// Runs the same pipeline as the Copy A class; only the attributes and RESOURCE_NAME differ,
    /// and so does the embedded template that gets loaded.
    /// </summary>
    [FormType("1099-MISC")]
    [FormYear(2026)]
    [Print("5111-1099MISC-2026-CopyB-Output.pdf")]
    public class Print_5111_1099MISC_2026_CopyB_Output : IPrint, IPhysicalPrint
    {
        /// <summary>
        /// Resource name of this class's template; the stream for it is opened afresh on each print
        /// call.
        /// </summary>
        public const string RESOURCE_NAME = "6590dea7-ea0e-4ae1-b311-1605d50ff80c";
        /// <summary>
        /// Two slots per page, the same as the other classes, so the page layout logic below
        /// behaves identically.
        /// </summary>
        public const int FORMS_PER_PAGE = 2;

        public List<I_1099_MISC> ExtractOperableItems(List<object> objects)
        {
            // The filter keeps the input order, so records print in the order the caller passed
            // them.
            return objects.Where(q => typeof(I_1099_MISC).IsAssignableFrom(q.GetType())).Select(q => (I_1099_MISC)q).ToList();
        }

        public System.IO.Stream PrintToPDF(List<object> forms, PrintParameters parameters)
        {
            var operables = ExtractOperableItems(forms);
            // Rejects a list that holds no 1099-MISC records before any template work starts.
            if (operables.Count == 0) throw new Exception("No printable forms found");
            var allData = new List<List<FieldData>>();
            foreach (var f in operables)
            {
                var r = f as WelmeTixData.Forms2026._1099_MISC;
                var data = r.ToFieldData();
                allData.Add(data);
            }

            // Copy kind repeats a single recipient across both slots; every other kind puts two
            // recipients on each page.
            var pagesData = FillFormsData(allData, FORMS_PER_PAGE, parameters.FormKind == PrintParameters.FormKindEnum.Copy, parameters.DefaultData);
            var thisAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            var resource = thisAssembly.GetManifestResourceStream(RESOURCE_NAME);
            var pdf = new WelmeTixCode.Generate(resource, parameters.IsDraft, parameters.PrintType == PrintParameters.PrintTypeEnum.Digital);
            foreach (var page in pagesData)
            {
                pdf.ApplyDataToPage(page);
            }
            // The document goes through a temp file that is removed after its bytes have been read
            // into memory.
            string tempPath = System.IO.Path.GetTempFileName();
            pdf.Save(tempPath);
            var memStream = new System.IO.MemoryStream(System.IO.File.ReadAllBytes(tempPath));
            memStream.Position = 0;
            System.IO.File.Delete(tempPath);
            return memStream;
        }

        public void Print(List<object> forms, PrintParameters parameters)
        {
            var operables = ExtractOperableItems(forms);
            // Same guard as in PrintToPDF; an empty selection never reaches the printer.
            if (operables.Count == 0) throw new Exception("No printable forms found");
            var allData = new List<List<FieldData>>();
            foreach (var f in operables)
            {
                var r = f as WelmeTixData.Forms2026._1099_MISC;
                var data = r.ToFieldData();
                allData.Add(data);
            }

            // The page data is built exactly as for the returned PDF, so the printed output
            // matches what PrintToPDF produces.
            var pagesData = FillFormsData(allData, FORMS_PER_PAGE, parameters.FormKind == PrintParameters.FormKindEnum.Copy, parameters.DefaultData);
            var thisAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            var resource = thisAssembly.GetManifestResourceStream(RESOURCE_NAME);
           
            WelmeTixCode.Generate pdf = new WelmeTixCode.Generate(resource, parameters.IsDraft, parameters.PrintType == PrintParameters.PrintTypeEnum.Digital);
            foreach (var page in pagesData)
            {
                pdf.ApplyDataToPage(page);
            }
            // The offsets from the parameters travel with the saved files into Render before
            // printing.
            var files = pdf.SaveToFiles();
            WelmeTixCode.Render renderer = new WelmeTixCode.Render(files, parameters.PrePrintedOffset, parameters.PrePrintedSizeOffset);
            renderer.PrintPdf();
        }

        /// <summary>
        /// For example, three records in the shared-page mode give two pages: records one and two
        /// in slots 1 and 2, then record three alone in slot 1.
        /// </summary>
        private List<List<FieldData>> FillFormsData(List<List<FieldData>> data, int numberOfFormsPerPage, bool sameRecipientPerPage, List<FieldData> defaultData)
        {
            var ret = new List<List<FieldData>>();
            if (sameRecipientPerPage)
            {
                // Same recipient appears X times on the same page
                foreach (var formData in data)
                {
                    var pageData = new List<FieldData>();
                    // Each pass writes a full set of the record's fields for one slot.
                    for (int copyNo = 1; copyNo <= numberOfFormsPerPage; copyNo++)
                    {
                        // All fields of the form are on the page
                        foreach (var d in formData)
                        {
                            var clone = d.Clone();
                            if (clone.Name.Contains("#"))
                            {
                                clone.Name = clone.Name + copyNo;
                            }
                            pageData.Add(clone);
                        }
                        // The whole default list is appended once per slot, not filtered by slot
                        // number as in the other branch.
                        if (defaultData.Count() > 0)
                        {
                            // Add the default data at the end of the list of fields
                            pageData.AddRange(defaultData);
                        }
                    }
                    ret.Add(pageData);
                }
            }
            else
            {
                // X form recipient are on the same page
                int formNo = 1;
                var pageData = new List<FieldData>();
                foreach (var formData in data)
                {
                    foreach (var d in formData)
                    {
                        var clone = d.Clone();
                        if (clone.Name.Contains("#"))
                        {
                            clone.Name = clone.Name + formNo;
                        }
                        pageData.Add(clone);
                    }
                    if (defaultData.Count() > 0)
                    {
                        // Add the default data at the end of the list of fields
                        // Only fields where the last character of the name is the formNo should be added
                        var slotDefaults = defaultData.Where(q => q.Name.EndsWith(formNo.ToString())).ToList();
                        // The filter compares the end of the whole name as a string, so a slot
                        // number of 1 also matches a name ending in 11.
                        pageData.AddRange(slotDefaults);
                    }
                    if (formNo >= numberOfFormsPerPage)
                    {
                        ret.Add(pageData);
                        // The page is reset to an empty list so that later records never add
                        // fields to a page that has already been stored.
                        formNo = 0;
                        pageData = new List<FieldData>();
                    }
                    formNo++;
                }
                // A trailing page that holds only slot 1 is stored here; when the record count is
                // even, pageData is empty at this point.
                if (pageData.Count > 0)
                {
                    // Not all fields were added to the page, add them now
                    ret.Add(pageData);
                }
            }
            return ret;
        }
    }

    #endregion
    #region Print_5112_1099MISC_2026_Copy2_1_Output

    /// <summary>
    /// Has the same behavior as the two classes above, driven by its own embedded template.
    /// </summary>
    [FormType("1099-MISC")]
    [FormYear(2026)]
    [Print("5112-1099MISC-2026-Copy2-1-Output.pdf")]
    public class Print_5112_1099MISC_2026_Copy2_1_Output : IPrint, IPhysicalPrint
    {
        /// <summary>
        /// Name used to look up this class's template among the assembly's manifest resources.
        /// </summary>
        public const string RESOURCE_NAME = "0bb85184-f8ec-451f-9e5f-95c04bee7b82";
        public const int FORMS_PER_PAGE = 2;

        public List<I_1099_MISC> ExtractOperableItems(List<object> objects)
        {
            // Items of other form types mixed into the input are skipped rather than rejected.
            return objects.Where(q => typeof(I_1099_MISC).IsAssignableFrom(q.GetType())).Select(q => (I_1099_MISC)q).ToList();
        }

        public System.IO.Stream PrintToPDF(List<object> forms, PrintParameters parameters)
        {
            var operables = ExtractOperableItems(forms);
            if (operables.Count == 0) throw new Exception("No printable forms found");
            var allData = new List<List<FieldData>>();
            foreach (var f in operables)
            {
                var r = f as WelmeTixData.Forms2026._1099_MISC;
                var data = r.ToFieldData();
                allData.Add(data);
            }

            // The Copy comparison decides the layout; DefaultData is passed through unchanged for
            // FillFormsData to merge in.
            var pagesData = FillFormsData(allData, FORMS_PER_PAGE, parameters.FormKind == PrintParameters.FormKindEnum.Copy, parameters.DefaultData);
            var thisAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            var resource = thisAssembly.GetManifestResourceStream(RESOURCE_NAME);
            var pdf = new WelmeTixCode.Generate(resource, parameters.IsDraft, parameters.PrintType == PrintParameters.PrintTypeEnum.Digital);
            foreach (var page in pagesData)
            {
                pdf.ApplyDataToPage(page);
            }
            // Save targets the empty temp file, which is deleted right after its contents are read
            // back into memory.
            string tempPath = System.IO.Path.GetTempFileName();
            pdf.Save(tempPath);
            var memStream = new System.IO.MemoryStream(System.IO.File.ReadAllBytes(tempPath));
            memStream.Position = 0;
            System.IO.File.Delete(tempPath);
            return memStream;
        }

        public void Print(List<object> forms, PrintParameters parameters)
        {
            var operables = ExtractOperableItems(forms);
            if (operables.Count == 0) throw new Exception("No printable forms found");
            var allData = new List<List<FieldData>>();
            foreach (var f in operables)
            {
                var r = f as WelmeTixData.Forms2026._1099_MISC;
                var data = r.ToFieldData();
                allData.Add(data);
            }

            // Same layout choice as in PrintToPDF, so the printed and saved versions place fields
            // identically.
            var pagesData = FillFormsData(allData, FORMS_PER_PAGE, parameters.FormKind == PrintParameters.FormKindEnum.Copy, parameters.DefaultData);
            var thisAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            var resource = thisAssembly.GetManifestResourceStream(RESOURCE_NAME);
           
            WelmeTixCode.Generate pdf = new WelmeTixCode.Generate(resource, parameters.IsDraft, parameters.PrintType == PrintParameters.PrintTypeEnum.Digital);
            foreach (var page in pagesData)
            {
                pdf.ApplyDataToPage(page);
            }
            // The files come from the same Generate object that received every page.
            var files = pdf.SaveToFiles();
            WelmeTixCode.Render renderer = new WelmeTixCode.Render(files, parameters.PrePrintedOffset, parameters.PrePrintedSizeOffset);
            renderer.PrintPdf();
        }

        /// <summary>
        /// The method writes no state outside the returned lists; the input field lists stay
        /// unchanged because only clones are renamed.
        /// </summary>
        private List<List<FieldData>> FillFormsData(List<List<FieldData>> data, int numberOfFormsPerPage, bool sameRecipientPerPage, List<FieldData> defaultData)
        {
            var ret = new List<List<FieldData>>();
            if (sameRecipientPerPage)
            {
                // Same recipient appears X times on the same page
                foreach (var formData in data)
                {
                    var pageData = new List<FieldData>();
                    for (int copyNo = 1; copyNo <= numberOfFormsPerPage; copyNo++)
                    {
                        // All fields of the form are on the page
                        foreach (var d in formData)
                        {
                            var clone = d.Clone();
                            // Names without '#' are copied unchanged, so in the same-recipient
                            // mode such fields occur once per slot under the same name.
                            if (clone.Name.Contains("#"))
                            {
                                clone.Name = clone.Name + copyNo;
                            }
                            pageData.Add(clone);
                        }
                        // This happens inside the copy loop, once for every slot.
                        if (defaultData.Count() > 0)
                        {
                            // Add the default data at the end of the list of fields
                            pageData.AddRange(defaultData);
                        }
                    }
                    ret.Add(pageData);
                }
            }
            else
            {
                // X form recipient are on the same page
                int formNo = 1;
                var pageData = new List<FieldData>();
                foreach (var formData in data)
                {
                    foreach (var d in formData)
                    {
                        var clone = d.Clone();
                        if (clone.Name.Contains("#"))
                        {
                            // Appending formNo turns the generic field name into the name used for
                            // this particular slot.
                            clone.Name = clone.Name + formNo;
                        }
                        pageData.Add(clone);
                    }
                    if (defaultData.Count() > 0)
                    {
                        // Add the default data at the end of the list of fields
                        // Only fields where the last character of the name is the formNo should be added
                        var slotDefaults = defaultData.Where(q => q.Name.EndsWith(formNo.ToString())).ToList();
                        // Defaults for a slot are added right after that slot's record fields.
                        pageData.AddRange(slotDefaults);
                    }
                    if (formNo >= numberOfFormsPerPage)
                    {
                        ret.Add(pageData);
                        formNo = 0;
                        pageData = new List<FieldData>();
                    }
                    formNo++;
                }
                // This catches the final page when the record count is not a multiple of the slots
                // per page.
                if (pageData.Count > 0)
                {
                    // Not all fields were added to the page, add them now
                    ret.Add(pageData);
                }
            }
            return ret;
        }
    }

    #endregion
    #region Print_1099_MISC_CopyB_Copy2_WthInstrctns_2026

    /// <summary>
    /// Identical pipeline once again, here bound to the template named in the Print attribute.
    /// </summary>
    [FormType("1099-MISC")]
    [FormYear(2026)]
    [Print("1099-MISC-CopyB-Copy2-WthInstrctns-2026.pdf")]
    public class Print_1099_MISC_CopyB_Copy2_WthInstrctns_2026 : IPrint, IPhysicalPrint
    {
        /// <summary>
        /// Resource key for this class's template; it must be embedded in the same assembly that
        /// runs this code.
        /// </summary>
        public const string RESOURCE_NAME = "5b6bc016-60b8-4ddd-95c4-aadd5be50c92";
        /// <summary>
        /// Two records or two copies share each page of this template as well.
        /// </summary>
        public const int FORMS_PER_PAGE = 2;

        public List<I_1099_MISC> ExtractOperableItems(List<object> objects)
        {
            return objects.Where(q => typeof(I_1099_MISC).IsAssignableFrom(q.GetType())).Select(q => (I_1099_MISC)q).ToList();
        }

        public System.IO.Stream PrintToPDF(List<object> forms, PrintParameters parameters)
        {
            var operables = ExtractOperableItems(forms);
            if (operables.Count == 0) throw new Exception("No printable forms found");
            var allData = new List<List<FieldData>>();
            foreach (var f in operables)
            {
                // Each record's own ToFieldData supplies the unsuffixed field names that
                // FillFormsData later numbers.
                var r = f as WelmeTixData.Forms2026._1099_MISC;
                var data = r.ToFieldData();
                allData.Add(data);
            }

            // Copy kind yields one page per record; every other kind yields one page per two
            // records, rounded up.
            var pagesData = FillFormsData(allData, FORMS_PER_PAGE, parameters.FormKind == PrintParameters.FormKindEnum.Copy, parameters.DefaultData);
            var thisAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            var resource = thisAssembly.GetManifestResourceStream(RESOURCE_NAME);
            var pdf = new WelmeTixCode.Generate(resource, parameters.IsDraft, parameters.PrintType == PrintParameters.PrintTypeEnum.Digital);
            foreach (var page in pagesData)
            {
                pdf.ApplyDataToPage(page);
            }
            string tempPath = System.IO.Path.GetTempFileName();
            // The PDF exists on disk only between this Save and the Delete below.
            pdf.Save(tempPath);
            var memStream = new System.IO.MemoryStream(System.IO.File.ReadAllBytes(tempPath));
            memStream.Position = 0;
            System.IO.File.Delete(tempPath);
            return memStream;
        }

        public void Print(List<object> forms, PrintParameters parameters)
        {
            var operables = ExtractOperableItems(forms);
            if (operables.Count == 0) throw new Exception("No printable forms found");
            var allData = new List<List<FieldData>>();
            foreach (var f in operables)
            {
                var r = f as WelmeTixData.Forms2026._1099_MISC;
                var data = r.ToFieldData();
                allData.Add(data);
            }

            // Layout and defaults are handled as in PrintToPDF.
            var pagesData = FillFormsData(allData, FORMS_PER_PAGE, parameters.FormKind == PrintParameters.FormKindEnum.Copy, parameters.DefaultData);
            var thisAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            var resource = thisAssembly.GetManifestResourceStream(RESOURCE_NAME);
           
            WelmeTixCode.Generate pdf = new WelmeTixCode.Generate(resource, parameters.IsDraft, parameters.PrintType == PrintParameters.PrintTypeEnum.Digital);
            foreach (var page in pagesData)
            {
                pdf.ApplyDataToPage(page);
            }
            // Unlike PrintToPDF, this path leaves the saved files to Render rather than deleting
            // anything itself.
            var files = pdf.SaveToFiles();
            WelmeTixCode.Render renderer = new WelmeTixCode.Render(files, parameters.PrePrintedOffset, parameters.PrePrintedSizeOffset);
            renderer.PrintPdf();
        }

        /// <summary>
        /// Both branches return pages in input order; neither branch sorts or merges records.
        /// </summary>
        private List<List<FieldData>> FillFormsData(List<List<FieldData>> data, int numberOfFormsPerPage, bool sameRecipientPerPage, List<FieldData> defaultData)
        {
            var ret = new List<List<FieldData>>();
            if (sameRecipientPerPage)
            {
                // Same recipient appears X times on the same page
                foreach (var formData in data)
                {
                    var pageData = new List<FieldData>();
                    for (int copyNo = 1; copyNo <= numberOfFormsPerPage; copyNo++)
                    {
                        // All fields of the form are on the page
                        foreach (var d in formData)
                        {
                            var clone = d.Clone();
                            if (clone.Name.Contains("#"))
                            {
                                // For copy 2 of a record, a field named Box1# becomes Box1#2.
                                clone.Name = clone.Name + copyNo;
                            }
                            pageData.Add(clone);
                        }
                        if (defaultData.Count() > 0)
                        {
                            // Add the default data at the end of the list of fields
                            pageData.AddRange(defaultData);
                        }
                    }
                    // The page list for this record is finished, and the next record starts a new
                    // one.
                    ret.Add(pageData);
                }
            }
            else
            {
                // X form recipient are on the same page
                int formNo = 1;
                var pageData = new List<FieldData>();
                foreach (var formData in data)
                {
                    foreach (var d in formData)
                    {
                        var clone = d.Clone();
                        if (clone.Name.Contains("#"))
                        {
                            clone.Name = clone.Name + formNo;
                        }
                        pageData.Add(clone);
                    }
                    if (defaultData.Count() > 0)
                    {
                        // Add the default data at the end of the list of fields
                        // Only fields where the last character of the name is the formNo should be added
                        var slotDefaults = defaultData.Where(q => q.Name.EndsWith(formNo.ToString())).ToList();
                        // A slot that has no matching defaults simply adds nothing.
                        pageData.AddRange(slotDefaults);
                    }
                    if (formNo >= numberOfFormsPerPage)
                    {
                        ret.Add(pageData);
                        // formNo is reset to 0 rather than 1 because of the increment that
                        // follows.
                        formNo = 0;
                        pageData = new List<FieldData>();
                    }
                    formNo++;
                }
                // A partly filled last page is still emitted, so no record is lost.
                if (pageData.Count > 0)
                {
                    // Not all fields were added to the page, add them now
                    ret.Add(pageData);
                }
            }
            // Each inner list is handed to ApplyDataToPage as one page.
            return ret;
        }
    }

    #endregion
}
