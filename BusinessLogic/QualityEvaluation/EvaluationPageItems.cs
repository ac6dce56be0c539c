namespace BusinessLogic.QualityEvaluation
{
    // The rows the evaluation pages bind to. They are classes rather than DataRows because Mono's
    // GridView and FormView keep the key property descriptors of the first bind, and a page that
    // binds again in the middle of a bind (Page_Load DataBind with control parameters) would apply
    // them to the rows of another DataTable.

    /// <summary>
    /// A supplier in the month's list of the evaluation page (SnID as text, the form the page's
    /// string parameters take); TotalScore is null when the month is not evaluated.
    /// </summary>
    public class SupplierOfMonth
    {
        public string SnID { get; set; }
        public string SupplierID { get; set; }
        public string CompanyName { get; set; }
        public int? TotalScore { get; set; }
    }

    /// <summary>
    /// A zero-hour defect of a supplier's month (S_ZeroHourDefect).
    /// </summary>
    public class ZeroHourDefect
    {
        public int ID { get; set; }
        public string PartNo { get; set; }
        public string PartName { get; set; }
        public string DefectDescription { get; set; }
        public int DefectQty { get; set; }
        public int InputQty { get; set; }
        public string Remark { get; set; }
    }
}
