/*
 * Edits the conversion settings in a fixed dialog. On Load it fills the controls from the saved
 * ConfigInfo, or from ConfigInfo's defaults when nothing was saved. OK writes the control values
 * back through CFGLord and closes with DialogResult.OK. Cancel closes through CancelButton without
 * saving.
 */
using Pdf2Images.Utils;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Pdf2Images
{
    public class FrmSetting : Form
    {
        private IContainer components = null;
        private Label lblDpi;
        private Label lblQuality;
        private Label lblFormat;
        private NumericUpDown numDpi;
        private NumericUpDown numQuality;
        private ComboBox cboFormat;
        private Button btnOK;
        private Button btnCancel;

        public FrmSetting()
        {
            InitializeComponent();
        }

        // 显示已保存的参数
        private void FrmSetting_Load(object sender, EventArgs e)
        {
            var cfg = CFGLord.Get<ConfigInfo>(new ConfigInfo());
            // Saved values must lie in the controls' ranges (DPI 36–1200, quality 1–100 by
            // NumericUpDown's default maximum), because the Value setter rejects anything outside
            // them.
            this.numDpi.Value = cfg.DPI;
            this.numQuality.Value = cfg.Quality;
            this.cboFormat.SelectedItem = cfg.Format;
        }

        // 保存参数，供本次及以后转换使用
        private void btnOK_Click(object sender, EventArgs e)
        {
            CFGLord.Set(new ConfigInfo
            {
                DPI = (int)this.numDpi.Value,
                Quality = (int)this.numQuality.Value,
                Format = this.cboFormat.Text
            });
            // Setting DialogResult on a modal dialog closes it, and the caller's ShowDialog
            // returns OK.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 资源释放
        /// </summary>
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
            this.lblDpi = new Label();
            this.lblQuality = new Label();
            this.lblFormat = new Label();
            this.numDpi = new NumericUpDown();
            this.numQuality = new NumericUpDown();
            this.cboFormat = new ComboBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            ((ISupportInitialize)this.numDpi).BeginInit();
            ((ISupportInitialize)this.numQuality).BeginInit();
            this.SuspendLayout();
            // 
            // lblDpi
            // 
            this.lblDpi.AutoSize = true;
            this.lblDpi.Location = new Point(30, 34);
            this.lblDpi.Name = "lblDpi";
            this.lblDpi.Text = "分辨率(DPI)：";
            // 
            // numDpi
            // 
            this.numDpi.Location = new Point(200, 30);
            this.numDpi.Maximum = new decimal(new int[] { 1200, 0, 0, 0 });
            this.numDpi.Minimum = new decimal(new int[] { 36, 0, 0, 0 });
            this.numDpi.Name = "numDpi";
            this.numDpi.Size = new Size(200, 31);
            this.numDpi.TabIndex = 0;
            this.numDpi.Value = new decimal(new int[] { 150, 0, 0, 0 });
            // 
            // lblQuality
            // 
            this.lblQuality.AutoSize = true;
            this.lblQuality.Location = new Point(30, 89);
            this.lblQuality.Name = "lblQuality";
            this.lblQuality.Text = "JPEG图片质量：";
            // 
            // numQuality
            // 
            this.numQuality.Location = new Point(200, 85);
            this.numQuality.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numQuality.Name = "numQuality";
            this.numQuality.Size = new Size(200, 31);
            this.numQuality.TabIndex = 1;
            this.numQuality.Value = new decimal(new int[] { 90, 0, 0, 0 });
            // 
            // lblFormat
            // 
            this.lblFormat.AutoSize = true;
            this.lblFormat.Location = new Point(30, 144);
            this.lblFormat.Name = "lblFormat";
            this.lblFormat.Text = "图片格式：";
            // 
            // cboFormat
            // 
            this.cboFormat.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboFormat.Items.AddRange(new object[] { "Jpeg", "Jpg", "Png", "Gif", "Bmp" });
            this.cboFormat.Location = new Point(200, 140);
            this.cboFormat.Name = "cboFormat";
            this.cboFormat.Size = new Size(200, 31);
            this.cboFormat.TabIndex = 2;
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(120, 210);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(120, 40);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "确定";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(260, 210);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(120, 40);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "取消";
            // 
            // FrmSetting
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(144F, 144F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(440, 280);
            this.Controls.Add(this.lblDpi);
            this.Controls.Add(this.numDpi);
            this.Controls.Add(this.lblQuality);
            this.Controls.Add(this.numQuality);
            this.Controls.Add(this.lblFormat);
            this.Controls.Add(this.cboFormat);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSetting";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "参数设置";
            this.Load += new EventHandler(this.FrmSetting_Load);
            ((ISupportInitialize)this.numDpi).EndInit();
            ((ISupportInitialize)this.numQuality).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
