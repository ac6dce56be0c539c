/*
 * Typed wrapper for a Crystal Reports layout embedded in the assembly. The resource names tell
 * ReportClass where the .rpt is stored, and the other properties give named access to report
 * sections and parameter fields by fixed position. Every setter ignores its value, so none of
 * these can be redirected at run time.
 */
using CrystalDecisions.Shared;
using System.ComponentModel;
using CrystalDecisions.CrystalReports.Engine;
namespace SE.ReportCenter
{
	public class crQualityEvaluateReport1 : ReportClass
	{
		public crQualityEvaluateReport1() {}
		
		public override string ResourceName
		{
            get{return "crQualityEvaluateReport1.rpt";}
			set{}	
		}
				
		public override bool NewGenerator
		{
			get{return true;}
			set{}	
		}
		
		public override string FullResourceName
		{
            // The namespace-qualified name under which the .rpt is looked up among the assembly's
            // embedded resources; it has to match that resource's name exactly.
            get{ return "SE.ReportCenter.crQualityEvaluateReport1.rpt";}
			set{}	
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section1 
		{
			// Sections are read by index from ReportDefinition.Sections, 0 through 6, in the order
			// the layout defines them. The property names are only labels, so reordering sections
			// in the .rpt changes which section each property returns.
			get {return ReportDefinition.Sections[0];}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section2 
		{
			get {return ReportDefinition.Sections[1];}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection1 
		{
			// GroupHeaderSection1 at index 2 and GroupFooterSection1 at index 4 bracket Section3
			// at index 3.
			get {return ReportDefinition.Sections[2];}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section3 
		{
			get {return ReportDefinition.Sections[3];}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection1 
		{
			get {return ReportDefinition.Sections[4];}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section4 
		{
			get {return ReportDefinition.Sections[5];}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section5 
		{
			get {return ReportDefinition.Sections[6];}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_SupplierID
		{
			// Parameter fields are also positional, 0 through 9 in DataDefinition.ParameterFields.
			// A value set through Parameter_SupplierID reaches whichever parameter sits first in
			// the report, whatever its name.
			get {return DataDefinition.ParameterFields[0];}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_Freeze
		{
			get {return DataDefinition.ParameterFields[1];}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_Stopped
		{
			get {return DataDefinition.ParameterFields[2];}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_Sample
		{
			get {return DataDefinition.ParameterFields[3];}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_PPM
		{
			get {return DataDefinition.ParameterFields[4];}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_Batch
		{
			get {return DataDefinition.ParameterFields[5];}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_Month
		{
			get {return DataDefinition.ParameterFields[6];}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_Year
		{
			get {return DataDefinition.ParameterFields[7];}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_Total
		{
			get {return DataDefinition.ParameterFields[8];}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_CompanyName
		{
			// CompanyName at index 9 is the tenth and last parameter, so the report must define at
			// least ten parameters for every accessor here to stay in range.
			get {return DataDefinition.ParameterFields[9];}
		}
	}
}
