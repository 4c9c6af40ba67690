/*
 * Modal, borderless wait box that runs a caller's work while showing a message for the kind of
 * operation. ShowProgress stores the callback, sets the message from the WaitTypes value and
 * blocks in ShowDialog. The Shown handler then paints the form, runs the callback synchronously on
 * the UI thread and closes, which returns control from ShowProgress.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Tellenia.DeskList
{
    internal class FormProgress : Form
    {
        private IContainer components = null;
        private Label lblWait;
        private Label label1;
        private Label lblInfo;

        public FormProgress()
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormProgress));
            this.lblWait = new Label();
            this.label1 = new Label();
            this.lblInfo = new Label();
            this.SuspendLayout();
            // 
            // lblWait
            // 
            this.lblWait.BackColor = Color.GhostWhite;
            this.lblWait.BorderStyle = BorderStyle.FixedSingle;
            this.lblWait.Dock = DockStyle.Fill;
            this.lblWait.Font = new Font("Trebuchet MS", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblWait.ImageAlign = ContentAlignment.MiddleLeft;
            this.lblWait.Location = new Point(0, 0);
            this.lblWait.Name = "lblWait";
            this.lblWait.Padding = new Padding(44, 8, 0, 0);
            this.lblWait.Size = new Size(272, 58);
            this.lblWait.TabIndex = 0;
            this.lblWait.Text = "Please wait...";
            // 
            // label1
            // 
            this.label1.BackColor = Color.GhostWhite;
            this.label1.Image = (Image)resources.GetObject("label1.Image");
            this.label1.Location = new Point(9, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(31, 40);
            this.label1.TabIndex = 1;
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.BackColor = Color.GhostWhite;
            this.lblInfo.Font = new Font("Trebuchet MS", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblInfo.Location = new Point(46, 30);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new Size(108, 18);
            this.lblInfo.TabIndex = 2;
            this.lblInfo.Text = "Copak se asi deje.";
            // 
            // FormProgress
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(272, 58);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblWait);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormProgress";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "FormProgress";
            this.Shown += new EventHandler(this.FormProgress_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public enum WaitTypes
        {
            GettingInvitations, SendingInvitation, RemovingInvitation, CreatingAccount, AcceptingInvitation, LoggingIn, Synchronizing
        }
        
        /// <summary>
        /// State handed from ShowProgress to the Shown handler; it is set before ShowDialog so it
        /// is in place when Shown fires.
        /// </summary>
        private FormProgress.WaitTypes _current_wait_type;
        private string _info_text;
        private FormProgressCallback _current_callback;

        /// <summary>
        /// Refresh forces the labels to paint before the callback ties up the UI thread. Without a
        /// callback the form closes as soon as it is shown.
        /// </summary>
        private void FormProgress_Shown(object sender, EventArgs e)
        {
            if (_current_callback != null) {
                this.Refresh();
                _current_callback();
            }
            this.Close();
                
        }

        public delegate void FormProgressCallback();
        
        /// <summary>
        /// FormOwner is the modal owner the box centers on. Calling this again on one instance
        /// replaces the previous callback and message.
        /// </summary>
        public void ShowProgress(FormProgress.WaitTypes waitType, Form FormOwner, FormProgressCallback callback)
        {
            _current_callback = callback;
            _current_wait_type = waitType;
            switch (_current_wait_type) {
                case FormProgress.WaitTypes.GettingInvitations:
                    _info_text = "Recieveing the invitations list.";
                    break;
                case FormProgress.WaitTypes.SendingInvitation:
                    _info_text = "Sending invitation to share to-do list.";
                    break;
                case FormProgress.WaitTypes.RemovingInvitation:
                    _info_text = "Removing invitation to share to-do list.";
                    break;
                case FormProgress.WaitTypes.Synchronizing:
                    _info_text = "Synchronizing your to-do lists.";
                    break;
                case FormProgress.WaitTypes.CreatingAccount:
                    _info_text = "Creating your new online account.";
                    break;
                case FormProgress.WaitTypes.AcceptingInvitation:
                    _info_text = "Joining existing to-do list.";
                    break;
                case FormProgress.WaitTypes.LoggingIn:
                    _info_text = "Logging into your online account.";
                    break;
            }
            lblInfo.Text = _info_text;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowDialog(FormOwner);
        }
    }
}
