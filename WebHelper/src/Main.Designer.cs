namespace WebHelper
{
    partial class Main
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            this.metroButtonClose1 = new PelsaVia.Controls.MetroButtonClose();
            this.metroButtonMin1 = new PelsaVia.Controls.MetroButtonMin();
            this.metroTabControl1 = new PelsaVia.Controls.MetroTabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.label2 = new System.Windows.Forms.Label();
            this.txtPath = new System.Windows.Forms.TextBox();
            this.myLoding = new PelsaVia.Controls.MyLoading();
            this.mcbIsChild = new PelsaVia.Controls.MetroCheckBox();
            this.lbResult = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.mcbFlash = new PelsaVia.Controls.MetroCheckBox();
            this.mcbImage = new PelsaVia.Controls.MetroCheckBox();
            this.mcbMusic = new PelsaVia.Controls.MetroCheckBox();
            this.mcbJs = new PelsaVia.Controls.MetroCheckBox();
            this.mcbCss = new PelsaVia.Controls.MetroCheckBox();
            this.mbtnSelectPath = new PelsaVia.Controls.MetroButton();
            this.mbtnGet = new PelsaVia.Controls.MetroButton();
            this.mtxtUrl = new PelsaVia.Controls.MetroTextBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.myLodingImages = new PelsaVia.Controls.MyLoading();
            this.mtbImageGet = new PelsaVia.Controls.MetroButton();
            this.mtxtUrlImage = new PelsaVia.Controls.MetroTextBox();
            this.flpImages = new System.Windows.Forms.FlowLayoutPanel();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.myLodingTem = new PelsaVia.Controls.MyLoading();
            this.mbtnNextPage = new PelsaVia.Controls.MetroButton();
            this.mbtnPreviousPage = new PelsaVia.Controls.MetroButton();
            this.mbtnSearch = new PelsaVia.Controls.MetroButton();
            this.mtxtKey = new PelsaVia.Controls.MetroTextBox();
            this.flpTems = new System.Windows.Forms.FlowLayoutPanel();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.mbtnImageNextPage = new PelsaVia.Controls.MetroButton();
            this.mbtnImagePreviousPage = new PelsaVia.Controls.MetroButton();
            this.mbtnImageSearch = new PelsaVia.Controls.MetroButton();
            this.mtxtImageKey = new PelsaVia.Controls.MetroTextBox();
            this.flpImage = new System.Windows.Forms.FlowLayoutPanel();
            this.fbdPath = new System.Windows.Forms.FolderBrowserDialog();
            this.lblVersion = new System.Windows.Forms.Label();
            this.llbCheckUpdate = new System.Windows.Forms.LinkLabel();
            this.llbMessage = new System.Windows.Forms.LinkLabel();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label3 = new System.Windows.Forms.Label();
            this.metroTabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // metroButtonClose1
            // 
            this.metroButtonClose1.BackColor = System.Drawing.Color.Transparent;
            this.metroButtonClose1.Location = new System.Drawing.Point(1142, 0);
            this.metroButtonClose1.MaximumSize = new System.Drawing.Size(30, 27);
            this.metroButtonClose1.MinimumSize = new System.Drawing.Size(30, 27);
            this.metroButtonClose1.Name = "metroButtonClose1";
            this.metroButtonClose1.Size = new System.Drawing.Size(30, 27);
            this.metroButtonClose1.TabIndex = 0;
            this.metroButtonClose1.Click += new System.EventHandler(this.metroButtonClose1_Click);
            // 
            // metroButtonMin1
            // 
            this.metroButtonMin1.BackColor = System.Drawing.Color.Transparent;
            this.metroButtonMin1.Location = new System.Drawing.Point(1106, 0);
            this.metroButtonMin1.Name = "metroButtonMin1";
            this.metroButtonMin1.Size = new System.Drawing.Size(30, 27);
            this.metroButtonMin1.TabIndex = 1;
            this.metroButtonMin1.Click += new System.EventHandler(this.metroButtonMin1_Click);
            // 
            // metroTabControl1
            // 
            this.metroTabControl1.BackColor = System.Drawing.Color.Transparent;
            this.metroTabControl1.Controls.Add(this.tabPage1);
            this.metroTabControl1.Controls.Add(this.tabPage2);
            this.metroTabControl1.Controls.Add(this.tabPage3);
            this.metroTabControl1.Controls.Add(this.tabPage4);
            this.metroTabControl1.ItemSize = new System.Drawing.Size(80, 32);
            this.metroTabControl1.Location = new System.Drawing.Point(12, 30);
            this.metroTabControl1.Name = "metroTabControl1";
            this.metroTabControl1.SelectedIndex = 0;
            this.metroTabControl1.Size = new System.Drawing.Size(830, 528);
            this.metroTabControl1.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.metroTabControl1.TabIndex = 2;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.txtPath);
            this.tabPage1.Controls.Add(this.myLoding);
            this.tabPage1.Controls.Add(this.mcbIsChild);
            this.tabPage1.Controls.Add(this.lbResult);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.mcbFlash);
            this.tabPage1.Controls.Add(this.mcbImage);
            this.tabPage1.Controls.Add(this.mcbMusic);
            this.tabPage1.Controls.Add(this.mcbJs);
            this.tabPage1.Controls.Add(this.mcbCss);
            this.tabPage1.Controls.Add(this.mbtnSelectPath);
            this.tabPage1.Controls.Add(this.mbtnGet);
            this.tabPage1.Controls.Add(this.mtxtUrl);
            this.tabPage1.Location = new System.Drawing.Point(4, 36);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(822, 488);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "整站抓取";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(25, 95);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 12);
            this.label2.TabIndex = 9;
            this.label2.Text = "保存路径:";
            // 
            // txtPath
            // 
            this.txtPath.Enabled = false;
            this.txtPath.Location = new System.Drawing.Point(90, 92);
            this.txtPath.Name = "txtPath";
            this.txtPath.Size = new System.Drawing.Size(378, 21);
            this.txtPath.TabIndex = 8;
            // 
            // myLoding
            // 
            this.myLoding.BackColor = System.Drawing.Color.Transparent;
            this.myLoding.IsRun = false;
            this.myLoding.Location = new System.Drawing.Point(474, 24);
            this.myLoding.Name = "myLoding";
            this.myLoding.Size = new System.Drawing.Size(26, 20);
            this.myLoding.TabIndex = 7;
            // 
            // mcbIsChild
            // 
            this.mcbIsChild.BackColor = System.Drawing.Color.Transparent;
            this.mcbIsChild.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.mcbIsChild.Checked = false;
            this.mcbIsChild.Location = new System.Drawing.Point(226, 27);
            this.mcbIsChild.Name = "mcbIsChild";
            this.mcbIsChild.Size = new System.Drawing.Size(111, 17);
            this.mcbIsChild.TabIndex = 5;
            this.mcbIsChild.Text = "是否获取子页面";
            // 
            // lbResult
            // 
            this.lbResult.FormattingEnabled = true;
            this.lbResult.ItemHeight = 12;
            this.lbResult.Items.AddRange(new object[] {
            "请输入网站地址开始抓取"});
            this.lbResult.Location = new System.Drawing.Point(25, 122);
            this.lbResult.Name = "lbResult";
            this.lbResult.Size = new System.Drawing.Size(772, 340);
            this.lbResult.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(21, 59);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "可选项：";
            // 
            // mcbFlash
            // 
            this.mcbFlash.BackColor = System.Drawing.Color.Transparent;
            this.mcbFlash.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.mcbFlash.Checked = true;
            this.mcbFlash.Location = new System.Drawing.Point(355, 59);
            this.mcbFlash.Name = "mcbFlash";
            this.mcbFlash.Size = new System.Drawing.Size(57, 17);
            this.mcbFlash.TabIndex = 2;
            this.mcbFlash.Text = "Flash";
            // 
            // mcbImage
            // 
            this.mcbImage.BackColor = System.Drawing.Color.Transparent;
            this.mcbImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.mcbImage.Checked = true;
            this.mcbImage.Location = new System.Drawing.Point(80, 59);
            this.mcbImage.Name = "mcbImage";
            this.mcbImage.Size = new System.Drawing.Size(40, 17);
            this.mcbImage.TabIndex = 2;
            this.mcbImage.Text = "图片";
            // 
            // mcbMusic
            // 
            this.mcbMusic.BackColor = System.Drawing.Color.Transparent;
            this.mcbMusic.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.mcbMusic.Checked = true;
            this.mcbMusic.Location = new System.Drawing.Point(297, 59);
            this.mcbMusic.Name = "mcbMusic";
            this.mcbMusic.Size = new System.Drawing.Size(40, 17);
            this.mcbMusic.TabIndex = 2;
            this.mcbMusic.Text = "音乐";
            // 
            // mcbJs
            // 
            this.mcbJs.BackColor = System.Drawing.Color.Transparent;
            this.mcbJs.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.mcbJs.Checked = true;
            this.mcbJs.Location = new System.Drawing.Point(196, 59);
            this.mcbJs.Name = "mcbJs";
            this.mcbJs.Size = new System.Drawing.Size(83, 17);
            this.mcbJs.TabIndex = 2;
            this.mcbJs.Text = "javascript";
            // 
            // mcbCss
            // 
            this.mcbCss.BackColor = System.Drawing.Color.Transparent;
            this.mcbCss.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.mcbCss.Checked = true;
            this.mcbCss.Location = new System.Drawing.Point(138, 59);
            this.mcbCss.Name = "mcbCss";
            this.mcbCss.Size = new System.Drawing.Size(40, 17);
            this.mcbCss.TabIndex = 2;
            this.mcbCss.Text = "css";
            // 
            // mbtnSelectPath
            // 
            this.mbtnSelectPath.BackColor = System.Drawing.Color.Transparent;
            this.mbtnSelectPath.DownImage = ((System.Drawing.Image)(resources.GetObject("mbtnSelectPath.DownImage")));
            this.mbtnSelectPath.Image = null;
            this.mbtnSelectPath.Location = new System.Drawing.Point(464, 90);
            this.mbtnSelectPath.MoveImage = ((System.Drawing.Image)(resources.GetObject("mbtnSelectPath.MoveImage")));
            this.mbtnSelectPath.Name = "mbtnSelectPath";
            this.mbtnSelectPath.NormalImage = ((System.Drawing.Image)(resources.GetObject("mbtnSelectPath.NormalImage")));
            this.mbtnSelectPath.Size = new System.Drawing.Size(89, 26);
            this.mbtnSelectPath.TabIndex = 1;
            this.mbtnSelectPath.Text = "选择路径";
            this.mbtnSelectPath.UseVisualStyleBackColor = false;
            this.mbtnSelectPath.Click += new System.EventHandler(this.mbtnSelectPath_Click);
            // 
            // mbtnGet
            // 
            this.mbtnGet.BackColor = System.Drawing.Color.Transparent;
            this.mbtnGet.DownImage = ((System.Drawing.Image)(resources.GetObject("mbtnGet.DownImage")));
            this.mbtnGet.Image = null;
            this.mbtnGet.Location = new System.Drawing.Point(343, 18);
            this.mbtnGet.MoveImage = ((System.Drawing.Image)(resources.GetObject("mbtnGet.MoveImage")));
            this.mbtnGet.Name = "mbtnGet";
            this.mbtnGet.NormalImage = ((System.Drawing.Image)(resources.GetObject("mbtnGet.NormalImage")));
            this.mbtnGet.Size = new System.Drawing.Size(125, 30);
            this.mbtnGet.TabIndex = 1;
            this.mbtnGet.Text = "抓取";
            this.mbtnGet.UseVisualStyleBackColor = false;
            this.mbtnGet.Click += new System.EventHandler(this.mbtnGet_Click);
            // 
            // mtxtUrl
            // 
            this.mtxtUrl.BackColor = System.Drawing.Color.Transparent;
            this.mtxtUrl.IsPassWord = false;
            this.mtxtUrl.Location = new System.Drawing.Point(25, 18);
            this.mtxtUrl.MaximumSize = new System.Drawing.Size(195, 30);
            this.mtxtUrl.MinimumSize = new System.Drawing.Size(195, 30);
            this.mtxtUrl.Name = "mtxtUrl";
            this.mtxtUrl.Size = new System.Drawing.Size(195, 30);
            this.mtxtUrl.TabIndex = 0;
            this.mtxtUrl.WaterText = "请输入网站地址";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.myLodingImages);
            this.tabPage2.Controls.Add(this.mtbImageGet);
            this.tabPage2.Controls.Add(this.mtxtUrlImage);
            this.tabPage2.Controls.Add(this.flpImages);
            this.tabPage2.Location = new System.Drawing.Point(4, 36);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(822, 488);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "单页图片抓取";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // myLodingImages
            // 
            this.myLodingImages.BackColor = System.Drawing.Color.Transparent;
            this.myLodingImages.IsRun = false;
            this.myLodingImages.Location = new System.Drawing.Point(348, 19);
            this.myLodingImages.Name = "myLodingImages";
            this.myLodingImages.Size = new System.Drawing.Size(26, 20);
            this.myLodingImages.TabIndex = 8;
            // 
            // mtbImageGet
            // 
            this.mtbImageGet.BackColor = System.Drawing.Color.Transparent;
            this.mtbImageGet.DownImage = ((System.Drawing.Image)(resources.GetObject("mtbImageGet.DownImage")));
            this.mtbImageGet.Image = null;
            this.mtbImageGet.Location = new System.Drawing.Point(216, 9);
            this.mtbImageGet.MoveImage = ((System.Drawing.Image)(resources.GetObject("mtbImageGet.MoveImage")));
            this.mtbImageGet.Name = "mtbImageGet";
            this.mtbImageGet.NormalImage = ((System.Drawing.Image)(resources.GetObject("mtbImageGet.NormalImage")));
            this.mtbImageGet.Size = new System.Drawing.Size(125, 30);
            this.mtbImageGet.TabIndex = 7;
            this.mtbImageGet.Text = "抓取";
            this.mtbImageGet.UseVisualStyleBackColor = false;
            this.mtbImageGet.Click += new System.EventHandler(this.mtbImageGet_Click);
            // 
            // mtxtUrlImage
            // 
            this.mtxtUrlImage.BackColor = System.Drawing.Color.Transparent;
            this.mtxtUrlImage.IsPassWord = false;
            this.mtxtUrlImage.Location = new System.Drawing.Point(15, 9);
            this.mtxtUrlImage.MaximumSize = new System.Drawing.Size(195, 30);
            this.mtxtUrlImage.MinimumSize = new System.Drawing.Size(195, 30);
            this.mtxtUrlImage.Name = "mtxtUrlImage";
            this.mtxtUrlImage.Size = new System.Drawing.Size(195, 30);
            this.mtxtUrlImage.TabIndex = 6;
            this.mtxtUrlImage.WaterText = "请输入网站地址";
            // 
            // flpImages
            // 
            this.flpImages.AutoScroll = true;
            this.flpImages.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.flpImages.Location = new System.Drawing.Point(5, 50);
            this.flpImages.Name = "flpImages";
            this.flpImages.Size = new System.Drawing.Size(813, 430);
            this.flpImages.TabIndex = 0;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.myLodingTem);
            this.tabPage3.Controls.Add(this.mbtnNextPage);
            this.tabPage3.Controls.Add(this.mbtnPreviousPage);
            this.tabPage3.Controls.Add(this.mbtnSearch);
            this.tabPage3.Controls.Add(this.mtxtKey);
            this.tabPage3.Controls.Add(this.flpTems);
            this.tabPage3.Location = new System.Drawing.Point(4, 36);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(822, 488);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "模版库";
            this.tabPage3.UseVisualStyleBackColor = true;
            this.tabPage3.Enter += new System.EventHandler(this.tabPage3_Enter);
            // 
            // myLodingTem
            // 
            this.myLodingTem.BackColor = System.Drawing.Color.Transparent;
            this.myLodingTem.IsRun = false;
            this.myLodingTem.Location = new System.Drawing.Point(353, 14);
            this.myLodingTem.Name = "myLodingTem";
            this.myLodingTem.Size = new System.Drawing.Size(26, 20);
            this.myLodingTem.TabIndex = 11;
            // 
            // mbtnNextPage
            // 
            this.mbtnNextPage.BackColor = System.Drawing.Color.Transparent;
            this.mbtnNextPage.DownImage = ((System.Drawing.Image)(resources.GetObject("mbtnNextPage.DownImage")));
            this.mbtnNextPage.Enabled = false;
            this.mbtnNextPage.Image = null;
            this.mbtnNextPage.Location = new System.Drawing.Point(138, 441);
            this.mbtnNextPage.MoveImage = ((System.Drawing.Image)(resources.GetObject("mbtnNextPage.MoveImage")));
            this.mbtnNextPage.Name = "mbtnNextPage";
            this.mbtnNextPage.NormalImage = ((System.Drawing.Image)(resources.GetObject("mbtnNextPage.NormalImage")));
            this.mbtnNextPage.Size = new System.Drawing.Size(82, 30);
            this.mbtnNextPage.TabIndex = 10;
            this.mbtnNextPage.Text = "下一页";
            this.mbtnNextPage.UseVisualStyleBackColor = false;
            this.mbtnNextPage.Click += new System.EventHandler(this.mbtnNextPage_Click);
            // 
            // mbtnPreviousPage
            // 
            this.mbtnPreviousPage.BackColor = System.Drawing.Color.Transparent;
            this.mbtnPreviousPage.DownImage = ((System.Drawing.Image)(resources.GetObject("mbtnPreviousPage.DownImage")));
            this.mbtnPreviousPage.Enabled = false;
            this.mbtnPreviousPage.Image = null;
            this.mbtnPreviousPage.Location = new System.Drawing.Point(50, 441);
            this.mbtnPreviousPage.MoveImage = ((System.Drawing.Image)(resources.GetObject("mbtnPreviousPage.MoveImage")));
            this.mbtnPreviousPage.Name = "mbtnPreviousPage";
            this.mbtnPreviousPage.NormalImage = ((System.Drawing.Image)(resources.GetObject("mbtnPreviousPage.NormalImage")));
            this.mbtnPreviousPage.Size = new System.Drawing.Size(82, 30);
            this.mbtnPreviousPage.TabIndex = 10;
            this.mbtnPreviousPage.Text = "上一页";
            this.mbtnPreviousPage.UseVisualStyleBackColor = false;
            this.mbtnPreviousPage.Click += new System.EventHandler(this.mbtnPreviousPage_Click);
            // 
            // mbtnSearch
            // 
            this.mbtnSearch.BackColor = System.Drawing.Color.Transparent;
            this.mbtnSearch.DownImage = ((System.Drawing.Image)(resources.GetObject("mbtnSearch.DownImage")));
            this.mbtnSearch.Image = null;
            this.mbtnSearch.Location = new System.Drawing.Point(216, 9);
            this.mbtnSearch.MoveImage = ((System.Drawing.Image)(resources.GetObject("mbtnSearch.MoveImage")));
            this.mbtnSearch.Name = "mbtnSearch";
            this.mbtnSearch.NormalImage = ((System.Drawing.Image)(resources.GetObject("mbtnSearch.NormalImage")));
            this.mbtnSearch.Size = new System.Drawing.Size(125, 30);
            this.mbtnSearch.TabIndex = 10;
            this.mbtnSearch.Text = "搜索";
            this.mbtnSearch.UseVisualStyleBackColor = false;
            this.mbtnSearch.Click += new System.EventHandler(this.mbtnSearch_Click);
            // 
            // mtxtKey
            // 
            this.mtxtKey.BackColor = System.Drawing.Color.Transparent;
            this.mtxtKey.IsPassWord = false;
            this.mtxtKey.Location = new System.Drawing.Point(15, 9);
            this.mtxtKey.MaximumSize = new System.Drawing.Size(195, 30);
            this.mtxtKey.MinimumSize = new System.Drawing.Size(195, 30);
            this.mtxtKey.Name = "mtxtKey";
            this.mtxtKey.Size = new System.Drawing.Size(195, 30);
            this.mtxtKey.TabIndex = 9;
            this.mtxtKey.WaterText = "请输入搜索关键字";
            // 
            // flpTems
            // 
            this.flpTems.AutoScroll = true;
            this.flpTems.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.flpTems.Location = new System.Drawing.Point(5, 50);
            this.flpTems.Name = "flpTems";
            this.flpTems.Size = new System.Drawing.Size(813, 390);
            this.flpTems.TabIndex = 8;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.mbtnImageNextPage);
            this.tabPage4.Controls.Add(this.mbtnImagePreviousPage);
            this.tabPage4.Controls.Add(this.mbtnImageSearch);
            this.tabPage4.Controls.Add(this.mtxtImageKey);
            this.tabPage4.Controls.Add(this.flpImage);
            this.tabPage4.Location = new System.Drawing.Point(4, 36);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(822, 488);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "图片库";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // mbtnImageNextPage
            // 
            this.mbtnImageNextPage.BackColor = System.Drawing.Color.Transparent;
            this.mbtnImageNextPage.DownImage = ((System.Drawing.Image)(resources.GetObject("mbtnImageNextPage.DownImage")));
            this.mbtnImageNextPage.Enabled = false;
            this.mbtnImageNextPage.Image = null;
            this.mbtnImageNextPage.Location = new System.Drawing.Point(138, 441);
            this.mbtnImageNextPage.MoveImage = ((System.Drawing.Image)(resources.GetObject("mbtnImageNextPage.MoveImage")));
            this.mbtnImageNextPage.Name = "mbtnImageNextPage";
            this.mbtnImageNextPage.NormalImage = ((System.Drawing.Image)(resources.GetObject("mbtnImageNextPage.NormalImage")));
            this.mbtnImageNextPage.Size = new System.Drawing.Size(82, 30);
            this.mbtnImageNextPage.TabIndex = 13;
            this.mbtnImageNextPage.Text = "下一页";
            this.mbtnImageNextPage.UseVisualStyleBackColor = false;
            this.mbtnImageNextPage.Click += new System.EventHandler(this.mbtnImageNextPage_Click);
            // 
            // mbtnImagePreviousPage
            // 
            this.mbtnImagePreviousPage.BackColor = System.Drawing.Color.Transparent;
            this.mbtnImagePreviousPage.DownImage = ((System.Drawing.Image)(resources.GetObject("mbtnImagePreviousPage.DownImage")));
            this.mbtnImagePreviousPage.Enabled = false;
            this.mbtnImagePreviousPage.Image = null;
            this.mbtnImagePreviousPage.Location = new System.Drawing.Point(50, 441);
            this.mbtnImagePreviousPage.MoveImage = ((System.Drawing.Image)(resources.GetObject("mbtnImagePreviousPage.MoveImage")));
            this.mbtnImagePreviousPage.Name = "mbtnImagePreviousPage";
            this.mbtnImagePreviousPage.NormalImage = ((System.Drawing.Image)(resources.GetObject("mbtnImagePreviousPage.NormalImage")));
            this.mbtnImagePreviousPage.Size = new System.Drawing.Size(82, 30);
            this.mbtnImagePreviousPage.TabIndex = 14;
            this.mbtnImagePreviousPage.Text = "上一页";
            this.mbtnImagePreviousPage.UseVisualStyleBackColor = false;
            this.mbtnImagePreviousPage.Click += new System.EventHandler(this.mbtnImagePreviousPage_Click);
            // 
            // mbtnImageSearch
            // 
            this.mbtnImageSearch.BackColor = System.Drawing.Color.Transparent;
            this.mbtnImageSearch.DownImage = ((System.Drawing.Image)(resources.GetObject("mbtnImageSearch.DownImage")));
            this.mbtnImageSearch.Image = null;
            this.mbtnImageSearch.Location = new System.Drawing.Point(216, 9);
            this.mbtnImageSearch.MoveImage = ((System.Drawing.Image)(resources.GetObject("mbtnImageSearch.MoveImage")));
            this.mbtnImageSearch.Name = "mbtnImageSearch";
            this.mbtnImageSearch.NormalImage = ((System.Drawing.Image)(resources.GetObject("mbtnImageSearch.NormalImage")));
            this.mbtnImageSearch.Size = new System.Drawing.Size(125, 30);
            this.mbtnImageSearch.TabIndex = 15;
            this.mbtnImageSearch.Text = "搜索";
            this.mbtnImageSearch.UseVisualStyleBackColor = false;
            this.mbtnImageSearch.Click += new System.EventHandler(this.mbtnImageSearch_Click);
            // 
            // mtxtImageKey
            // 
            this.mtxtImageKey.BackColor = System.Drawing.Color.Transparent;
            this.mtxtImageKey.IsPassWord = false;
            this.mtxtImageKey.Location = new System.Drawing.Point(15, 9);
            this.mtxtImageKey.MaximumSize = new System.Drawing.Size(195, 30);
            this.mtxtImageKey.MinimumSize = new System.Drawing.Size(195, 30);
            this.mtxtImageKey.Name = "mtxtImageKey";
            this.mtxtImageKey.Size = new System.Drawing.Size(195, 30);
            this.mtxtImageKey.TabIndex = 12;
            this.mtxtImageKey.WaterText = "请输入搜索关键字";
            // 
            // flpImage
            // 
            this.flpImage.AutoScroll = true;
            this.flpImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.flpImage.Location = new System.Drawing.Point(5, 50);
            this.flpImage.Name = "flpImage";
            this.flpImage.Size = new System.Drawing.Size(813, 390);
            this.flpImage.TabIndex = 11;
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new System.Drawing.Point(23, 573);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(53, 12);
            this.lblVersion.TabIndex = 3;
            this.lblVersion.Text = "当前版本";
            // 
            // llbCheckUpdate
            // 
            this.llbCheckUpdate.AutoSize = true;
            this.llbCheckUpdate.Location = new System.Drawing.Point(181, 573);
            this.llbCheckUpdate.Name = "llbCheckUpdate";
            this.llbCheckUpdate.Size = new System.Drawing.Size(53, 12);
            this.llbCheckUpdate.TabIndex = 4;
            this.llbCheckUpdate.TabStop = true;
            this.llbCheckUpdate.Text = "检查更新";
            this.llbCheckUpdate.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbCheckUpdate_LinkClicked);
            // 
            // llbMessage
            // 
            this.llbMessage.AutoSize = true;
            this.llbMessage.Location = new System.Drawing.Point(240, 573);
            this.llbMessage.Name = "llbMessage";
            this.llbMessage.Size = new System.Drawing.Size(53, 12);
            this.llbMessage.TabIndex = 5;
            this.llbMessage.TabStop = true;
            this.llbMessage.Text = "留言建议";
            this.llbMessage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbMessage_LinkClicked);
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(299, 573);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(53, 12);
            this.linkLabel1.TabIndex = 6;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "联系作者";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(848, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(58, 48);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 7;
            this.pictureBox1.TabStop = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("华文隶书", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.ForeColor = System.Drawing.Color.Gray;
            this.label3.Location = new System.Drawing.Point(912, 24);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(178, 24);
            this.label3.TabIndex = 8;
            this.label3.Text = "一把抓网页工具";
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.SkyBlue;
            this.ClientSize = new System.Drawing.Size(1171, 599);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.llbMessage);
            this.Controls.Add(this.llbCheckUpdate);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.metroButtonClose1);
            this.Controls.Add(this.metroButtonMin1);
            this.Controls.Add(this.metroTabControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Main";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.metroTabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private PelsaVia.Controls.MetroButtonClose metroButtonClose1;
        private PelsaVia.Controls.MetroButtonMin metroButtonMin1;
        private PelsaVia.Controls.MetroTabControl metroTabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Label label1;
        private PelsaVia.Controls.MetroCheckBox mcbFlash;
        private PelsaVia.Controls.MetroCheckBox mcbImage;
        private PelsaVia.Controls.MetroCheckBox mcbMusic;
        private PelsaVia.Controls.MetroCheckBox mcbJs;
        private PelsaVia.Controls.MetroCheckBox mcbCss;
        private PelsaVia.Controls.MetroButton mbtnGet;
        private PelsaVia.Controls.MetroTextBox mtxtUrl;
        private PelsaVia.Controls.MetroCheckBox mcbIsChild;
        private System.Windows.Forms.ListBox lbResult;
        private PelsaVia.Controls.MyLoading myLoding;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtPath;
        private PelsaVia.Controls.MetroButton mbtnSelectPath;
        private System.Windows.Forms.FolderBrowserDialog fbdPath;
        private System.Windows.Forms.FlowLayoutPanel flpImages;
        private PelsaVia.Controls.MetroButton mtbImageGet;
        private PelsaVia.Controls.MetroTextBox mtxtUrlImage;
        private PelsaVia.Controls.MyLoading myLodingImages;
        private System.Windows.Forms.TabPage tabPage3;
        private PelsaVia.Controls.MyLoading myLodingTem;
        private PelsaVia.Controls.MetroButton mbtnSearch;
        private PelsaVia.Controls.MetroTextBox mtxtKey;
        private System.Windows.Forms.FlowLayoutPanel flpTems;
        private PelsaVia.Controls.MetroButton mbtnNextPage;
        private PelsaVia.Controls.MetroButton mbtnPreviousPage;
        private System.Windows.Forms.TabPage tabPage4;
        private PelsaVia.Controls.MetroButton mbtnImageNextPage;
        private PelsaVia.Controls.MetroButton mbtnImagePreviousPage;
        private PelsaVia.Controls.MetroButton mbtnImageSearch;
        private PelsaVia.Controls.MetroTextBox mtxtImageKey;
        private System.Windows.Forms.FlowLayoutPanel flpImage;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.LinkLabel llbCheckUpdate;
        private System.Windows.Forms.LinkLabel llbMessage;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label3;
    }
}
