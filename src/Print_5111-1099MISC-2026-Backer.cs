/*
 * Prints 2026 1099-MISC forms with four print classes that differ only in their attributes,
 * template resource name and slots per page. Each call filters the input to I_1099_MISC objects
 * and turns each one into a field list. FillFormsData groups those lists into pages, numbering '#'
 * fields by slot, and Generate fills the embedded template page by page. PrintToPDF saves through
 * a temp file and returns the bytes as a MemoryStream, while Print saves to files and hands them
 * to Render for printing. No state is kept between calls, and each call loads the template again.
 */
using WelmeTixCode;
using WelmeTixData.Forms2026;
using WelmeTixInterfaces;
using WelmeTixInterfaces.Forms2026;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace LanviLor.Forms2026
{
    /*----------------------------------------------------------------------------------*/
    [FormType("1099-MISC"), FormYear(2026)]
    [Print("5111-1099MISC-2026-Backer.pdf")]
    public class Print_5111_1099MISC_2026_Backer : IPrint, IPhysicalPrint
    {
        /// <summary>
        /// RESOURCE_NAME is the manifest resource name of the template both output methods load;
        /// FORMS_PER_PAGE becomes numberOfFormsPerPage in FillFormsData. At 0 the copy-mode slot
        /// loop never runs, so each recipient yields an empty page, while the other mode still
        /// starts a page per recipient because formNo 1 is already &gt;= 0.
        /// </summary>
        public const string RESOURCE_NAME = "e0422851-ba69-4463-a624-b5c7dce13fc7"; public const int FORMS_PER_PAGE = 0;
	

        /*-------------------------------------------------------------------------------*/
        public List<I_1099_MISC> ExtractOperableItems(List<object> objects)
        {
			// Only the runtime type is tested. A null entry in the list would throw on GetType
			// rather than be skipped.
			// Items keep their input order, and that order sets which slot and which page each
			// recipient lands on.
			return (objects.Where(q => typeof(I_1099_MISC).IsAssignableFrom(q.GetType())).Select(q => (I_1099_MISC)q).ToList());
        }/*ExtractOperableItems*/
		/*--------------------------------------------------------------------------*/

        public Stream PrintToPDF(List<object> forms, PrintParameters parameters)
        {
            List<I_1099_MISC>				printableForms				=	ExtractOperableItems(forms);
			// Input that is empty or holds no 1099-MISC object throws here, before the template is
			// opened or any file is written.
			if (printableForms.Count == 0)	throw new Exception("No printable forms found");

			//--------------
			List<List<FieldData>> list		=	new List<List<FieldData>>();

			// The as cast gives null for an I_1099_MISC object that is not a _1099_MISC, and
			// ToFieldData then throws NullReferenceException; one field list is built per
			// recipient, in input order.
			foreach (var f0 in printableForms)
				list.Add((f0 as _1099_MISC).ToFieldData());

			//----
			var pagesData					=	FillFormsData(list, FORMS_PER_PAGE, (parameters.FormKind == PrintParameters.FormKindEnum.Copy), 
																parameters.DefaultData);

			//----
			var assembly					=	Assembly.GetExecutingAssembly();
			// GetManifestResourceStream returns null when no resource with exactly this name is
			// embedded in the executing assembly; the result goes to Generate unchecked.
			var res							=	assembly.GetManifestResourceStream(RESOURCE_NAME);

			//----
			var pdfGenerator				=	new Generate(res,parameters.IsDraft,
															parameters.PrintType == PrintParameters.PrintTypeEnum.Digital);

            //----
			foreach (var sublist in pagesData)
				pdfGenerator.ApplyDataToPage(sublist);

			//----
			string path					=	Path.GetTempFileName();
			// Path.GetTempFileName has already created an empty file under a unique name, and Save
			// writes the filled document into that file.
			pdfGenerator.Save(path);

			//--------------
			var fileBytes						=	File.ReadAllBytes(path);
			// The whole file is read into memory so the temp file can be deleted before returning;
			// the caller owns and must dispose the returned stream.
			MemoryStream	ms					=	new MemoryStream(fileBytes);

			// A MemoryStream built over a byte array already starts at 0, so this only makes
			// explicit that readers begin at the first byte.
			ms.Position							=	0;

			// After a successful save nothing remains on disk, since the document now lives only
			// in the returned stream.
			File.Delete(path);

            return (ms);
		}/*PrintToPDF*/
        /*----------------------------------------------------------------------------------*/

        public void Print(List<object> forms, PrintParameters parameters)
        {
            List<I_1099_MISC>				printableForms				=	ExtractOperableItems(forms);
			// Print runs the same filtering, paging and template filling as PrintToPDF; only the
			// output stage below differs.
			if (printableForms.Count == 0)	throw new Exception("No printable forms found");

			//--------------
			List<List<FieldData>> list		=	new List<List<FieldData>>();

			foreach (var f0 in printableForms)
				list.Add((f0 as _1099_MISC).ToFieldData());

			//----
			var pagesData					=	FillFormsData(list, FORMS_PER_PAGE, (parameters.FormKind == PrintParameters.FormKindEnum.Copy), 
																parameters.DefaultData);

			//----
			var assembly					=	Assembly.GetExecutingAssembly();
			var res							=	assembly.GetManifestResourceStream(RESOURCE_NAME);

			//----
			var pdfGenerator				=	new Generate(res,parameters.IsDraft,
															parameters.PrintType == PrintParameters.PrintTypeEnum.Digital);

            //----
			foreach (var sublist in pagesData)
				pdfGenerator.ApplyDataToPage(sublist);

			//----
			var files						=	pdfGenerator.SaveToFiles();

			//----
			var printRender					=	new Render(files, parameters.PrePrintedOffset, parameters.PrePrintedSizeOffset);
			// Render gets the files from SaveToFiles plus both pre-printed offsets taken straight
			// from parameters; this method adjusts neither.
			printRender.PrintPdf();
		}/*Print*/
		/*----------------------------------------------------------------------------------*/

		private List<List<FieldData>> FillFormsData(List<List<FieldData>> data, int numberOfFormsPerPage, bool sameRecipientPerPage,
                                                    List<FieldData> defaultData)
        {
            // Each entry of the result is one page's field list, applied in order by
            // ApplyDataToPage, so list order is page order.
            List<List<FieldData>> result = new List<List<FieldData>>();

            // Copy mode puts one recipient on each page, repeated in every slot of that page.
            if (sameRecipientPerPage)
            {
                // Copy mode emits exactly one page per recipient, whatever the slot count.
                foreach (var item in data)
                {
                    var newItem = new List<FieldData>();

                    // Slots are numbered from 1; with one slot a field named "Amount#" becomes
                    // "Amount#1".
                    for (int i = 1; i <= numberOfFormsPerPage; i++)
                    {
                        foreach (var field in item)
                        {
                            var clone = field.Clone();
                            // Names without '#' are not suffixed, so with several slots they
                            // repeat once per slot under the same name.
                            if (clone.Name.Contains("#"))
                            {
                                clone.Name = clone.Name + i;
                            }

                            newItem.Add(clone);
                        }

                        // Here the whole defaultData list, unfiltered by slot, is added once per
                        // slot, so with N slots each default entry appears N times on the page
                        // under its own name.
                        if (defaultData.Count > 0)
                            newItem.AddRange(defaultData);    
                    }

                    result.Add(newItem);
                }
            }
            else 
            {
                // formNo is the 1-based slot the next recipient fills on the page being built.
                int formNo = 1;
                var newItem = new List<FieldData>();

                foreach (var item in data)
                {
                    foreach (var field in item)
                    {
                        var clone = field.Clone();
                        if (clone.Name.Contains("#"))
                        {
                            // The suffix is the slot number, not the recipient index; with three
                            // slots the fourth recipient gets "#1" again, on a new page.
                            clone.Name = clone.Name + formNo;
                        }
                        newItem.Add(clone);
                    }

                    if (defaultData.Count > 0)
                    {
                        // Defaults are picked by name suffix only: slot 2 takes a name ending "2"
                        // and also one ending "12".
                        var def = defaultData.Where(q => q.Name.EndsWith(formNo.ToString())).ToList();
                        newItem.AddRange(def);
                    }

                    // With three slots and recipients A, B, C, D: A, B, C take slots 1 to 3, C
                    // closes the page, formNo goes to 0 then 1, and D starts a new page in slot 1.
                    if (formNo >= numberOfFormsPerPage)
                    {
                        result.Add(newItem);
                        // Reset to 0, not 1, because the increment below runs on every iteration,
                        // flush or not.
                        formNo = 0;
                        newItem = new List<FieldData>();
                    }
                    formNo++;
                }

                // A partial last page is kept; when the count fills pages exactly, newItem is
                // empty here and nothing more is added.
                if (newItem.Count > 0)
                    result.Add(newItem);
            }

            // Callers throw before reaching this method when nothing is printable, so data always
            // holds at least one recipient.
            return result;
        }/*FillFormsData*/
        /*----------------------------------------------------------------------------------*/
    }/*Print_5111_1099MISC_2026_Backer*/
    /*============================================================================================*/
    [FormType("1099-MISC"), FormYear(2026)]
    [Print("1099MISC-2026-Copy2-Output.pdf")]
    public class Print_1099MISC_2026_Copy2_Output : IPrint, IPhysicalPrint
    {
        /// <summary>
        /// Template for the Copy2 layout; with one slot per page every recipient gets a page of its
        /// own in both modes, and every '#' field ends in "1".
        /// </summary>
        public const string RESOURCE_NAME = "29509765-84c7-4648-8be0-f5f04f044f6b"; public const int FORMS_PER_PAGE = 1;
	

        /*-------------------------------------------------------------------------------*/
        public List<I_1099_MISC> ExtractOperableItems(List<object> objects)
        {
			// Objects of any other type are dropped without notice; only a list with none left
			// makes the callers throw.
			return (objects.Where(q => typeof(I_1099_MISC).IsAssignableFrom(q.GetType())).Select(q => (I_1099_MISC)q).ToList());
        }/*ExtractOperableItems*/
		/*--------------------------------------------------------------------------*/

        public Stream PrintToPDF(List<object> forms, PrintParameters parameters)
        {
            List<I_1099_MISC>				printableForms				=	ExtractOperableItems(forms);
			// A plain Exception is thrown, so a caller catching a narrower exception type will not
			// catch it.
			if (printableForms.Count == 0)	throw new Exception("No printable forms found");

			//--------------
			List<List<FieldData>> list		=	new List<List<FieldData>>();

			// Field lists are built per recipient here and paged later, so paging never needs the
			// form objects again.
			foreach (var f0 in printableForms)
				list.Add((f0 as _1099_MISC).ToFieldData());

			//----
			var pagesData					=	FillFormsData(list, FORMS_PER_PAGE, (parameters.FormKind == PrintParameters.FormKindEnum.Copy), 
																parameters.DefaultData);

			//----
			var assembly					=	Assembly.GetExecutingAssembly();
			// A missing resource name gives null here, and this method passes it on without
			// checking.
			var res							=	assembly.GetManifestResourceStream(RESOURCE_NAME);

			//----
			var pdfGenerator				=	new Generate(res,parameters.IsDraft,
															parameters.PrintType == PrintParameters.PrintTypeEnum.Digital);

            //----
			foreach (var sublist in pagesData)
				pdfGenerator.ApplyDataToPage(sublist);

			//----
			string path					=	Path.GetTempFileName();
			// Save writes into the file GetTempFileName created, overwriting its empty content.
			pdfGenerator.Save(path);

			//--------------
			var fileBytes						=	File.ReadAllBytes(path);
			MemoryStream	ms					=	new MemoryStream(fileBytes);

			ms.Position							=	0;

			// Deletion happens only after the bytes are in memory; the stream stays readable after
			// the file is gone.
			File.Delete(path);

            return (ms);
		}/*PrintToPDF*/
        /*----------------------------------------------------------------------------------*/

        public void Print(List<object> forms, PrintParameters parameters)
        {
            List<I_1099_MISC>				printableForms				=	ExtractOperableItems(forms);
			// This layout takes one slot per page, but empty input is still refused before any
			// paging.
			if (printableForms.Count == 0)	throw new Exception("No printable forms found");

			//--------------
			List<List<FieldData>> list		=	new List<List<FieldData>>();

			foreach (var f0 in printableForms)
				list.Add((f0 as _1099_MISC).ToFieldData());

			//----
			var pagesData					=	FillFormsData(list, FORMS_PER_PAGE, (parameters.FormKind == PrintParameters.FormKindEnum.Copy), 
																parameters.DefaultData);

			//----
			var assembly					=	Assembly.GetExecutingAssembly();
			// A fresh template stream is opened for each Print call, independent of any earlier
			// PrintToPDF.
			var res							=	assembly.GetManifestResourceStream(RESOURCE_NAME);

			//----
			var pdfGenerator				=	new Generate(res,parameters.IsDraft,
															parameters.PrintType == PrintParameters.PrintTypeEnum.Digital);

            //----
			foreach (var sublist in pagesData)
				pdfGenerator.ApplyDataToPage(sublist);

			//----
			var files						=	pdfGenerator.SaveToFiles();

			//----
			var printRender					=	new Render(files, parameters.PrePrintedOffset, parameters.PrePrintedSizeOffset);
			// Printing starts only after every page has been filled and saved to files.
			printRender.PrintPdf();
		}/*Print*/
		/*----------------------------------------------------------------------------------*/

		private List<List<FieldData>> FillFormsData(List<List<FieldData>> data, int numberOfFormsPerPage, bool sameRecipientPerPage,
                                                    List<FieldData> defaultData)
        {
            List<List<FieldData>> result = new List<List<FieldData>>();

            // With one slot both branches give one page per recipient; they differ only in
            // defaults: copy mode adds all of them, the other branch only names ending in "1".
            if (sameRecipientPerPage)
            {
                foreach (var item in data)
                {
                    var newItem = new List<FieldData>();

                    // With numberOfFormsPerPage 1 this loop runs once, so i is always 1.
                    for (int i = 1; i <= numberOfFormsPerPage; i++)
                    {
                        foreach (var field in item)
                        {
                            var clone = field.Clone();
                            if (clone.Name.Contains("#"))
                            {
                                clone.Name = clone.Name + i;
                            }

                            newItem.Add(clone);
                        }

                        // Default entries are added as given and never suffixed, unlike '#'
                        // fields.
                        if (defaultData.Count > 0)
                            newItem.AddRange(defaultData);    
                    }

                    result.Add(newItem);
                }
            }
            else 
            {
                // With one slot formNo is 1 for every recipient, because each iteration flushes
                // and resets it.
                int formNo = 1;
                var newItem = new List<FieldData>();

                foreach (var item in data)
                {
                    foreach (var field in item)
                    {
                        var clone = field.Clone();
                        if (clone.Name.Contains("#"))
                        {
                            clone.Name = clone.Name + formNo;
                        }
                        newItem.Add(clone);
                    }

                    if (defaultData.Count > 0)
                    {
                        // formNo.ToString() is "1" in this layout, so only defaults ending in "1"
                        // reach the page.
                        var def = defaultData.Where(q => q.Name.EndsWith(formNo.ToString())).ToList();
                        newItem.AddRange(def);
                    }

                    // True for every recipient here, since formNo 1 >= 1.
                    if (formNo >= numberOfFormsPerPage)
                    {
                        result.Add(newItem);
                        formNo = 0;
                        newItem = new List<FieldData>();
                    }
                    formNo++;
                }

                // With one slot every page is flushed in the loop, so newItem is empty here.
                if (newItem.Count > 0)
                    result.Add(newItem);
            }

            return result;
        }/*FillFormsData*/
        /*----------------------------------------------------------------------------------*/
    }/*Print_1099MISC_2026_Copy2_Output*/
    /*============================================================================================*/
    [FormType("1099-MISC"), FormYear(2026)]
    [Print("1099MISC-2026-Copy1-Output.pdf")]
    public class Print_1099MISC_2026_Copy1_Output : IPrint, IPhysicalPrint
    {
        /// <summary>
        /// Template for the Copy1 layout; paging is the same as in the Copy2 class, one recipient
        /// per page.
        /// </summary>
        public const string RESOURCE_NAME = "a233a267-e37d-4e61-aa8c-d5fc26805777"; public const int FORMS_PER_PAGE = 1;
	

        /*-------------------------------------------------------------------------------*/
        public List<I_1099_MISC> ExtractOperableItems(List<object> objects)
        {
			// Matching uses IsAssignableFrom on the runtime type, so subclasses and other
			// implementers of I_1099_MISC are kept too.
			return (objects.Where(q => typeof(I_1099_MISC).IsAssignableFrom(q.GetType())).Select(q => (I_1099_MISC)q).ToList());
        }/*ExtractOperableItems*/
		/*--------------------------------------------------------------------------*/

        public Stream PrintToPDF(List<object> forms, PrintParameters parameters)
        {
            List<I_1099_MISC>				printableForms				=	ExtractOperableItems(forms);
			// Nothing is generated for an empty batch, so no temp file is created in that case.
			if (printableForms.Count == 0)	throw new Exception("No printable forms found");

			//--------------
			List<List<FieldData>> list		=	new List<List<FieldData>>();

			foreach (var f0 in printableForms)
				list.Add((f0 as _1099_MISC).ToFieldData());

			//----
			var pagesData					=	FillFormsData(list, FORMS_PER_PAGE, (parameters.FormKind == PrintParameters.FormKindEnum.Copy), 
																parameters.DefaultData);

			//----
			var assembly					=	Assembly.GetExecutingAssembly();
			// The same call in Print opens a second stream; the two methods share no template
			// object.
			var res							=	assembly.GetManifestResourceStream(RESOURCE_NAME);

			//----
			var pdfGenerator				=	new Generate(res,parameters.IsDraft,
															parameters.PrintType == PrintParameters.PrintTypeEnum.Digital);

            //----
			foreach (var sublist in pagesData)
				pdfGenerator.ApplyDataToPage(sublist);

			//----
			string path					=	Path.GetTempFileName();
			// Generate decides the file content; this method only names the path and reads it back
			// afterwards.
			pdfGenerator.Save(path);

			//--------------
			var fileBytes						=	File.ReadAllBytes(path);
			MemoryStream	ms					=	new MemoryStream(fileBytes);

			ms.Position							=	0;

			File.Delete(path);

            // The returned stream is positioned at 0 and holds the whole document.
            return (ms);
		}/*PrintToPDF*/
        /*----------------------------------------------------------------------------------*/

        public void Print(List<object> forms, PrintParameters parameters)
        {
            List<I_1099_MISC>				printableForms				=	ExtractOperableItems(forms);
			// Filtering and the empty check match PrintToPDF exactly, so both outputs accept the
			// same input.
			if (printableForms.Count == 0)	throw new Exception("No printable forms found");

			//--------------
			List<List<FieldData>> list		=	new List<List<FieldData>>();

			foreach (var f0 in printableForms)
				list.Add((f0 as _1099_MISC).ToFieldData());

			//----
			var pagesData					=	FillFormsData(list, FORMS_PER_PAGE, (parameters.FormKind == PrintParameters.FormKindEnum.Copy), 
																parameters.DefaultData);

			//----
			var assembly					=	Assembly.GetExecutingAssembly();
			// Template loading repeats for each call; nothing is cached on the instance.
			var res							=	assembly.GetManifestResourceStream(RESOURCE_NAME);

			//----
			var pdfGenerator				=	new Generate(res,parameters.IsDraft,
															parameters.PrintType == PrintParameters.PrintTypeEnum.Digital);

            //----
			foreach (var sublist in pagesData)
				pdfGenerator.ApplyDataToPage(sublist);

			//----
			var files						=	pdfGenerator.SaveToFiles();

			//----
			var printRender					=	new Render(files, parameters.PrePrintedOffset, parameters.PrePrintedSizeOffset);
			// Output goes through Render rather than a returned stream, so this method returns
			// nothing.
			printRender.PrintPdf();
		}/*Print*/
		/*----------------------------------------------------------------------------------*/

		private List<List<FieldData>> FillFormsData(List<List<FieldData>> data, int numberOfFormsPerPage, bool sameRecipientPerPage,
                                                    List<FieldData> defaultData)
        {
            // One inner list per page, in the order pages are applied to the template.
            List<List<FieldData>> result = new List<List<FieldData>>();

            if (sameRecipientPerPage)
            {
                foreach (var item in data)
                {
                    var newItem = new List<FieldData>();

                    // Slot numbering starts at 1, matching the non-copy branch's first slot.
                    for (int i = 1; i <= numberOfFormsPerPage; i++)
                    {
                        foreach (var field in item)
                        {
                            var clone = field.Clone();
                            // The suffix is added to the object Clone returned, not to the field
                            // in the input list.
                            if (clone.Name.Contains("#"))
                            {
                                clone.Name = clone.Name + i;
                            }

                            newItem.Add(clone);
                        }

                        if (defaultData.Count > 0)
                            newItem.AddRange(defaultData);    
                    }

                    result.Add(newItem);
                }
            }
            else 
            {
                // formNo and newItem carry over between recipients until a page is full.
                int formNo = 1;
                var newItem = new List<FieldData>();

                foreach (var item in data)
                {
                    foreach (var field in item)
                    {
                        var clone = field.Clone();
                        if (clone.Name.Contains("#"))
                        {
                            clone.Name = clone.Name + formNo;
                        }
                        newItem.Add(clone);
                    }

                    if (defaultData.Count > 0)
                    {
                        // Only defaults whose names end in the current slot's digits go with this
                        // recipient.
                        var def = defaultData.Where(q => q.Name.EndsWith(formNo.ToString())).ToList();
                        newItem.AddRange(def);
                    }

                    // The page closes once its last slot is filled; with one slot that is every
                    // recipient.
                    if (formNo >= numberOfFormsPerPage)
                    {
                        result.Add(newItem);
                        formNo = 0;
                        newItem = new List<FieldData>();
                    }
                    formNo++;
                }

                // A page left unfilled at the end is still added so its recipients are printed.
                if (newItem.Count > 0)
                    result.Add(newItem);
            }

            return result;
        }/*FillFormsData*/
        /*----------------------------------------------------------------------------------*/
    }/*Print_1099MISC_2026_Copy1_Output*/
    /*============================================================================================*/
    [FormType("1099-MISC"), FormYear(2026)]
    [Print("1099MISC-2026-Backer-FrVwing.pdf")]
    public class Print_1099MISC_2026_Backer_FrVwing : IPrint, IPhysicalPrint
    {
        /// <summary>
        /// Template for the Backer-FrVwing layout, also one slot per page, so paging matches the
        /// Copy1 and Copy2 classes.
        /// </summary>
        public const string RESOURCE_NAME = "aae002d0-0438-4fb5-ba85-40e63398d339"; public const int FORMS_PER_PAGE = 1;
	

        /*-------------------------------------------------------------------------------*/
        public List<I_1099_MISC> ExtractOperableItems(List<object> objects)
        {
			// The cast in Select cannot fail, because Where has already checked assignability to
			// I_1099_MISC.
			return (objects.Where(q => typeof(I_1099_MISC).IsAssignableFrom(q.GetType())).Select(q => (I_1099_MISC)q).ToList());
        }/*ExtractOperableItems*/
		/*--------------------------------------------------------------------------*/

        public Stream PrintToPDF(List<object> forms, PrintParameters parameters)
        {
            List<I_1099_MISC>				printableForms				=	ExtractOperableItems(forms);
			// Refusing empty input here means Generate is never built with no pages.
			if (printableForms.Count == 0)	throw new Exception("No printable forms found");

			//--------------
			List<List<FieldData>> list		=	new List<List<FieldData>>();

			foreach (var f0 in printableForms)
				list.Add((f0 as _1099_MISC).ToFieldData());

			//----
			var pagesData					=	FillFormsData(list, FORMS_PER_PAGE, (parameters.FormKind == PrintParameters.FormKindEnum.Copy), 
																parameters.DefaultData);

			//----
			var assembly					=	Assembly.GetExecutingAssembly();
			// The resource is looked up in the executing assembly only, by exact name.
			var res							=	assembly.GetManifestResourceStream(RESOURCE_NAME);

			//----
			var pdfGenerator				=	new Generate(res,parameters.IsDraft,
															parameters.PrintType == PrintParameters.PrintTypeEnum.Digital);

            //----
			foreach (var sublist in pagesData)
				pdfGenerator.ApplyDataToPage(sublist);

			//----
			string path					=	Path.GetTempFileName();
			// The temp path is unique per call, so concurrent calls write to different files.
			pdfGenerator.Save(path);

			//--------------
			var fileBytes						=	File.ReadAllBytes(path);
			MemoryStream	ms					=	new MemoryStream(fileBytes);

			ms.Position							=	0;

			// The temp file is removed only after its bytes have been read into memory.
			File.Delete(path);

            return (ms);
		}/*PrintToPDF*/
        /*----------------------------------------------------------------------------------*/

        public void Print(List<object> forms, PrintParameters parameters)
        {
            List<I_1099_MISC>				printableForms				=	ExtractOperableItems(forms);
			// The same empty-input check as PrintToPDF keeps both outputs consistent.
			if (printableForms.Count == 0)	throw new Exception("No printable forms found");

			//--------------
			List<List<FieldData>> list		=	new List<List<FieldData>>();

			foreach (var f0 in printableForms)
				list.Add((f0 as _1099_MISC).ToFieldData());

			//----
			var pagesData					=	FillFormsData(list, FORMS_PER_PAGE, (parameters.FormKind == PrintParameters.FormKindEnum.Copy), 
																parameters.DefaultData);

			//----
			var assembly					=	Assembly.GetExecutingAssembly();
			// Each physical print loads its own template stream.
			var res							=	assembly.GetManifestResourceStream(RESOURCE_NAME);

			//----
			var pdfGenerator				=	new Generate(res,parameters.IsDraft,
															parameters.PrintType == PrintParameters.PrintTypeEnum.Digital);

            //----
			foreach (var sublist in pagesData)
				pdfGenerator.ApplyDataToPage(sublist);

			//----
			var files						=	pdfGenerator.SaveToFiles();

			//----
			var printRender					=	new Render(files, parameters.PrePrintedOffset, parameters.PrePrintedSizeOffset);
			// Render is built with the saved files and both offsets, then prints them.
			printRender.PrintPdf();
		}/*Print*/
		/*----------------------------------------------------------------------------------*/

		private List<List<FieldData>> FillFormsData(List<List<FieldData>> data, int numberOfFormsPerPage, bool sameRecipientPerPage,
                                                    List<FieldData> defaultData)
        {
            List<List<FieldData>> result = new List<List<FieldData>>();

            // Copy mode repeats one recipient per page; the other branch fills slots with
            // consecutive recipients.
            if (sameRecipientPerPage)
            {
                foreach (var item in data)
                {
                    var newItem = new List<FieldData>();

                    for (int i = 1; i <= numberOfFormsPerPage; i++)
                    {
                        foreach (var field in item)
                        {
                            var clone = field.Clone();
                            // Only '#' names are numbered, so each slot's fields stay distinct on
                            // the page.
                            if (clone.Name.Contains("#"))
                            {
                                clone.Name = clone.Name + i;
                            }

                            newItem.Add(clone);
                        }

                        // All defaults are added for each slot in copy mode, not only those
                        // matching the slot number.
                        if (defaultData.Count > 0)
                            newItem.AddRange(defaultData);    
                    }

                    result.Add(newItem);
                }
            }
            else 
            {
                int formNo = 1;
                var newItem = new List<FieldData>();

                foreach (var item in data)
                {
                    foreach (var field in item)
                    {
                        var clone = field.Clone();
                        if (clone.Name.Contains("#"))
                        {
                            clone.Name = clone.Name + formNo;
                        }
                        newItem.Add(clone);
                    }

                    if (defaultData.Count > 0)
                    {
                        // In this layout the filter text is always "1", because formNo never
                        // passes 1.
                        var def = defaultData.Where(q => q.Name.EndsWith(formNo.ToString())).ToList();
                        newItem.AddRange(def);
                    }

                    if (formNo >= numberOfFormsPerPage)
                    {
                        result.Add(newItem);
                        // formNo is set to 0 here and brought back to 1 by the increment that
                        // follows.
                        formNo = 0;
                        newItem = new List<FieldData>();
                    }
                    formNo++;
                }

                // With one slot per page every page is flushed inside the loop, so this adds
                // nothing here.
                if (newItem.Count > 0)
                    result.Add(newItem);
            }

            // One page per recipient results here, in input order.
            return result;
        }/*FillFormsData*/
        /*----------------------------------------------------------------------------------*/
    }/*Print_1099MISC_2026_Backer_FrVwing*/
}/*ns*/
