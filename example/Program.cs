// Does the host program's part: reads a job file, finds the print class of the plug-in by its
// FormType, FormYear and Print attributes, and prints the job's forms to a PDF or to the printer.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using WelmeTixData.Forms2026;
using WelmeTixInterfaces;

namespace Example
{
    public class Job
    {
        public string FormType { get; set; }
        public int FormYear { get; set; }
        public string Print { get; set; }
        /// <summary>
        /// The PDF to write. Without it the pages go to the printer.
        /// </summary>
        public string Output { get; set; }
        public PrintParameters Parameters { get; set; } = new PrintParameters();
        public List<_1099_MISC> Forms { get; set; } = new List<_1099_MISC>();
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            var options = new JsonSerializerOptions();
            options.Converters.Add(new JsonStringEnumConverter());
            var job = JsonSerializer.Deserialize<Job>(System.IO.File.ReadAllText(args[0]), options);

            var plugin = Assembly.Load("LanviLor.Forms2026");
            var type = plugin.GetTypes().First(t =>
                t.GetCustomAttribute<FormTypeAttribute>()?.FormType == job.FormType &&
                t.GetCustomAttribute<FormYearAttribute>()?.Year == job.FormYear &&
                t.GetCustomAttribute<PrintAttribute>()?.FileName == job.Print);
            var printer = Activator.CreateInstance(type);
            var forms = job.Forms.Cast<object>().ToList();

            if (job.Output == null)
            {
                ((IPhysicalPrint)printer).Print(forms, job.Parameters);
                return;
            }
            using (var pdf = ((IPrint)printer).PrintToPDF(forms, job.Parameters))
            using (var file = System.IO.File.Create(job.Output))
            {
                pdf.CopyTo(file);
            }
            Console.WriteLine("wrote " + job.Output);
        }
    }
}
