/*
 * Shows a to-do's extended note read-only in a small dialog. The text is set once in the
 * constructor, and the single OK button, which is also the accept and cancel button, just closes
 * the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Resources;

namespace Tellenia.DeskList
{
    internal class FormExtendedNote : Form
    {
        private IContainer components = null;
        private Button uxOk;
        private TextBox uxNote;

        public FormExtendedNote(string note)
        {
            InitializeComponent();
            uxNote.Text = note;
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
            GroupBox groupBox1;
            Label label1;
            PictureBox pictureBox1;
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormExtendedNote));
            this.uxNote = new TextBox();
            this.uxOk = new Button();
            groupBox1 = new GroupBox();
            label1 = new Label();
            pictureBox1 = new PictureBox();
            groupBox1.SuspendLayout();
            ((ISupportInitialize)(pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(label1);
            groupBox1.Controls.Add(this.uxNote);
            groupBox1.Location = new Point(10, 52);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(328, 150);
            groupBox1.TabIndex = 2;
            groupBox1.TabStop = false;
            groupBox1.Text = "To-Do";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(6, 29);
            label1.Name = "label1";
            label1.Size = new Size(33, 13);
            label1.TabIndex = 2;
            label1.Text = "&Note:";
            // 
            // uxNote
            // 
            this.uxNote.AcceptsReturn = true;
            this.uxNote.BackColor = Color.WhiteSmoke;
            this.uxNote.Location = new Point(55, 29);
            this.uxNote.Multiline = true;
            this.uxNote.Name = "uxNote";
            this.uxNote.ReadOnly = true;
            this.uxNote.ScrollBars = ScrollBars.Vertical;
            this.uxNote.Size = new Size(261, 107);
            this.uxNote.TabIndex = 1;
            this.uxNote.TabStop = false;
            // 
            // pictureBox1
            // 
            pictureBox1.Image = (Image)resources.GetObject("pictureBox1.Image");
            pictureBox1.Location = new Point(0, 0);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(350, 40);
            pictureBox1.TabIndex = 4;
            pictureBox1.TabStop = false;
            // 
            // uxOk
            // 
            this.uxOk.DialogResult = DialogResult.Cancel;
            this.uxOk.Location = new Point(263, 210);
            this.uxOk.Name = "uxOk";
            this.uxOk.Size = new Size(75, 23);
            this.uxOk.TabIndex = 1;
            this.uxOk.Text = "&OK";
            this.uxOk.UseVisualStyleBackColor = true;
            this.uxOk.Click += new EventHandler(this.uxOk_Click);
            // 
            // FormExtendedNote
            // 
            this.AcceptButton = this.uxOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.uxOk;
            this.ClientSize = new Size(347, 242);
            this.Controls.Add(pictureBox1);
            this.Controls.Add(groupBox1);
            this.Controls.Add(this.uxOk);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.Name = "FormExtendedNote";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Extended Note";
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ((ISupportInitialize)(pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }
        
        void uxOk_Click(object sender, EventArgs e)
        {
            Close();
        }
        
    }
}
