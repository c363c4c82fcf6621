// Stand-in for the host program's SDK (WelmeTixInterfaces): the attributes, interfaces and
// parameter types that the print plug-ins in src/ use. Only the members that they call.
using System;
using System.Collections.Generic;

namespace WelmeTixInterfaces
{
    /// <summary>
    /// Names the form that a print class handles. The host finds the class by this value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class FormTypeAttribute : Attribute
    {
        public FormTypeAttribute(string formType)
        {
            FormType = formType;
        }

        public string FormType { get; }
    }

    /// <summary>
    /// Names the tax year of the form that a print class handles.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class FormYearAttribute : Attribute
    {
        public FormYearAttribute(int year)
        {
            Year = year;
        }

        public int Year { get; }
    }

    /// <summary>
    /// Names the printed file (the template) of a print class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class PrintAttribute : Attribute
    {
        public PrintAttribute(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; }
    }

    /// <summary>
    /// A print class that returns its pages as one PDF.
    /// </summary>
    public interface IPrint
    {
        System.IO.Stream PrintToPDF(List<object> forms, PrintParameters parameters);
    }

    /// <summary>
    /// A print class that sends its pages to a printer.
    /// </summary>
    public interface IPhysicalPrint
    {
        void Print(List<object> forms, PrintParameters parameters);
    }

    /// <summary>
    /// One value for one template field, found by its name.
    /// </summary>
    public class FieldData
    {
        public string Name { get; set; }
        public string Value { get; set; }

        public FieldData Clone()
        {
            return new FieldData { Name = Name, Value = Value };
        }
    }

    /// <summary>
    /// What the host asks of one print job.
    /// </summary>
    public class PrintParameters
    {
        /// <summary>
        /// Copy: each recipient fills every slot of its own page. Original: recipients share a
        /// page, one a slot.
        /// </summary>
        public enum FormKindEnum { Original, Copy }

        /// <summary>
        /// Digital: the whole form. PrePrinted: only the values, for paper that already carries
        /// the form.
        /// </summary>
        public enum PrintTypeEnum { PrePrinted, Digital }

        public FormKindEnum FormKind { get; set; }
        public PrintTypeEnum PrintType { get; set; }
        public bool IsDraft { get; set; }
        /// <summary>
        /// Fields that the host adds to the forms' own, e.g. Name "Corrected#1", Value "X".
        /// </summary>
        public List<FieldData> DefaultData { get; set; } = new List<FieldData>();
        public System.Drawing.PointF PrePrintedOffset { get; set; }
        public System.Drawing.SizeF PrePrintedSizeOffset { get; set; }
    }
}

namespace WelmeTixInterfaces.Forms2026
{
    /// <summary>
    /// Marks a 2026 Form 1099-MISC.
    /// </summary>
    public interface I_1099_MISC
    {
    }
}
