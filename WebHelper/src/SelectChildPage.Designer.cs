namespace WebHelper
{
    partial class SelectChildPage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectChildPage));
            this.clbChildPage = new System.Windows.Forms.CheckedListBox();
            this.metroButton1 = new PelsaVia.Controls.MetroButton();
            this.lbCount = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.mbtnCancel = new PelsaVia.Controls.MetroButton();
            this.mcQX = new PelsaVia.Controls.MetroCheckBox();
            this.mcbFX = new PelsaVia.Controls.MetroCheckBox();
            this.SuspendLayout();
            // 
            // clbChildPage
            // 
            this.clbChildPage.CheckOnClick = true;
            this.clbChildPage.FormattingEnabled = true;
            this.clbChildPage.Location = new System.Drawing.Point(0, 0);
            this.clbChildPage.Name = "clbChildPage";
            this.clbChildPage.Size = new System.Drawing.Size(563, 324);
            this.clbChildPage.TabIndex = 0;
            this.clbChildPage.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clbChildPage_ItemCheck);
            // 
            // metroButton1
            // 
            this.metroButton1.BackColor = System.Drawing.Color.Transparent;
            this.metroButton1.DownImage = ((System.Drawing.Image)(resources.GetObject("metroButton1.DownImage")));
            this.metroButton1.Image = null;
            this.metroButton1.Location = new System.Drawing.Point(175, 330);
            this.metroButton1.MoveImage = ((System.Drawing.Image)(resources.GetObject("metroButton1.MoveImage")));
            this.metroButton1.Name = "metroButton1";
            this.metroButton1.NormalImage = ((System.Drawing.Image)(resources.GetObject("metroButton1.NormalImage")));
            this.metroButton1.Size = new System.Drawing.Size(112, 33);
            this.metroButton1.TabIndex = 1;
            this.metroButton1.Text = "确定";
            this.metroButton1.UseVisualStyleBackColor = false;
            this.metroButton1.Click += new System.EventHandler(this.metroButton1_Click);
            // 
            // lbCount
            // 
            this.lbCount.AutoSize = true;
            this.lbCount.Location = new System.Drawing.Point(114, 340);
            this.lbCount.Name = "lbCount";
            this.lbCount.Size = new System.Drawing.Size(41, 12);
            this.lbCount.TabIndex = 2;
            this.lbCount.Text = "label1";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 376);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(245, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "只支持抓取同一域下的子页面（包括二级域）";
            // 
            // mbtnCancel
            // 
            this.mbtnCancel.BackColor = System.Drawing.Color.Transparent;
            this.mbtnCancel.DownImage = ((System.Drawing.Image)(resources.GetObject("mbtnCancel.DownImage")));
            this.mbtnCancel.Image = null;
            this.mbtnCancel.Location = new System.Drawing.Point(293, 330);
            this.mbtnCancel.MoveImage = ((System.Drawing.Image)(resources.GetObject("mbtnCancel.MoveImage")));
            this.mbtnCancel.Name = "mbtnCancel";
            this.mbtnCancel.NormalImage = ((System.Drawing.Image)(resources.GetObject("mbtnCancel.NormalImage")));
            this.mbtnCancel.Size = new System.Drawing.Size(112, 33);
            this.mbtnCancel.TabIndex = 1;
            this.mbtnCancel.Text = "取消";
            this.mbtnCancel.UseVisualStyleBackColor = false;
            this.mbtnCancel.Click += new System.EventHandler(this.mbtnCancel_Click);
            // 
            // mcQX
            // 
            this.mcQX.BackColor = System.Drawing.Color.Transparent;
            this.mcQX.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.mcQX.Checked = true;
            this.mcQX.Location = new System.Drawing.Point(12, 340);
            this.mcQX.Name = "mcQX";
            this.mcQX.Size = new System.Drawing.Size(50, 17);
            this.mcQX.TabIndex = 4;
            this.mcQX.Text = "全选";
            this.mcQX.Click += new System.EventHandler(this.mcQX_Click);
            // 
            // mcbFX
            // 
            this.mcbFX.BackColor = System.Drawing.Color.Transparent;
            this.mcbFX.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.mcbFX.Checked = false;
            this.mcbFX.Location = new System.Drawing.Point(56, 340);
            this.mcbFX.Name = "mcbFX";
            this.mcbFX.Size = new System.Drawing.Size(52, 17);
            this.mcbFX.TabIndex = 4;
            this.mcbFX.Text = "反选";
            this.mcbFX.Click += new System.EventHandler(this.mcbFX_Click);
            // 
            // SelectChildPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(563, 397);
            this.Controls.Add(this.mcbFX);
            this.Controls.Add(this.mcQX);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbCount);
            this.Controls.Add(this.mbtnCancel);
            this.Controls.Add(this.metroButton1);
            this.Controls.Add(this.clbChildPage);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SelectChildPage";
            this.Text = "SelectChildPage";
            this.Load += new System.EventHandler(this.SelectChildPage_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckedListBox clbChildPage;
        private PelsaVia.Controls.MetroButton metroButton1;
        private System.Windows.Forms.Label lbCount;
        private System.Windows.Forms.Label label1;
        private PelsaVia.Controls.MetroButton mbtnCancel;
        private PelsaVia.Controls.MetroCheckBox mcQX;
        private PelsaVia.Controls.MetroCheckBox mcbFX;
    }
}
