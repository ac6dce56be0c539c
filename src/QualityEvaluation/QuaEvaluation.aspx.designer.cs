namespace SE.QualityEvaluation
{
    public partial class QuaEvaluation
    {
        protected global::System.Web.UI.WebControls.Localize Localize2;
        protected global::System.Web.UI.WebControls.Localize Localize3;
        protected global::Utility.SmartImageButton SmartImageButton2;
        protected global::Utility.SmartImageButton SmartImageButton4;
        protected global::Utility.SmartImageButton SmartImageButton3;
        protected global::System.Web.UI.WebControls.Label lblList1;
        protected global::System.Web.UI.WebControls.Label lblList2;
        protected global::System.Web.UI.UpdatePanel UpdatePanel2;
        protected global::System.Web.UI.WebControls.Label lblYear;
        protected global::System.Web.UI.WebControls.DropDownList ddlYear;
        protected global::System.Web.UI.WebControls.Label lblMonth;
        protected global::System.Web.UI.WebControls.DropDownList ddlMonth;
        protected global::System.Web.UI.WebControls.Label lblState;
        protected global::System.Web.UI.WebControls.DropDownList ddlState;
        protected global::System.Web.UI.WebControls.HiddenField hfYearMonth;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.WebControls.Button btnImportLoad;
        protected global::Utility.SmartGridView gvSuppliers;
        protected global::System.Web.UI.WebControls.ObjectDataSource obsSupplier;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.FileUpload fuIER;
        protected global::System.Web.UI.WebControls.Button btnFileUpload_IER;
        protected global::System.Web.UI.WebControls.Label lblIER;
        protected global::System.Web.UI.WebControls.HiddenField hfError;
        protected global::System.Web.UI.UpdatePanel UpdatePanel3;
        protected global::System.Web.UI.WebControls.HiddenField hidIsExist;
        protected global::System.Web.UI.WebControls.Button btnDaoRuMessage;
        protected global::System.Web.UI.WebControls.Label lbllist4;
        protected global::System.Web.UI.UpdatePanel UpdatePanel4;
        protected global::System.Web.UI.WebControls.HiddenField hidSnID;
        protected global::System.Web.UI.WebControls.Label lblRiQi;
        protected global::System.Web.UI.WebControls.Label lblSupplierName;
        protected global::System.Web.UI.WebControls.Button btnShow;
        protected global::System.Web.UI.WebControls.Button btnUpDate;
        protected global::System.Web.UI.WebControls.Label lblShow;
        protected global::System.Web.UI.WebControls.GridView gvQualityList;
        protected global::System.Web.UI.UpdatePanel UpdatePanel5;
        protected global::System.Web.UI.WebControls.HiddenField hidHasData;
        protected global::System.Web.UI.WebControls.Label lblList3;
        protected global::System.Web.UI.UpdatePanel uplQE;
        protected global::System.Web.UI.WebControls.Label lblCompany;
        protected global::System.Web.UI.WebControls.Label lblCompanyName;
        protected global::System.Web.UI.WebControls.Button btnLoadZeroScore;
        protected global::System.Web.UI.WebControls.FormView fvQualityEva;
        protected global::System.Web.UI.WebControls.ObjectDataSource obsQualityInfo;
        protected global::System.Web.UI.WebControls.HiddenField hfZeroDefect;
        protected global::System.Web.UI.UpdatePanel uplMessage;
        protected global::System.Web.UI.WebControls.Label lblMessage;
    }
}
