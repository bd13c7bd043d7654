/*
 * Lets the user choose which child-page URLs to hand to the owning Main form. The caller passes
 * the candidates to the constructor and must set parentUrl before the form loads, because Load
 * keeps only candidates containing that URL's domain. Load fills the checked list and
 * listedPageUrl in step, the check handlers keep lbCount current, and confirming sends the checked
 * entries to main and starts DownAllChildPage.
 */
using HttpHelper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace WebHelper
{
    public partial class SelectChildPage : PelsaVia.Main
    {
        public List<PageUrl> pageUrl = new List<PageUrl>();
        /// <summary>
        /// Kept entries, in the same order as the list rows, so a row index picks its entry.
        /// </summary>
        public List<PageUrl> listedPageUrl = new List<PageUrl>();
        public string parentUrl = "";
        Main main = null;
        public SelectChildPage(List<PageUrl> pageUrl, Main main)
        {
            InitializeComponent();
            this.pageUrl = pageUrl;
            this.main = main;
        }

        private void SelectChildPage_Load(object sender, EventArgs e)
        {
            string domain = LinkHelper.GetDomain(parentUrl);
            // Index of the last row added; starting at -1 makes the first added row 0.
            int i = -1;
            for (int j = 0; j < pageUrl.Count; j++)
            {
                // Cuts the URL at its first '#', e.g. "a/b.html#top" becomes "a/b.html", so
                // anchors into one page share a row; a '#' at position 0 is left alone.
                if (pageUrl[j].NewUrl.IndexOf("#") > 0) pageUrl[j].NewUrl = pageUrl[j].NewUrl.Substring(0, pageUrl[j].NewUrl.IndexOf("#"));
                //只加载域名相同的子URL
                if (!pageUrl[j].NewUrl.Contains(domain)) continue;
                bool isAdd = true;
                // A URL already listed is skipped, so each URL gets one row.
                foreach (var item in listedPageUrl)//去掉重复的URL
                {
                    if (item.NewUrl == pageUrl[j].NewUrl) isAdd = false;
                }
                if (isAdd)
                {
                    clbChildPage.Items.Add(pageUrl[j].NewUrl);
                    i++;
                    clbChildPage.SetItemChecked(i, true);
                    listedPageUrl.Add(pageUrl[j]);
                }
            }
        }
        /// <summary>
        /// 确定按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void metroButton1_Click(object sender, EventArgs e)
        {
            List<PageUrl> url = new List<PageUrl>();
            main.childUrl.Clear();
            for (int i = 0; i < clbChildPage.Items.Count; i++)
            {
                if (clbChildPage.GetItemChecked(i))
                {
                    // Row i of clbChildPage matches listedPageUrl[i] because Load adds each URL to
                    // both in the same order.
                    url.Add(listedPageUrl[i]);
                }
            }
            main.childUrl = url;
            main.parentUrl = parentUrl;
            main.DownAllChildPage();
            this.Close();
        }

        private void clbChildPage_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the row's state changes, so CheckedItems.Count still leaves
            // out this change and the handler adds or subtracts one: with 3 of 5 checked, checking
            // another shows "4/5".
            if (e.NewValue == CheckState.Checked)
            {
                lbCount.Text = (clbChildPage.CheckedItems.Count + 1) + "/" + clbChildPage.Items.Count;
                if (clbChildPage.CheckedItems.Count + 1 == clbChildPage.Items.Count)
                    mcQX.Checked = true;
            }
            if (e.NewValue == CheckState.Unchecked)
            {
                lbCount.Text = (clbChildPage.CheckedItems.Count - 1) + "/" + clbChildPage.Items.Count;
            }
        }

        private void mbtnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void mcQX_Click(object sender, EventArgs e)
        {
            // Sets every row to match mcQX; each SetItemChecked raises ItemCheck, which updates
            // lbCount.
            if (mcQX.Checked == true)
            {
                for (int i = 0; i < clbChildPage.Items.Count; i++)//全选
                {
                    clbChildPage.SetItemChecked(i, true);
                }
            }
            else
            {
                for (int i = 0; i < clbChildPage.Items.Count; i++)
                {
                    clbChildPage.SetItemChecked(i, false);
                }
            }
          
        }

        private void mcbFX_Click(object sender, EventArgs e)
        {
            // Flips each row, so with 2 of 5 checked, 3 end up checked.
            for (int i = 0; i < clbChildPage.Items.Count; i++)//反选
            {
                if (clbChildPage.GetItemChecked(i))
                {
                    clbChildPage.SetItemChecked(i, false);
                }
                else
                {
                    clbChildPage.SetItemChecked(i, true);
                }
            }
        }
    }
}
