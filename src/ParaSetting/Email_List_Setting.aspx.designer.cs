namespace SE.ParaSetting
{
    public partial class Email_List_Setting
    {
        protected global::System.Web.UI.WebControls.Label lblcontent;
        protected global::System.Web.UI.WebControls.Label lbllist;
        protected global::System.Web.UI.UpdatePanel upall;
        protected global::System.Web.UI.WebControls.Label lblrept;
        protected global::System.Web.UI.WebControls.Label lblsouu;
        protected global::System.Web.UI.WebControls.Label lbltaru;
        protected global::System.Web.UI.WebControls.ListBox ListBox1;
        protected global::System.Web.UI.WebControls.Label lbldept;
        protected global::System.Web.UI.WebControls.DropDownList DropDownList1;
        protected global::System.Web.UI.WebControls.ObjectDataSource ObjdeptInfo;
        protected global::System.Web.UI.WebControls.ListBox ListBox2;
        protected global::System.Web.UI.WebControls.ObjectDataSource Objuserinfo1;
        protected global::System.Web.UI.WebControls.ObjectDataSource Objuserinfo2;
        protected global::System.Web.UI.WebControls.ObjectDataSource Objuserinfo3;
        protected global::System.Web.UI.WebControls.Button btnaddu;
        protected global::System.Web.UI.WebControls.Label lblShow;
        protected global::System.Web.UI.WebControls.Button btndelu;
        protected global::System.Web.UI.WebControls.Label lbldShow;
        protected global::System.Web.UI.WebControls.ListBox ListBox3;
        protected global::System.Web.UI.WebControls.Button btnsubmit;
        protected global::System.Web.UI.WebControls.Button btncancel;
        protected global::System.Web.UI.WebControls.Label lblsubmit;
    }
}
