/*
 * Gives typed access to a Crystal report whose layout is embedded under the name returned by
 * FullResourceName. ReportClass loads the layout by that name. The five Section properties then
 * index the loaded definition's sections by position.
 */
namespace SE.ReportCenter
{
    using System.ComponentModel;
    using CrystalDecisions.CrystalReports.Engine;
    using CrystalDecisions.ReportSource;
    using CrystalDecisions.Shared;
    using CrystalDecisions.Web;
    using System.Web.UI.WebControls;

    public class crHistoryDetail : ReportClass
    {
        
        public crHistoryDetail()
        {
        }
        
        public override string ResourceName
        {
            get
            {
                // The short name is the file name alone; FullResourceName adds the namespace
                // prefix that the embedded resource carries.
                return "crHistoryDetail.rpt";
            }
            set
            {
            }
        }
        
        public override bool NewGenerator
        {
            get
            {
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
                // This must equal the embedded resource name exactly. Renaming the .rpt file or
                // moving it to another folder or namespace changes that name and stops the layout
                // from loading.
                return "SE.ReportCenter.crHistoryDetail.rpt";
            }
            set
            {
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Section Section1
        {
            get
            {
                // Sections are taken by position: Section1 is index 0 through Section5 at index 4.
                // Adding or reordering sections in the report layout shifts which section each
                // property returns.
                return this.ReportDefinition.Sections[0];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section2
        {
            get
            {
                return this.ReportDefinition.Sections[1];
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Section Section3
        {
            get
            {
                return this.ReportDefinition.Sections[2];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section4
        {
            get
            {
                return this.ReportDefinition.Sections[3];
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Section Section5
        {
            get
            {
                return this.ReportDefinition.Sections[4];
            }
        }
    }
}
