namespace WebHelper
{
    partial class AddMessage
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.txtMessage = new System.Windows.Forms.TextBox();
            this.mbtnSend = new PelsaVia.Controls.MetroButton();
            this.mbtnCancel = new PelsaVia.Controls.MetroButton();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(137, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "留言建议";
            // 
            // txtMessage
            // 
            this.txtMessage.Location = new System.Drawing.Point(12, 32);
            this.txtMessage.Multiline = true;
            this.txtMessage.Name = "txtMessage";
            this.txtMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtMessage.Size = new System.Drawing.Size(400, 180);
            this.txtMessage.TabIndex = 1;
            // 
            // mbtnSend
            // 
            this.mbtnSend.BackColor = System.Drawing.Color.Transparent;
            this.mbtnSend.Location = new System.Drawing.Point(96, 222);
            this.mbtnSend.Name = "mbtnSend";
            this.mbtnSend.Size = new System.Drawing.Size(112, 33);
            this.mbtnSend.TabIndex = 2;
            this.mbtnSend.Text = "发送";
            this.mbtnSend.UseVisualStyleBackColor = false;
            this.mbtnSend.Click += new System.EventHandler(this.mbtnSend_Click);
            // 
            // mbtnCancel
            // 
            this.mbtnCancel.BackColor = System.Drawing.Color.Transparent;
            this.mbtnCancel.Location = new System.Drawing.Point(216, 222);
            this.mbtnCancel.Name = "mbtnCancel";
            this.mbtnCancel.Size = new System.Drawing.Size(112, 33);
            this.mbtnCancel.TabIndex = 3;
            this.mbtnCancel.Text = "取消";
            this.mbtnCancel.UseVisualStyleBackColor = false;
            this.mbtnCancel.Click += new System.EventHandler(this.mbtnCancel_Click);
            // 
            // AddMessage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.SkyBlue;
            this.ClientSize = new System.Drawing.Size(424, 267);
            this.Controls.Add(this.mbtnCancel);
            this.Controls.Add(this.mbtnSend);
            this.Controls.Add(this.txtMessage);
            this.Controls.Add(this.label1);
            this.Name = "AddMessage";
            this.Text = "留言建议";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtMessage;
        private PelsaVia.Controls.MetroButton mbtnSend;
        private PelsaVia.Controls.MetroButton mbtnCancel;
    }
}
