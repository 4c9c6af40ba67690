/*
 * Asks whether to keep or remove the existing to-dos when joining a shared list; it has no logic
 * of its own, and the caller reads the DialogResult its buttons set.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Tellenia.DeskList
{
    /// <summary>
    /// The buttons only return their DialogResult: Yes keeps the to-dos, No removes them and
    /// Cancel stops joining (SyncOnline.AcceptInvitationCheck acts on it).
    /// </summary>
    internal class FormConfirmSync : Form
    {
        private IContainer components = null;
        private Label uxMessage;
        private Button uxKeep;
        private Button uxRemove;
        private Button uxCancel;

        public FormConfirmSync()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Enter picks Keep (Yes), and Escape or the close box gives Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.uxMessage = new Label();
            this.uxKeep = new Button();
            this.uxRemove = new Button();
            this.uxCancel = new Button();
            this.SuspendLayout();
            // 
            // uxMessage
            // 
            this.uxMessage.Location = new Point(12, 9);
            this.uxMessage.Name = "uxMessage";
            this.uxMessage.Size = new Size(336, 56);
            this.uxMessage.TabIndex = 0;
            this.uxMessage.Text = "Your current to-do list already has to-dos. Do you want to keep them alongside the shared to-do list, or remove them?";
            // 
            // uxKeep
            // 
            this.uxKeep.DialogResult = DialogResult.Yes;
            this.uxKeep.Location = new Point(111, 72);
            this.uxKeep.Name = "uxKeep";
            this.uxKeep.Size = new Size(75, 23);
            this.uxKeep.TabIndex = 1;
            this.uxKeep.Text = "Keep";
            this.uxKeep.UseVisualStyleBackColor = true;
            // 
            // uxRemove
            // 
            this.uxRemove.DialogResult = DialogResult.No;
            this.uxRemove.Location = new Point(192, 72);
            this.uxRemove.Name = "uxRemove";
            this.uxRemove.Size = new Size(75, 23);
            this.uxRemove.TabIndex = 2;
            this.uxRemove.Text = "Remove";
            this.uxRemove.UseVisualStyleBackColor = true;
            // 
            // uxCancel
            // 
            this.uxCancel.DialogResult = DialogResult.Cancel;
            this.uxCancel.Location = new Point(273, 72);
            this.uxCancel.Name = "uxCancel";
            this.uxCancel.Size = new Size(75, 23);
            this.uxCancel.TabIndex = 3;
            this.uxCancel.Text = "Cancel";
            this.uxCancel.UseVisualStyleBackColor = true;
            // 
            // FormConfirmSync
            // 
            this.AcceptButton = this.uxKeep;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.uxCancel;
            this.ClientSize = new Size(360, 107);
            this.Controls.Add(this.uxMessage);
            this.Controls.Add(this.uxKeep);
            this.Controls.Add(this.uxRemove);
            this.Controls.Add(this.uxCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormConfirmSync";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Join a Shared To-Do List";
            this.ResumeLayout(false);
        }
    }
}
