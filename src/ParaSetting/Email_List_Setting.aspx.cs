/*
 * Lets a user pick an entry in ListBox1 and build its list of user values in ListBox3, choosing
 * candidates from ListBox2. ListBox2 is filled from one of three ObjectDataSources, chosen by the
 * text of the DropDownList1 item. Selecting an entry in ListBox1 reloads its saved list through
 * EmailListSettingBLL. Submitting joins the ListBox3 values with semicolons and stores them with
 * Updatelist or Insertlist, depending on what Listcount returns. Cancel and a successful submit
 * both reset the controls through clear().
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLogic.ParaSetting;
using System.Data;

namespace SE.ParaSetting
{
    public partial class Email_List_Setting : System.Web.UI.Page
    {
        /// <summary>
        /// The three message labels are blanked on every request, so a warning or success text
        /// shows only for the postback that set it.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            lblsubmit.Text = "";
            lblShow.Text = "";
            lbldShow.Text = "";
            
        }

        /// <summary>
        /// Resets the page to its starting state: it empties the target list, clears both
        /// selections and rebinds ListBox2 from Objuserinfo1.
        /// </summary>
        public void clear()
        {
            ListBox3.Items.Clear();
            // If no item has the text "All", FindByText returns null and IndexOf gives -1, which
            // clears the selection instead of throwing.
            DropDownList1.SelectedIndex = DropDownList1.Items.IndexOf(DropDownList1.Items.FindByText("All"));
            ListBox1.SelectedIndex = -1;
            ListBox2.DataSourceID = "Objuserinfo1";
            ListBox2.Items.Clear();
            ListBox2.DataBind();
            ListBox2.SelectedIndex = -1;
        }

        /// <summary>
        /// Runs after the department list binds. It adds a resource item with value "0" at the top
        /// and a resource item with value "" at the end.
        /// </summary>
        protected void DropDownList1_DataBound(object sender, EventArgs e)
        {
            DropDownList1.Items.Insert(0, new ListItem(Resources.SEResource.CSRI0005.ToString(), "0"));
            DropDownList1.Items.Insert(DropDownList1.Items.Count, new ListItem(Resources.SEResource.CSRI0006.ToString(), ""));
        }
        /// <summary>
        /// The branch is chosen by the displayed text: "All" binds Objuserinfo1, "Others" binds
        /// Objuserinfo2, and any other item binds Objuserinfo3.
        /// </summary>
        protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (DropDownList1.SelectedItem.Text.ToString() == "All")
            {
                ListBox2.DataSourceID = "Objuserinfo1";
                ListBox2.Items.Clear();
                ListBox2.DataBind();
                
            }
            else if (DropDownList1.SelectedItem.Text.ToString() == "Others")
            {
                ListBox2.DataSourceID = "Objuserinfo2";
                ListBox2.Items.Clear();
                ListBox2.DataBind();
                
            }
            else
            {
                ListBox2.DataSourceID = "Objuserinfo3";
                ListBox2.Items.Clear();
                ListBox2.DataBind();
                
            }
        }
        /// <summary>
        /// Copies the selected ListBox2 item into ListBox3. If nothing is selected, it shows a
        /// resource message and adds nothing.
        /// </summary>
        protected void btnaddu_Click(object sender, EventArgs e)
        {
            if (ListBox2.SelectedValue.ToString() == "" || ListBox2.SelectedItem == null)
            {
                lblShow.Text = Resources.SEResource.CSEW0001;
            }
            else
            {
                ListItem li = new ListItem();
                li.Value = ListBox2.SelectedItem.Value.ToString();
                li.Text = ListBox2.SelectedItem.Text.ToString();
                if (ListBox3.Items.Count > 0)
                {
                    // Duplicates are found by value with a linear scan. On a match it shows a
                    // message and returns before the add.
                    for (int i = 0; i < ListBox3.Items.Count; i++)
                    {
                        if (ListBox2.SelectedValue.ToString() == ListBox3.Items[i].Value.ToString())
                        {
                            lblShow.Text = Resources.SEResource.CSEW0002;
                            return;
                        }

                    }
                }
                ListBox3.Items.Add(li);
            }
        }

        protected void btndelu_Click(object sender, EventArgs e)
        {
            // The item is removed by its selected ListItem, so only that entry leaves ListBox3 and
            // ListBox2 stays as it is.
            if (ListBox3.SelectedValue.ToString() == "" || ListBox3.SelectedItem == null)
            {
                lbldShow.Text = Resources.SEResource.CSEW0001;
            }
            else
                ListBox3.Items.Remove(ListBox3.SelectedItem);
        }

        protected void btncancel_Click(object sender, EventArgs e)
        {
            clear();
        }

        protected void btnsubmit_Click(object sender, EventArgs e)
        {
            // A submit needs an entry selected in ListBox1 and at least one user in ListBox3.
            // Otherwise nothing is stored.
            if (ListBox1.SelectedItem == null || ListBox1.SelectedValue.ToString() == ""||ListBox3.Items.Count<1)
            {
                lblsubmit.Text = Resources.SEResource.CSEW0003;
            }
            else
            {
                EmailListSettingBLL bll = new EmailListSettingBLL();
                string list_value = "";
                string shu=";";
                try
                {
                    // The selected entry's text is the key for every BLL call. Updatelist is used
                    // when Listcount returns above zero, and Insertlist otherwise.
                    if (bll.Listcount(ListBox1.SelectedItem.Text.ToString()) > 0)
                    {
                        for (int i = 0; i < ListBox3.Items.Count; i++)
                        {
                            list_value = list_value + shu + ListBox3.Items[i].Value.ToString();
                        }
                        // Each value is added with a leading semicolon, and Trim then drops the
                        // outer ones. For example, items "u1" and "u2" build ";u1;u2", which
                        // becomes "u1;u2".
                        string aa = list_value.Trim(new Char[] { ';' });
                        bll.Updatelist(ListBox1.SelectedItem.Text.ToString(), aa);
                    }
                    else
                    {
                        for (int i = 0; i < ListBox3.Items.Count; i++)
                        {
                            list_value = list_value + shu + ListBox3.Items[i].Value.ToString();
                        }
                        string bb = list_value.Trim(new Char[] { ';' });
                        bll.Insertlist(ListBox1.SelectedItem.Text.ToString(), bb);
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                // Any exception from the BLL is rethrown, so the reset and the success message run
                // only after a successful store.
                clear();
                lblsubmit.Text = Resources.SEResource.CSSW0001.ToString();
                
            }
        }
        /// <summary>
        /// Rebuilds ListBox3 from the stored list of the newly selected entry. It clears the list
        /// first, so users from the previous entry never remain.
        /// </summary>
        protected void ListBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListBox2.SelectedIndex = -1;
            ListBox3.Items.Clear();
            EmailListSettingBLL bll = new EmailListSettingBLL();
            DataTable table = null;
            if (bll.Listcount(ListBox1.SelectedItem.Text.ToString())>0)
            {
                if(bll.getlistbyreporttype(ListBox1.SelectedItem.Text.ToString()).Rows.Count>0)
                {
                    table = bll.getlistbyreporttype(ListBox1.SelectedItem.Text.ToString());
                    if (table.Rows[0]["EmailList"].ToString()!="")
                    {
                        // The first row's EmailList column is split on semicolons. Each part is
                        // added only if getusername returns a non-empty name, which is used as the
                        // item's text with the part as its value.
                        string[] list = bll.getlistbyreporttype(ListBox1.SelectedItem.Text.ToString()).Rows[0]["EmailList"].ToString().Split(';');
                        foreach (string s in list)
                        {
                            if (!string.IsNullOrEmpty(bll.getusername(s)))
                            {
                                ListBox3.Items.Add(new ListItem(bll.getusername(s), s));
                            }
                        }
                    }
                }
            }
        }
    }
}
