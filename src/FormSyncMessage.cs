/*
 * Shows a modal synchronization notice whose OK button opens a URL. ShowMessage fills in the text,
 * chooses a position and shows the dialog only while the static Instance is empty. Closing the
 * form clears Instance so that a later call can show a dialog again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;

namespace Tellenia.DeskList
{
    internal class FormSyncMessage : Form
    {

        private Form _owner;

        private string _message;
        private string _title;
        private string _button_text;
        private string _url;
        
        /// <summary>
        /// Holds the form that is currently open as a dialog, or null when none is open.
        /// </summary>
        public static FormSyncMessage Instance;

        private IContainer components;
        private Label lblMessage;
        private Label lblIcon;
        private Label label1;
        private Button btnOK;
        private Button btnClose;

        public FormSyncMessage()
        {
            InitializeComponent();
        }

        public void ShowMessage(Form frmOwner, string title, string message, string buttonText, string url)
        {
            _owner = frmOwner;
            _title = title;
            _message = message;
            _button_text = buttonText;
            _url = url;
            lblMessage.Text = _message;
            // A null title or button text keeps the designer defaults, "Synchronization" and
            // "&OK".
            if (_title != null)
            {
                this.Text = _title;
            }
            if (_button_text != null)
            {
                btnOK.Text = _button_text;
            }
            if (_owner is FormMain)
            {
                this.StartPosition = FormStartPosition.Manual;
                // Bottom-right corner with a 15-pixel margin; for example, a working area 1920
                // wide and a form 505 wide give X = 1920 - 505 - 15 = 1400.
                this.Location = new Point(Screen.PrimaryScreen.WorkingArea.Right - this.Width - 15, Screen.PrimaryScreen.WorkingArea.Bottom - this.Height - 15);
            }
            else
            {
                this.StartPosition = FormStartPosition.CenterParent;
            }
            
            // If a dialog is already open, this form still takes the new values but is never
            // shown.
            if (Instance == null)
            {
                Instance = this;
                // Blocks until the user closes the dialog.
                this.ShowDialog(_owner);
            }
        }
        
        private void btnOK_Click(object sender, EventArgs e)
        {
            // btnOK has DialogResult.OK, so the dialog also closes after the URL is started.
            Process.Start(_url);
        }

        private void FormSyncMessage_FormClosed(object sender, FormClosedEventArgs e)
        {
            Instance = null;
        }

        private void FormSyncMessage_Shown(object sender, EventArgs e)
        {
            if (_owner is FormMain)
            {
                // Brings the corner notice forward without taking keyboard focus from the main
                // form.
                WinAPI.ActivateWindowWithoutFocus(this);
            }
        }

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormSyncMessage));
            this.lblMessage = new Label();
            this.lblIcon = new Label();
            this.label1 = new Label();
            this.btnOK = new Button();
            this.btnClose = new Button();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.BackColor = Color.White;
            this.lblMessage.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblMessage.Location = new Point(93, 15);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(382, 72);
            this.lblMessage.TabIndex = 10;
            this.lblMessage.Text = "Message";
            // 
            // lblIcon
            // 
            this.lblIcon.BackColor = Color.White;
            this.lblIcon.Image = ((Image)(resources.GetObject("lblIcon.Image")));
            this.lblIcon.Location = new Point(9, 12);
            this.lblIcon.Name = "lblIcon";
            this.lblIcon.Size = new Size(73, 67);
            this.lblIcon.TabIndex = 9;
            // 
            // label1
            // 
            this.label1.BackColor = Color.White;
            this.label1.BorderStyle = BorderStyle.FixedSingle;
            this.label1.Location = new Point(-22, -26);
            this.label1.Name = "label1";
            this.label1.Size = new Size(541, 130);
            this.label1.TabIndex = 8;
            this.label1.Text = "label1";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Font = new Font("Trebuchet MS", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnOK.Location = new Point(238, 121);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(129, 31);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Font = new Font("Trebuchet MS", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.Location = new Point(382, 121);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(91, 31);
            this.btnClose.TabIndex = 11;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // FormSyncMessage
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(489, 170);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.lblIcon);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSyncMessage";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Synchronization";
            this.FormClosed += new FormClosedEventHandler(this.FormSyncMessage_FormClosed);
            this.Shown += new EventHandler(this.FormSyncMessage_Shown);
            this.ResumeLayout(false);
        }
    }
}
