/*
 * Typed wrapper around the crMulSupplierSummation.rpt report that SummationHistory and the cached
 * report component create. Its resource-name properties tell ReportClass which embedded report to
 * load. The other properties expose the first parameter field and the report's sections by fixed
 * index. NewGenerator and both resource names are fixed, and their setters ignore assignments.
 * Callers fill the report with SetDataSource after constructing it.
 */
namespace SE.ReportCenter
{
    using CrystalDecisions.CrystalReports.Engine;
    using CrystalDecisions.Shared;
    using System.ComponentModel;
    using System.Drawing.Printing;

    public class crMulSupplierSummation : ReportClass
    {
        public crMulSupplierSummation()
        {
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IParameterField Parameter_date
        {
            get
            {
                // Index 0 of the report's parameter fields; reading it throws if the report
                // defines none.
                return this.DataDefinition.ParameterFields[0];
            }
        }

        public override string ResourceName
        {
            get
            {
                // Short name of the embedded report file; FullResourceName below adds the
                // namespace.
                return "crMulSupplierSummation.rpt";
            }
            set
            {
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section1
        {
            get
            {
                // Section1 is index 0; the names do not follow the indices, since index 1 is
                // ReportHeaderSection1.
                return this.ReportDefinition.Sections[0];
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Section Section2
        {
            get
            {
                // Index 2, because index 1 belongs to ReportHeaderSection1; Section3 to Section5
                // continue at indices 3 to 5.
                return this.ReportDefinition.Sections[2];
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Section Section3
        {
            get
            {
                return this.ReportDefinition.Sections[3];
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section4
        {
            get
            {
                return this.ReportDefinition.Sections[4];
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Section Section5
        {
            get
            {
                return this.ReportDefinition.Sections[5];
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section ReportHeaderSection1
        {
            get
            {
                return this.ReportDefinition.Sections[1];
            }
        }

        public override bool NewGenerator
        {
            get
            {
                // Fixed at true; the setter discards any assignment.
                return true;
            }
            set
            {
            }
        }

        public override string FullResourceName
        {
            get
            {
                // Namespace-qualified name under which the .rpt is embedded in the assembly; it
                // must match the actual resource name for the report to load.
                return "SE.ReportCenter.crMulSupplierSummation.rpt";
            }
            set
            {
            }
        }
    }
}
