/*
 * Shows a five-page quick-start wizard. Each page is a group of controls in _steps, and
 * OnStepChange makes only the group at _current_step visible. Next and Previous move one page at a
 * time and are disabled at the last and first pages. Links on the first two pages jump straight to
 * a page. Closing can open the to-do list form, depending on the constructor argument.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Tellenia.DeskList
{
    internal class FormQuickStart : Form
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormQuickStart));
            this.btnNext = new System.Windows.Forms.Button();
            this.btnPrevious = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.pbStep1 = new System.Windows.Forms.PictureBox();
            this.lnkLearnMore1 = new System.Windows.Forms.LinkLabel();
            this.lnkLearnMore2 = new System.Windows.Forms.LinkLabel();
            this.lnkLearnMore3 = new System.Windows.Forms.LinkLabel();
            this.lnkLearnMore4 = new System.Windows.Forms.LinkLabel();
            this.pbStep2 = new System.Windows.Forms.PictureBox();
            this.lnkSettings1 = new System.Windows.Forms.LinkLabel();
            this.pbStep3 = new System.Windows.Forms.PictureBox();
            this.pbStep4 = new System.Windows.Forms.PictureBox();
            this.pbStep5 = new System.Windows.Forms.PictureBox();
            this.lnkBlog = new System.Windows.Forms.LinkLabel();
            this.lnkSupport = new System.Windows.Forms.LinkLabel();
            this.lnkAddTodoHotkey = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pbStep1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbStep2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbStep3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbStep4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbStep5)).BeginInit();
            this.SuspendLayout();
            // 
            // btnNext
            // 
            this.btnNext.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNext.Location = new System.Drawing.Point(475, 438);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(83, 27);
            this.btnNext.TabIndex = 0;
            this.btnNext.Text = "&Next";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnPrevious
            // 
            this.btnPrevious.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPrevious.Location = new System.Drawing.Point(386, 438);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new System.Drawing.Size(83, 27);
            this.btnPrevious.TabIndex = 1;
            this.btnPrevious.Text = "&Previous";
            this.btnPrevious.UseVisualStyleBackColor = true;
            this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.Location = new System.Drawing.Point(12, 438);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(83, 27);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // pbStep1
            // 
            this.pbStep1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbStep1.BackgroundImage")));
            this.pbStep1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pbStep1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbStep1.Location = new System.Drawing.Point(0, 0);
            this.pbStep1.Name = "pbStep1";
            this.pbStep1.Size = new System.Drawing.Size(570, 477);
            this.pbStep1.TabIndex = 3;
            this.pbStep1.TabStop = false;
            // 
            // lnkLearnMore1
            // 
            this.lnkLearnMore1.AutoSize = true;
            this.lnkLearnMore1.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lnkLearnMore1.Location = new System.Drawing.Point(468, 187);
            this.lnkLearnMore1.Name = "lnkLearnMore1";
            this.lnkLearnMore1.Size = new System.Drawing.Size(75, 18);
            this.lnkLearnMore1.TabIndex = 4;
            this.lnkLearnMore1.TabStop = true;
            this.lnkLearnMore1.Text = "Learn more";
            this.lnkLearnMore1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkLearnMore1_LinkClicked);
            // 
            // lnkLearnMore2
            // 
            this.lnkLearnMore2.AutoSize = true;
            this.lnkLearnMore2.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lnkLearnMore2.Location = new System.Drawing.Point(354, 246);
            this.lnkLearnMore2.Name = "lnkLearnMore2";
            this.lnkLearnMore2.Size = new System.Drawing.Size(75, 18);
            this.lnkLearnMore2.TabIndex = 5;
            this.lnkLearnMore2.TabStop = true;
            this.lnkLearnMore2.Text = "Learn more";
            this.lnkLearnMore2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkLearnMore2_LinkClicked);
            // 
            // lnkLearnMore3
            // 
            this.lnkLearnMore3.AutoSize = true;
            this.lnkLearnMore3.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lnkLearnMore3.Location = new System.Drawing.Point(336, 305);
            this.lnkLearnMore3.Name = "lnkLearnMore3";
            this.lnkLearnMore3.Size = new System.Drawing.Size(75, 18);
            this.lnkLearnMore3.TabIndex = 6;
            this.lnkLearnMore3.TabStop = true;
            this.lnkLearnMore3.Text = "Learn more";
            this.lnkLearnMore3.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkLearnMore3_LinkClicked);
            // 
            // lnkLearnMore4
            // 
            this.lnkLearnMore4.AutoSize = true;
            this.lnkLearnMore4.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lnkLearnMore4.Location = new System.Drawing.Point(335, 364);
            this.lnkLearnMore4.Name = "lnkLearnMore4";
            this.lnkLearnMore4.Size = new System.Drawing.Size(75, 18);
            this.lnkLearnMore4.TabIndex = 7;
            this.lnkLearnMore4.TabStop = true;
            this.lnkLearnMore4.Text = "Learn more";
            this.lnkLearnMore4.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkLearnMore4_LinkClicked);
            // 
            // pbStep2
            // 
            this.pbStep2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbStep2.BackgroundImage")));
            this.pbStep2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pbStep2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbStep2.Location = new System.Drawing.Point(0, 0);
            this.pbStep2.Name = "pbStep2";
            this.pbStep2.Size = new System.Drawing.Size(570, 477);
            this.pbStep2.TabIndex = 8;
            this.pbStep2.TabStop = false;
            // 
            // lnkSettings1
            // 
            this.lnkSettings1.ActiveLinkColor = System.Drawing.Color.Red;
            this.lnkSettings1.BackColor = System.Drawing.Color.White;
            this.lnkSettings1.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lnkSettings1.Location = new System.Drawing.Point(367, 203);
            this.lnkSettings1.Name = "lnkSettings1";
            this.lnkSettings1.Size = new System.Drawing.Size(98, 23);
            this.lnkSettings1.TabIndex = 9;
            this.lnkSettings1.TabStop = true;
            this.lnkSettings1.Text = "Settings Dialog";
            this.lnkSettings1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkSettings1_LinkClicked);
            // 
            // pbStep3
            // 
            this.pbStep3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbStep3.BackgroundImage")));
            this.pbStep3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pbStep3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbStep3.Location = new System.Drawing.Point(0, 0);
            this.pbStep3.Name = "pbStep3";
            this.pbStep3.Size = new System.Drawing.Size(570, 477);
            this.pbStep3.TabIndex = 10;
            this.pbStep3.TabStop = false;
            // 
            // pbStep4
            // 
            this.pbStep4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbStep4.BackgroundImage")));
            this.pbStep4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pbStep4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbStep4.Image = ((System.Drawing.Image)(resources.GetObject("pbStep4.Image")));
            this.pbStep4.Location = new System.Drawing.Point(0, 0);
            this.pbStep4.Name = "pbStep4";
            this.pbStep4.Size = new System.Drawing.Size(570, 477);
            this.pbStep4.TabIndex = 11;
            this.pbStep4.TabStop = false;
            // 
            // pbStep5
            // 
            this.pbStep5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbStep5.BackgroundImage")));
            this.pbStep5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pbStep5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbStep5.Location = new System.Drawing.Point(0, 0);
            this.pbStep5.Name = "pbStep5";
            this.pbStep5.Size = new System.Drawing.Size(570, 477);
            this.pbStep5.TabIndex = 12;
            this.pbStep5.TabStop = false;
            // 
            // lnkBlog
            // 
            this.lnkBlog.AutoSize = true;
            this.lnkBlog.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lnkBlog.Location = new System.Drawing.Point(231, 171);
            this.lnkBlog.Name = "lnkBlog";
            this.lnkBlog.Size = new System.Drawing.Size(164, 18);
            this.lnkBlog.TabIndex = 13;
            this.lnkBlog.TabStop = true;
            this.lnkBlog.Text = "www.tasknotes.example/blog";
            this.lnkBlog.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkBlog_LinkClicked);
            // 
            // lnkSupport
            // 
            this.lnkSupport.AutoSize = true;
            this.lnkSupport.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lnkSupport.Location = new System.Drawing.Point(139, 282);
            this.lnkSupport.Name = "lnkSupport";
            this.lnkSupport.Size = new System.Drawing.Size(156, 18);
            this.lnkSupport.TabIndex = 14;
            this.lnkSupport.TabStop = true;
            this.lnkSupport.Text = "support@tasknotes.example";
            this.lnkSupport.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkSupport_LinkClicked);
            // 
            // lnkAddTodoHotkey
            // 
            this.lnkAddTodoHotkey.ActiveLinkColor = System.Drawing.Color.Red;
            this.lnkAddTodoHotkey.BackColor = System.Drawing.Color.White;
            this.lnkAddTodoHotkey.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lnkAddTodoHotkey.Location = new System.Drawing.Point(348, 351);
            this.lnkAddTodoHotkey.Name = "lnkAddTodoHotkey";
            this.lnkAddTodoHotkey.Size = new System.Drawing.Size(120, 23);
            this.lnkAddTodoHotkey.TabIndex = 15;
            this.lnkAddTodoHotkey.TabStop = true;
            this.lnkAddTodoHotkey.Text = "Add To-Do Hotkey";
            this.lnkAddTodoHotkey.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkAddTodoHotkey_LinkClicked);
            // 
            // FormQuickStart
            // 
            this.AcceptButton = this.btnNext;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(570, 477);
            this.Controls.Add(this.lnkAddTodoHotkey);
            this.Controls.Add(this.lnkSettings1);
            this.Controls.Add(this.btnPrevious);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lnkLearnMore4);
            this.Controls.Add(this.lnkLearnMore3);
            this.Controls.Add(this.lnkLearnMore2);
            this.Controls.Add(this.lnkLearnMore1);
            this.Controls.Add(this.lnkBlog);
            this.Controls.Add(this.lnkSupport);
            this.Controls.Add(this.pbStep2);
            this.Controls.Add(this.pbStep1);
            this.Controls.Add(this.pbStep5);
            this.Controls.Add(this.pbStep4);
            this.Controls.Add(this.pbStep3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormQuickStart";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Quick Start Guide";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormQuickStart_FormClosed);
            this.Load += new System.EventHandler(this.FormQuickStart_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pbStep1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbStep2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbStep3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbStep4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbStep5)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.ComponentModel.IContainer components;
        private Button btnNext;
        private Button btnPrevious;
        private Button btnClose;
        private PictureBox pbStep1;
        private LinkLabel lnkLearnMore1;
        private LinkLabel lnkLearnMore2;
        private LinkLabel lnkLearnMore3;
        private LinkLabel lnkLearnMore4;
        private PictureBox pbStep2;
        private LinkLabel lnkSettings1;
        private PictureBox pbStep3;
        private PictureBox pbStep4;
        private PictureBox pbStep5;
        private LinkLabel lnkBlog;
        private LinkLabel lnkSupport;
        private LinkLabel lnkAddTodoHotkey;

        /// <summary>
        /// This is an index into _steps from 0 to _max_step. _max_step must equal _steps.Count - 1,
        /// which is 4 for the five groups, or Next will stop at the wrong page.
        /// </summary>
        private int _current_step = 0;
        private int _max_step = 4;

        /// <summary>
        /// Each entry lists the controls of one page. Every element must be a Control, because the
        /// loops cast each object to Control.
        /// </summary>
        List<object[]> _steps = new List<object[]>();

        /// <summary>
        /// The parameterless constructor leaves this false.
        /// </summary>
        bool _todo_list_on_close;

        public FormQuickStart()
        {
            InitializeComponent();
            // InitializeComponent must run first, since it creates the controls that
            // InitializeObjects puts into _steps.
            InitializeObjects();
        }

        public FormQuickStart(bool todoListOnClose)
        {
            InitializeComponent();
            InitializeObjects();
            _todo_list_on_close = todoListOnClose;
        }

        void InitializeObjects()
        {
            _steps.Add(new object[] { pbStep1, lnkLearnMore1, lnkLearnMore2, lnkLearnMore3, lnkLearnMore4 });
            _steps.Add(new object[] { pbStep2, lnkSettings1, lnkAddTodoHotkey });
            _steps.Add(new object[] { pbStep3 });
            _steps.Add(new object[] { pbStep4 });
            _steps.Add(new object[] { pbStep5, lnkBlog, lnkSupport });

            // Everything starts hidden, and the first page appears only when Load calls
            // OnStepChange.
            foreach (object[] objects in _steps) {
                foreach (Control c in objects) {
                    c.Visible = false;
                }
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void FormQuickStart_Load(object sender, EventArgs e)
        {
            OnStepChange();
        }

        void ChangeStep(int step)
        {
            _current_step = step;
            OnStepChange();
        }

        /// <summary>
        /// At step 2 only pbStep3 is shown and both buttons are enabled. At step 4, pbStep5,
        /// lnkBlog and lnkSupport are shown and Next is disabled.
        /// </summary>
        void OnStepChange()
        {
            bool s;

            int i = 0;
            foreach (object[] objects in _steps) {
                s = i == _current_step;
                foreach (Control c in objects) {
                    c.Visible = s;
                }
                i++;
            }

            if (_current_step == 0) {
                btnPrevious.Enabled = false;
            }
            else {
                btnPrevious.Enabled = true;
            }

            if (_current_step == _max_step) {
                btnNext.Enabled = false;
            }
            else {
                btnNext.Enabled = true;
            }
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            // There is no bounds check here; the range depends on OnStepChange disabling the
            // button at step 0.
            _current_step--;
            OnStepChange();
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // This is kept in range only because the button is disabled at _max_step.
            _current_step++;
            OnStepChange();
        }

        private void lnkSupport_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string url = "mailto:support@tasknotes.example";
            // Process.Start hands the address to the shell's default handler.
            Process.Start(url);
        }

        private void lnkBlog_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string url = "http://go.tasknotes.example/blog-from-tddl";
            Process.Start(url);
        }

        private void lnkSettings1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            FormMain.Instance.ShowSettingsDialog();
        }

        private void lnkLearnMore1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ChangeStep(1);
        }

        private void lnkLearnMore2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ChangeStep(2);
        }

        private void lnkLearnMore3_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ChangeStep(3);
        }

        private void lnkLearnMore4_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ChangeStep(4);
        }

        private void lnkAddTodoHotkey_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // This opens the same page as lnkLearnMore2.
            ChangeStep(2);
        }

        private void FormQuickStart_FormClosed(object sender, FormClosedEventArgs e)
        {
            // This runs however the form closes, including Escape through CancelButton.
            if (this._todo_list_on_close) {
                FormMain.Instance.showTodoListForm();
            }
        }
    }
}
