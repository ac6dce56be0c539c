// Stand-in for Crystal Reports: the CrystalDecisions.CrystalReports.Engine report classes. A report
// holds the DataTable given to SetDataSource and its parameter values, and renders them plainly
// (see ReportRenderer); no .rpt file is read.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
    /// <summary>
    /// A report: its data rows and parameter values, exported or shown by the viewer.
    /// </summary>
    public class ReportDocument : Component
    {
        private readonly ParameterFields _parameterFields = new ParameterFields();
        private readonly ReportDefinition _reportDefinition = new ReportDefinition();
        private readonly DataDefinition _dataDefinition;
        private DataTable _data;

        public ReportDocument()
        {
            _dataDefinition = new DataDefinition(_parameterFields);
        }

        /// <summary>
        /// Path of the .rpt file; only its name is used, as the report title.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// The parameters given a value so far.
        /// </summary>
        public ParameterFields ParameterFields
        {
            get { return _parameterFields; }
        }

        public ReportDefinition ReportDefinition
        {
            get { return _reportDefinition; }
        }

        public DataDefinition DataDefinition
        {
            get { return _dataDefinition; }
        }

        /// <summary>
        /// The rows the report lists.
        /// </summary>
        public void SetDataSource(DataTable dataTable)
        {
            _data = dataTable;
        }

        public void SetParameterValue(string name, object val)
        {
            _parameterFields.SetValue(name, val);
        }

        /// <summary>
        /// Writes the report to a file in the given format.
        /// </summary>
        public virtual void ExportToDisk(ExportFormatType formatType, string fileName)
        {
            File.WriteAllBytes(fileName, ReportRenderer.Export(this, formatType));
        }

        /// <summary>
        /// The report in the given format, as a MemoryStream at position 0.
        /// </summary>
        public virtual Stream ExportToStream(ExportFormatType formatType)
        {
            return new MemoryStream(ReportRenderer.Export(this, formatType));
        }

        /// <summary>
        /// The title shown above the rows: the report file's name without extension.
        /// </summary>
        internal virtual string Title
        {
            get { return ReportRenderer.NameOf(FileName) ?? GetType().Name; }
        }

        internal DataTable Data
        {
            get { return _data; }
        }
    }

    /// <summary>
    /// Base of the strongly typed report classes, which name their embedded .rpt resource.
    /// </summary>
    public class ReportClass : ReportDocument
    {
        public virtual string ResourceName { get; set; }

        public virtual bool NewGenerator { get; set; }

        public virtual string FullResourceName { get; set; }

        /// <summary>
        /// The resource name without ".rpt" (e.g. "crQuER").
        /// </summary>
        internal override string Title
        {
            get { return ReportRenderer.NameOf(ResourceName) ?? base.Title; }
        }
    }

    /// <summary>
    /// The layout of a report: its sections.
    /// </summary>
    public class ReportDefinition
    {
        private readonly Sections _sections = new Sections();

        public Sections Sections
        {
            get { return _sections; }
        }
    }

    /// <summary>
    /// The sections of a report by position; without a .rpt file a section exists for any
    /// position asked for.
    /// </summary>
    public class Sections
    {
        private readonly Dictionary<int, Section> _sections = new Dictionary<int, Section>();

        public Section this[int index]
        {
            get
            {
                Section section;
                if (!_sections.TryGetValue(index, out section))
                {
                    section = new Section();
                    _sections.Add(index, section);
                }
                return section;
            }
        }
    }

    /// <summary>
    /// One section of a report.
    /// </summary>
    public class Section
    {
        internal Section()
        {
        }
    }

    /// <summary>
    /// The data side of a report: its parameter fields.
    /// </summary>
    public class DataDefinition
    {
        private readonly ParameterFields _parameterFields;

        internal DataDefinition(ParameterFields parameterFields)
        {
            _parameterFields = parameterFields;
        }

        public ParameterFields ParameterFields
        {
            get { return _parameterFields; }
        }
    }
}
