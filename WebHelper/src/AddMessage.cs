/*
 * Suggestion dialog: Send stores the text box's contents through SqlHelper.AddMessage, even when
 * it is empty, then shows a thank-you box and closes; Cancel only closes, storing nothing.
 */
using HttpHelper;
using System;
using System.Windows.Forms;

namespace WebHelper
{
    public partial class AddMessage : PelsaVia.Main
    {
        public AddMessage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 发送按钮
        /// </summary>
        private void mbtnSend_Click(object sender, EventArgs e)
        {
            SqlHelper sql = new SqlHelper();
            sql.AddMessage(txtMessage.Text);
            MessageBox.Show("留言已发送，谢谢您的建议！");
            this.Close();
        }

        private void mbtnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
