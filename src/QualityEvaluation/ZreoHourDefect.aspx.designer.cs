namespace SE.QualityEvaluation
{
    public partial class ZreoHourDefect
    {
        protected global::System.Web.UI.UpdatePanel UpdatePanel3;
        protected global::System.Web.UI.WebControls.Label lblSnID;
        protected global::System.Web.UI.WebControls.Label lblCompanyName;
        protected global::System.Web.UI.WebControls.Label lblYear;
        protected global::System.Web.UI.WebControls.Label lblMonth;
        protected global::System.Web.UI.WebControls.GridView gvZeroDefect;
        protected global::System.Web.UI.WebControls.ObjectDataSource obsZeroDefect;
        protected global::System.Web.UI.WebControls.FormView fvZeroDefect;
        protected global::System.Web.UI.WebControls.ObjectDataSource obsZeroDefectEdit;
        protected global::System.Web.UI.WebControls.Label lblMessage;
    }
}
