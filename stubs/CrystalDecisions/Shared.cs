// Stand-in for Crystal Reports: the CrystalDecisions.Shared types the code uses (export formats,
// parameter fields).
using System;
using System.Collections.Generic;

namespace CrystalDecisions.Shared
{
    /// <summary>
    /// Export formats (the members the code uses, with Crystal's values).
    /// </summary>
    public enum ExportFormatType
    {
        /// <summary>Written as an HTML table, which Word opens.</summary>
        WordForWindows = 3,
        /// <summary>Written as an HTML table, which Excel opens.</summary>
        Excel = 4,
        /// <summary>Written as a one-page PDF text listing.</summary>
        PortableDocFormat = 5,
    }

    /// <summary>
    /// Export settings. The code only names this type (in ToolboxBitmap attributes).
    /// </summary>
    public class ExportOptions
    {
    }

    /// <summary>
    /// One report parameter: its name and current value.
    /// </summary>
    public interface IParameterField
    {
        string Name { get; }

        object Value { get; }
    }

    /// <summary>
    /// The parameters of a report, in the order they were first given a value (no .rpt file
    /// defines them here).
    /// </summary>
    public class ParameterFields
    {
        private readonly List<ParameterField> _fields = new List<ParameterField>();

        public int Count
        {
            get { return _fields.Count; }
        }

        public IParameterField this[int index]
        {
            get { return _fields[index]; }
        }

        /// <summary>
        /// Sets a parameter's value; names match without regard to case, as in Crystal.
        /// </summary>
        internal void SetValue(string name, object value)
        {
            ParameterField field = _fields.Find(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
            if (field == null)
            {
                field = new ParameterField(name);
                _fields.Add(field);
            }
            field.Value = value;
        }

        private class ParameterField : IParameterField
        {
            public ParameterField(string name)
            {
                Name = name;
            }

            public string Name { get; private set; }

            public object Value { get; set; }
        }
    }
}
