/*
 * Strongly typed Crystal Reports document bound to the embedded PercentHistogram.rpt resource.
 * ReportClass loads the report by its resource names. The Section and parameter properties then
 * give typed access to parts of the loaded definition by fixed position.
 */
namespace SE.ReportCenter {
    using CrystalDecisions.CrystalReports.Engine;
    using CrystalDecisions.Shared;
    
    
    /// <summary>
    ///     仅用于 Crystal Reports 的强类型 ReportDocument 类。可在报表中使用此类来使用更有效的方式设置报表位置，而不是使用 ReportDocument 的基础 Load 方法进行设置。
    ///     <p>
    ///       <b>此文件实际上是为 Crystal Report Viewer 服务的报表类。
    ///       在修改报表类时修改此类可能会导致异常。</b>
    ///     </p>
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class PercentHistogram : ReportClass {
        
        public PercentHistogram() {
        }
        
        /// <summary>
        /// Short resource name of the embedded report file. It must stay in step with
        /// FullResourceName and with the actual .rpt file name.
        /// </summary>
        public override string ResourceName {
            get {
                return "PercentHistogram.rpt";
            }
            set {
                // 不要删除此空 setter，否则将使无效的资源名写入设计器创建的代码中。
            }
        }
        
        /// <summary>
        /// Always true, so the engine uses its newer generator path for this report.
        /// </summary>
        public override bool NewGenerator {
            get {
                return true;
            }
            set {
                // 不要删除此空 setter，否则将使无效的资源名写入设计器创建的代码中。
            }
        }
        
        /// <summary>
        /// Namespace-qualified name of the embedded resource that the report is loaded from. If the
        /// namespace or file name changes and this string does not, loading the report fails.
        /// </summary>
        public override string FullResourceName {
            get {
                return "SE.ReportCenter.PercentHistogram.rpt";
            }
            set {
                // 不要删除此空 setter，否则将使无效的资源名写入设计器创建的代码中。
            }
        }
        
        /// <summary>
        /// Each Section property indexes ReportDefinition.Sections by position, so they depend on
        /// the section order in the .rpt design.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public CrystalDecisions.CrystalReports.Engine.Section Section1 {
            // Index 0 is the first section in the design. If sections are added, removed or
            // reordered, these fixed indices point at different sections. If the index runs past
            // the end, access throws.
            get {
                return base.ReportDefinition.Sections[0];
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public CrystalDecisions.CrystalReports.Engine.Section ReportHeaderSection1 {
            // Index 1, reached only after the report definition has been loaded.
            get {
                return base.ReportDefinition.Sections[1];
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [global::System.ComponentModel.Browsable(false)]
        public CrystalDecisions.CrystalReports.Engine.Section Section2 {
            // Index 2, positional like the others.
            get {
                return base.ReportDefinition.Sections[2];
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public CrystalDecisions.CrystalReports.Engine.Section Section3 {
            // Index 3, positional like the others.
            get {
                return base.ReportDefinition.Sections[3];
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public CrystalDecisions.CrystalReports.Engine.Section Section4 {
            // Index 4, positional like the others.
            get {
                return base.ReportDefinition.Sections[4];
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [global::System.ComponentModel.Browsable(false)]
        public CrystalDecisions.CrystalReports.Engine.Section Section5 {
            // Index 5, the last section exposed. Any section past this one has no typed accessor.
            get {
                return base.ReportDefinition.Sections[5];
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public CrystalDecisions.Shared.IParameterField Parameter_date {
            // The first parameter field of the report, taken by position rather than by name, so
            // adding a parameter ahead of it in the design changes what this returns.
            get {
                return base.DataDefinition.ParameterFields[0];
            }
        }
    }
}
