/*
 * Edits the background color and optional background image stored in the Appearance section of
 * My.Settings.Ini. Load reads the stored color and image flag into the controls. Change and Browse
 * only update the preview and the pending file choice held in fields. OK writes everything back
 * and copies any chosen image next to the application, while Cancel drops pending choices.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SQLite;
using System.IO;

namespace Tellenia.DeskList
{
    internal class FormBgSettings : Form
    {
        private IContainer components = null;
        private Button uxOk;
        private Button uxCancel;
        private GroupBox uxBackgroundImageGroup;
        private CheckBox uxEnableBackgroundImage;
        private Button uxSelectBackroundImage;
        private Button uxChangeBackColor;
        private PictureBox uxBackColorPreview;
        private ColorDialog uxColorDialog;
        private OpenFileDialog uxBackgroundImageDialog;

        public FormBgSettings()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            Label label2;
            GroupBox groupBox1;
            Label label1;
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormBgSettings));
            this.uxChangeBackColor = new Button();
            this.uxBackColorPreview = new PictureBox();
            this.uxOk = new Button();
            this.uxCancel = new Button();
            this.uxBackgroundImageGroup = new GroupBox();
            this.uxSelectBackroundImage = new Button();
            this.uxEnableBackgroundImage = new CheckBox();
            this.uxColorDialog = new ColorDialog();
            this.uxBackgroundImageDialog = new OpenFileDialog();
            label2 = new Label();
            groupBox1 = new GroupBox();
            label1 = new Label();
            groupBox1.SuspendLayout();
            ((ISupportInitialize)(this.uxBackColorPreview)).BeginInit();
            this.uxBackgroundImageGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(17, 28);
            label2.Name = "label2";
            label2.Size = new Size(39, 13);
            label2.TabIndex = 6;
            label2.Text = "Image:";
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(this.uxChangeBackColor);
            groupBox1.Controls.Add(this.uxBackColorPreview);
            groupBox1.Controls.Add(label1);
            groupBox1.Location = new Point(9, 100);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(263, 61);
            groupBox1.TabIndex = 5;
            groupBox1.TabStop = false;
            groupBox1.Text = "Background Color";
            // 
            // uxChangeBackColor
            // 
            this.uxChangeBackColor.Location = new Point(165, 24);
            this.uxChangeBackColor.Name = "uxChangeBackColor";
            this.uxChangeBackColor.Size = new Size(75, 23);
            this.uxChangeBackColor.TabIndex = 2;
            this.uxChangeBackColor.Text = "C&hange";
            this.uxChangeBackColor.UseVisualStyleBackColor = true;
            this.uxChangeBackColor.Click += new EventHandler(this.uxChangeBackColor_Click);
            // 
            // uxBackColorPreview
            // 
            this.uxBackColorPreview.BackColor = Color.White;
            this.uxBackColorPreview.BorderStyle = BorderStyle.FixedSingle;
            this.uxBackColorPreview.Location = new Point(75, 25);
            this.uxBackColorPreview.Name = "uxBackColorPreview";
            this.uxBackColorPreview.Size = new Size(84, 21);
            this.uxBackColorPreview.TabIndex = 1;
            this.uxBackColorPreview.TabStop = false;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(17, 29);
            label1.Name = "label1";
            label1.Size = new Size(34, 13);
            label1.TabIndex = 0;
            label1.Text = "Color:";
            // 
            // uxOk
            // 
            this.uxOk.Location = new Point(116, 170);
            this.uxOk.Name = "uxOk";
            this.uxOk.Size = new Size(75, 23);
            this.uxOk.TabIndex = 1;
            this.uxOk.Text = "&OK";
            this.uxOk.UseVisualStyleBackColor = true;
            this.uxOk.Click += new EventHandler(this.uxOk_Click);
            // 
            // uxCancel
            // 
            this.uxCancel.DialogResult = DialogResult.Cancel;
            this.uxCancel.Location = new Point(197, 170);
            this.uxCancel.Name = "uxCancel";
            this.uxCancel.Size = new Size(75, 23);
            this.uxCancel.TabIndex = 2;
            this.uxCancel.Text = "&Cancel";
            this.uxCancel.UseVisualStyleBackColor = true;
            this.uxCancel.Click += new EventHandler(this.uxCancel_Click);
            // 
            // uxBackgroundImageGroup
            // 
            this.uxBackgroundImageGroup.Controls.Add(this.uxSelectBackroundImage);
            this.uxBackgroundImageGroup.Controls.Add(label2);
            this.uxBackgroundImageGroup.Enabled = false;
            this.uxBackgroundImageGroup.Location = new Point(9, 34);
            this.uxBackgroundImageGroup.Name = "uxBackgroundImageGroup";
            this.uxBackgroundImageGroup.Size = new Size(263, 60);
            this.uxBackgroundImageGroup.TabIndex = 3;
            this.uxBackgroundImageGroup.TabStop = false;
            this.uxBackgroundImageGroup.Text = "Background Image";
            // 
            // uxSelectBackroundImage
            // 
            this.uxSelectBackroundImage.Location = new Point(75, 23);
            this.uxSelectBackroundImage.Name = "uxSelectBackroundImage";
            this.uxSelectBackroundImage.Size = new Size(84, 23);
            this.uxSelectBackroundImage.TabIndex = 7;
            this.uxSelectBackroundImage.Text = "&Browse...";
            this.uxSelectBackroundImage.UseVisualStyleBackColor = true;
            this.uxSelectBackroundImage.Click += new EventHandler(this.uxSelectBackroundImage_Click);
            // 
            // uxEnableBackgroundImage
            // 
            this.uxEnableBackgroundImage.AutoSize = true;
            this.uxEnableBackgroundImage.Location = new Point(18, 11);
            this.uxEnableBackgroundImage.Name = "uxEnableBackgroundImage";
            this.uxEnableBackgroundImage.Size = new Size(150, 17);
            this.uxEnableBackgroundImage.TabIndex = 4;
            this.uxEnableBackgroundImage.Text = "&Enable background image";
            this.uxEnableBackgroundImage.UseVisualStyleBackColor = true;
            this.uxEnableBackgroundImage.CheckedChanged += new EventHandler(this.uxEnableBackgroundImage_CheckedChanged);
            // 
            // uxBackgroundImageDialog
            // 
            this.uxBackgroundImageDialog.Filter = "BMP Images (*.bmp)|*.bmp|JPEG Images (*.jpg)|*.jpg|GIF Images (*.gif)|*.gif|PNG Images (*.png)|*.png";
            // 
            // FormBgSettings
            // 
            this.AcceptButton = this.uxOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.uxCancel;
            this.ClientSize = new Size(281, 202);
            this.Controls.Add(groupBox1);
            this.Controls.Add(this.uxEnableBackgroundImage);
            this.Controls.Add(this.uxCancel);
            this.Controls.Add(this.uxOk);
            this.Controls.Add(this.uxBackgroundImageGroup);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormBgSettings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Background Settings";
            this.Load += new EventHandler(this.FormBgSettings_Load);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ((ISupportInitialize)(this.uxBackColorPreview)).EndInit();
            this.uxBackgroundImageGroup.ResumeLayout(false);
            this.uxBackgroundImageGroup.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        
        /// <summary>
        /// Target path for the copied image, set by Browse; it stays null until an image is picked,
        /// and then OK copies nothing.
        /// </summary>
        private string bgImage;
        /// <summary>
        /// Path picked in the file dialog; OK copies it to bgImage.
        /// </summary>
        private string dialogFile;
        private string ext;

        /// <summary>
        /// Expects the background value as "R,G,B", so "12,34,56" gives Color.FromArgb(12,34,56).
        /// The image flag is on only for the exact text True, and setting Checked also runs
        /// CheckedChanged, which enables the image group.
        /// </summary>
        void FormBgSettings_Load(object sender, EventArgs e)
        {
            string bg = My.Settings.Ini.Read("Appearance", "background");
            string[] bg_color = bg.Split(new char[] { ',' });
            uxBackColorPreview.BackColor = Color.FromArgb(int.Parse(bg_color[0]), int.Parse(bg_color[1]), int.Parse(bg_color[2]));
            uxEnableBackgroundImage.Checked = My.Settings.Ini.Read("Appearance", "ub").Equals("True");
        }
        
        void uxChangeBackColor_Click(object sender, EventArgs e)
        {
            if(uxColorDialog.ShowDialog() != DialogResult.Cancel)
                uxBackColorPreview.BackColor = uxColorDialog.Color;
        }
        void uxCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }
        /// <summary>
        /// The color is saved as decimal components joined by commas, the same form Load parses.
        /// The image is copied only if Browse picked one and the box is still checked. An existing
        /// target is deleted first because File.Copy without overwrite fails when the file exists.
        /// </summary>
        void uxOk_Click(object sender, EventArgs e)
        {
            Color bg_color = uxBackColorPreview.BackColor;
            string bg = bg_color.R + "," + bg_color.G + "," + bg_color.B;
            My.Settings.Ini.Write("Appearance", "background", bg);
            My.Settings.Ini.Write("Appearance", "ub", uxEnableBackgroundImage.Checked);
            if(bgImage != null && uxEnableBackgroundImage.Checked){
                if(File.Exists(bgImage))
                    File.Delete(bgImage);
                File.Copy(dialogFile, bgImage);
                My.Settings.Ini.Write("Appearance", "ub_ext", ext);
            }
            this.DialogResult = DialogResult.OK;
            Close();
        }
        
        /// <summary>
        /// Only records the choice; nothing is copied until OK. Picking photo.png gives ext .png
        /// and target AppPath + separator + current.png.
        /// </summary>
        void uxSelectBackroundImage_Click(object sender, EventArgs e)
        {
            if(uxBackgroundImageDialog.ShowDialog() != DialogResult.Cancel){
                ext = Path.GetExtension(uxBackgroundImageDialog.FileName);
                bgImage = FormMain.AppPath + Path.DirectorySeparatorChar + "current" + ext;
                dialogFile = uxBackgroundImageDialog.FileName;
            }
        }
        
        void uxEnableBackgroundImage_CheckedChanged(object sender, EventArgs e)
        {
            uxBackgroundImageGroup.Enabled = uxEnableBackgroundImage.Checked;
        }
    }
}
