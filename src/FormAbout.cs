/*
 * Shows the program name and version in a small fixed dialog, with at most one open at a time
 * through the static Instance. ShowSingleton builds and shows a form only while Instance is null
 * and otherwise activates the open one, and the FormClosed handler resets Instance so the next
 * call builds a new form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Tellenia.DeskList
{
    /// <summary>
    /// The program's name and version. ShowSingleton keeps one open at a time.
    /// </summary>
    internal class FormAbout : Form
    {
        private IContainer components = null;
        private Label uxProductName;
        private Label uxVersion;
        private Button uxOk;

        /// <summary>
        /// The open About form, or null; cleared when it closes.
        /// </summary>
        public static FormAbout Instance;

        public FormAbout()
        {
            InitializeComponent();
            uxProductName.Text = Application.ProductName;
            // If FormMain.Instance is null, the null-conditional yields null and the label reads
            // just "Version ".
            uxVersion.Text = "Version " + FormMain.Instance?.ApplicationVersion;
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
            this.uxProductName = new Label();
            this.uxVersion = new Label();
            this.uxOk = new Button();
            this.SuspendLayout();
            // 
            // uxProductName
            // 
            this.uxProductName.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.uxProductName.Location = new Point(12, 16);
            this.uxProductName.Name = "uxProductName";
            this.uxProductName.Size = new Size(260, 24);
            this.uxProductName.TabIndex = 0;
            this.uxProductName.Text = "To-Do DeskList";
            this.uxProductName.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // uxVersion
            // 
            this.uxVersion.Location = new Point(12, 44);
            this.uxVersion.Name = "uxVersion";
            this.uxVersion.Size = new Size(260, 20);
            this.uxVersion.TabIndex = 1;
            this.uxVersion.Text = "Version";
            this.uxVersion.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // uxOk
            // 
            this.uxOk.Location = new Point(105, 76);
            this.uxOk.Name = "uxOk";
            this.uxOk.Size = new Size(75, 23);
            this.uxOk.TabIndex = 2;
            this.uxOk.Text = "&OK";
            this.uxOk.UseVisualStyleBackColor = true;
            this.uxOk.Click += new EventHandler(this.uxOk_Click);
            // 
            // FormAbout
            // 
            this.AcceptButton = this.uxOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.uxOk;
            this.ClientSize = new Size(284, 111);
            this.Controls.Add(this.uxProductName);
            this.Controls.Add(this.uxVersion);
            this.Controls.Add(this.uxOk);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAbout";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "About";
            this.FormClosed += new FormClosedEventHandler(this.FormAbout_FormClosed);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Shows the About form, or brings the open one forward.
        /// </summary>
        public static void ShowSingleton()
        {
            if (Instance != null) {
                Instance.Activate();
                return;
            }
            Instance = new FormAbout();
            // Show is modeless, so the call returns at once and Instance stays set until the form
            // closes.
            Instance.Show();
        }

        void FormAbout_FormClosed(object sender, FormClosedEventArgs e)
        {
            Instance = null;
        }

        void uxOk_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
