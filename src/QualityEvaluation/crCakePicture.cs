/*
 * Typed Crystal Reports wrapper for the embedded report crCakePicture.rpt, plus a component that
 * creates it for report caching. crCakePicture names the embedded resource and exposes the
 * report's seven sections by position. CachedcrCakePicture implements ICachedReport: CreateReport
 * makes a fresh crCakePicture, the report may be cached for the default timeout, and database
 * logon info is not shared.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Resources;

using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.ReportSource;
using CrystalDecisions.Shared;
namespace SE.QualityEvaluation
{
    /// <summary>
    /// Loads its layout from the embedded resource named below; every section property reads from
    /// the loaded report definition.
    /// </summary>
    public class crCakePicture : ReportClass
    {
        public crCakePicture() : 
                base()
        {
        }
        
        /// <summary>
        /// The setter ignores its value, so the resource name cannot be changed at run time.
        /// </summary>
        public override string ResourceName
        {
            get
            {
                return "crCakePicture.rpt";
            }
            set
            {
                // do nothing
            }
        }
        
        public override bool NewGenerator
        {
            get
            {
                // Always true; the setter ignores its value.
                return true;
            }
            set
            {
                // do nothing
            }
        }
        
        /// <summary>
        /// Must match the embedded resource's name, which is the default namespace and folder
        /// followed by the file name. Moving or renaming the .rpt without updating this breaks
        /// loading.
        /// </summary>
        public override string FullResourceName
        {
            get
            {
                return "SE.QualityEvaluation.crCakePicture.rpt";
            }
            set
            {
                // do nothing
            }
        }
        
        /// <summary>
        /// Each section property is an index into the report definition's sections in order: 0
        /// Section1, 1 Section2, 2 GroupHeaderSection1, 3 Section3, 4 GroupFooterSection1, 5
        /// Section4, 6 Section5. Adding or reordering sections in the .rpt shifts what these names
        /// return.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section1
        {
            get
            {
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
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section GroupHeaderSection1
        {
            get
            {
                return this.ReportDefinition.Sections[2];
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section3
        {
            get
            {
                return this.ReportDefinition.Sections[3];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section GroupFooterSection1
        {
            get
            {
                return this.ReportDefinition.Sections[4];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section4
        {
            get
            {
                return this.ReportDefinition.Sections[5];
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section5
        {
            get
            {
                return this.ReportDefinition.Sections[6];
            }
        }
    }

    /// <summary>
    /// Cacheable factory for crCakePicture. Its setters ignore their values, so the properties
    /// below are fixed.
    /// </summary>
    [ToolboxBitmap(typeof(CrystalDecisions.Shared.ExportOptions), "report.bmp")]
    public class CachedcrCakePicture : Component, ICachedReport
    {
        public CachedcrCakePicture()
        {
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsCacheable
        {
            get
            {
                // Always reports that the report may be cached.
                return true;
            }
            set
            {
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool ShareDBLogonInfo
        {
            get
            {
                // False, so cached copies do not share database logon info.
                return false;
            }
            set
            {
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual TimeSpan CacheTimeOut
        {
            get
            {
                // Uses the Crystal Reports default cache lifetime.
                return CachedReportConstants.DEFAULT_TIMEOUT;
            }
            set
            {
            }
        }

        public virtual ReportDocument CreateReport()
        {
            ReportDocument rpt = new crCakePicture();
            // Passes this component's site on to the new report so it belongs to the same
            // container.
            rpt.Site = this.Site;
            return rpt;
        }

        public virtual string GetCustomizedCacheKey(RequestContext request)
        {
            string key = null;

            // A null key lets the cache build its default key from the request.
            return key;
        }
    }
}
