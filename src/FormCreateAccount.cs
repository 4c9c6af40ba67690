/*
 * Collects either new-account details or an invitation code and runs the matching SyncOnline call
 * under a FormProgress wait. The click handler picks the path, the progress callback stores the
 * service result in _succeeded, and the handler then closes with OK only when that flag is true.
 * Closing by any route clears SyncOnline's reference to this form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Tellenia.DeskList
{
    internal class FormCreateAccount : Form
    {
        private IContainer components = null;
        private Label uxIntro;
        private Label uxNameLabel;
        private TextBox uxName;
        private Label uxEmailLabel;
        private TextBox uxEmail;
        private Label uxPasswordLabel;
        private TextBox uxPassword;
        private Label uxPasswordConfirmLabel;
        private TextBox uxPasswordConfirm;
        private Label uxInvitationCodeLabel;
        private TextBox uxInvitationCode;
        private Button uxHaveAccount;
        private Button uxOk;
        private Button uxCancel;

        /// <summary>
        /// Result of the service call that the FormProgress callback ran.
        /// </summary>
        private bool _succeeded;

        public FormCreateAccount()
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

        private void InitializeComponent()
        {
            this.uxIntro = new Label();
            this.uxNameLabel = new Label();
            this.uxName = new TextBox();
            this.uxEmailLabel = new Label();
            this.uxEmail = new TextBox();
            this.uxPasswordLabel = new Label();
            this.uxPassword = new TextBox();
            this.uxPasswordConfirmLabel = new Label();
            this.uxPasswordConfirm = new TextBox();
            this.uxInvitationCodeLabel = new Label();
            this.uxInvitationCode = new TextBox();
            this.uxHaveAccount = new Button();
            this.uxOk = new Button();
            this.uxCancel = new Button();
            this.SuspendLayout();
            // 
            // uxIntro
            // 
            this.uxIntro.Location = new Point(12, 9);
            this.uxIntro.Name = "uxIntro";
            this.uxIntro.Size = new Size(336, 30);
            this.uxIntro.TabIndex = 0;
            this.uxIntro.Text = "Create an online account to synchronize your to-do lists and share them with others.";
            // 
            // uxNameLabel
            // 
            this.uxNameLabel.AutoSize = true;
            this.uxNameLabel.Location = new Point(12, 48);
            this.uxNameLabel.Name = "uxNameLabel";
            this.uxNameLabel.Size = new Size(38, 13);
            this.uxNameLabel.TabIndex = 1;
            this.uxNameLabel.Text = "Name:";
            // 
            // uxName
            // 
            this.uxName.Location = new Point(128, 45);
            this.uxName.Name = "uxName";
            this.uxName.Size = new Size(220, 20);
            this.uxName.TabIndex = 2;
            // 
            // uxEmailLabel
            // 
            this.uxEmailLabel.AutoSize = true;
            this.uxEmailLabel.Location = new Point(12, 74);
            this.uxEmailLabel.Name = "uxEmailLabel";
            this.uxEmailLabel.Size = new Size(35, 13);
            this.uxEmailLabel.TabIndex = 3;
            this.uxEmailLabel.Text = "Email:";
            // 
            // uxEmail
            // 
            this.uxEmail.Location = new Point(128, 71);
            this.uxEmail.Name = "uxEmail";
            this.uxEmail.Size = new Size(220, 20);
            this.uxEmail.TabIndex = 4;
            // 
            // uxPasswordLabel
            // 
            this.uxPasswordLabel.AutoSize = true;
            this.uxPasswordLabel.Location = new Point(12, 100);
            this.uxPasswordLabel.Name = "uxPasswordLabel";
            this.uxPasswordLabel.Size = new Size(56, 13);
            this.uxPasswordLabel.TabIndex = 5;
            this.uxPasswordLabel.Text = "Password:";
            // 
            // uxPassword
            // 
            this.uxPassword.Location = new Point(128, 97);
            this.uxPassword.Name = "uxPassword";
            this.uxPassword.Size = new Size(220, 20);
            this.uxPassword.TabIndex = 6;
            this.uxPassword.UseSystemPasswordChar = true;
            // 
            // uxPasswordConfirmLabel
            // 
            this.uxPasswordConfirmLabel.AutoSize = true;
            this.uxPasswordConfirmLabel.Location = new Point(12, 126);
            this.uxPasswordConfirmLabel.Name = "uxPasswordConfirmLabel";
            this.uxPasswordConfirmLabel.Size = new Size(85, 13);
            this.uxPasswordConfirmLabel.TabIndex = 7;
            this.uxPasswordConfirmLabel.Text = "Password again:";
            // 
            // uxPasswordConfirm
            // 
            this.uxPasswordConfirm.Location = new Point(128, 123);
            this.uxPasswordConfirm.Name = "uxPasswordConfirm";
            this.uxPasswordConfirm.Size = new Size(220, 20);
            this.uxPasswordConfirm.TabIndex = 8;
            this.uxPasswordConfirm.UseSystemPasswordChar = true;
            // 
            // uxInvitationCodeLabel
            // 
            this.uxInvitationCodeLabel.Location = new Point(12, 160);
            this.uxInvitationCodeLabel.Name = "uxInvitationCodeLabel";
            this.uxInvitationCodeLabel.Size = new Size(336, 16);
            this.uxInvitationCodeLabel.TabIndex = 9;
            this.uxInvitationCodeLabel.Text = "Or join a shared to-do list with an invitation code:";
            // 
            // uxInvitationCode
            // 
            this.uxInvitationCode.Location = new Point(12, 179);
            this.uxInvitationCode.Name = "uxInvitationCode";
            this.uxInvitationCode.Size = new Size(336, 20);
            this.uxInvitationCode.TabIndex = 10;
            // 
            // uxHaveAccount
            // 
            this.uxHaveAccount.DialogResult = DialogResult.No;
            this.uxHaveAccount.Location = new Point(12, 220);
            this.uxHaveAccount.Name = "uxHaveAccount";
            this.uxHaveAccount.Size = new Size(120, 23);
            this.uxHaveAccount.TabIndex = 13;
            this.uxHaveAccount.Text = "I have an account";
            this.uxHaveAccount.UseVisualStyleBackColor = true;
            // 
            // uxOk
            // 
            this.uxOk.Location = new Point(192, 220);
            this.uxOk.Name = "uxOk";
            this.uxOk.Size = new Size(75, 23);
            this.uxOk.TabIndex = 11;
            this.uxOk.Text = "OK";
            this.uxOk.UseVisualStyleBackColor = true;
            this.uxOk.Click += new EventHandler(this.uxOk_Click);
            // 
            // uxCancel
            // 
            this.uxCancel.DialogResult = DialogResult.Cancel;
            this.uxCancel.Location = new Point(273, 220);
            this.uxCancel.Name = "uxCancel";
            this.uxCancel.Size = new Size(75, 23);
            this.uxCancel.TabIndex = 12;
            this.uxCancel.Text = "Cancel";
            this.uxCancel.UseVisualStyleBackColor = true;
            // 
            // FormCreateAccount
            // 
            this.AcceptButton = this.uxOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.uxCancel;
            this.ClientSize = new Size(360, 255);
            this.Controls.Add(this.uxIntro);
            this.Controls.Add(this.uxNameLabel);
            this.Controls.Add(this.uxName);
            this.Controls.Add(this.uxEmailLabel);
            this.Controls.Add(this.uxEmail);
            this.Controls.Add(this.uxPasswordLabel);
            this.Controls.Add(this.uxPassword);
            this.Controls.Add(this.uxPasswordConfirmLabel);
            this.Controls.Add(this.uxPasswordConfirm);
            this.Controls.Add(this.uxInvitationCodeLabel);
            this.Controls.Add(this.uxInvitationCode);
            this.Controls.Add(this.uxHaveAccount);
            this.Controls.Add(this.uxOk);
            this.Controls.Add(this.uxCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormCreateAccount";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Create an Online Account";
            this.FormClosed += new FormClosedEventHandler(this.FormCreateAccount_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// With an invitation code the account fields are ignored and the code joins the shared
        /// lists instead. On failure the form stays open: SyncOnline has already shown the error.
        /// </summary>
        private void uxOk_Click(object sender, EventArgs e)
        {
            // Reset first so that a true left from an earlier attempt cannot close the form after
            // a failed one.
            _succeeded = false;

            // A code of only spaces trims to empty and takes the account path, so "  " creates an
            // account from the other fields.
            if (uxInvitationCode.Text.Trim().Length > 0)
            {
                if (!SyncOnline.Instance.AcceptInvitationCheck(this))
                {
                    return;
                }
                new FormProgress().ShowProgress(FormProgress.WaitTypes.AcceptingInvitation, this, new FormProgress.FormProgressCallback(this.acceptInvitation));
            }
            else
            {
                // Only the raw texts are compared; the password is passed untrimmed, while name
                // and email are trimmed.
                if (uxPassword.Text != uxPasswordConfirm.Text)
                {
                    MessageBox.Show("The two passwords do not match.", "Create an Online Account", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    uxPasswordConfirm.Focus();
                    return;
                }
                new FormProgress().ShowProgress(FormProgress.WaitTypes.CreatingAccount, this, new FormProgress.FormProgressCallback(this.createAccount));
            }

            if (_succeeded)
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void createAccount()
        {
            _succeeded = SyncOnline.Instance.CreateAccount(uxName.Text.Trim(), uxEmail.Text.Trim(), uxPassword.Text);
        }

        private void acceptInvitation()
        {
            _succeeded = SyncOnline.Instance.AcceptInvitation(uxInvitationCode.Text.Trim());
        }

        private void FormCreateAccount_FormClosed(object sender, FormClosedEventArgs e)
        {
            SyncOnline.Instance.FormCreateAccountInstance = null;
        }
    }
}
