/*
 * Collects an email and password and checks them with SyncOnline.Instance.Authenticate, run as a
 * FormProgress callback that stores its result in _succeeded. On success the dialog closes with
 * OK; Create an account closes with No and Cancel with Cancel, leaving the caller to act on the
 * result. Any way of closing clears SyncOnline's FormLoginInstance.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Tellenia.DeskList
{
    internal class FormLogin : Form
    {
        private IContainer components = null;
        private Label uxIntro;
        private Label uxEmailLabel;
        private TextBox uxEmail;
        private Label uxPasswordLabel;
        private TextBox uxPassword;
        private Button uxCreateAccount;
        private Button uxOk;
        private Button uxCancel;

        /// <summary>
        /// Result of the service call that the FormProgress callback ran.
        /// </summary>
        private bool _succeeded;

        public FormLogin()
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
            this.uxEmailLabel = new Label();
            this.uxEmail = new TextBox();
            this.uxPasswordLabel = new Label();
            this.uxPassword = new TextBox();
            this.uxCreateAccount = new Button();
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
            this.uxIntro.Text = "Log into your online account to synchronize your to-do lists.";
            // 
            // uxEmailLabel
            // 
            this.uxEmailLabel.AutoSize = true;
            this.uxEmailLabel.Location = new Point(12, 48);
            this.uxEmailLabel.Name = "uxEmailLabel";
            this.uxEmailLabel.Size = new Size(35, 13);
            this.uxEmailLabel.TabIndex = 1;
            this.uxEmailLabel.Text = "Email:";
            // 
            // uxEmail
            // 
            this.uxEmail.Location = new Point(128, 45);
            this.uxEmail.Name = "uxEmail";
            this.uxEmail.Size = new Size(220, 20);
            this.uxEmail.TabIndex = 2;
            // 
            // uxPasswordLabel
            // 
            this.uxPasswordLabel.AutoSize = true;
            this.uxPasswordLabel.Location = new Point(12, 74);
            this.uxPasswordLabel.Name = "uxPasswordLabel";
            this.uxPasswordLabel.Size = new Size(56, 13);
            this.uxPasswordLabel.TabIndex = 3;
            this.uxPasswordLabel.Text = "Password:";
            // 
            // uxPassword
            // 
            this.uxPassword.Location = new Point(128, 71);
            this.uxPassword.Name = "uxPassword";
            this.uxPassword.Size = new Size(220, 20);
            this.uxPassword.TabIndex = 4;
            this.uxPassword.UseSystemPasswordChar = true;
            // 
            // uxCreateAccount
            // 
            this.uxCreateAccount.DialogResult = DialogResult.No;
            this.uxCreateAccount.Location = new Point(12, 112);
            this.uxCreateAccount.Name = "uxCreateAccount";
            this.uxCreateAccount.Size = new Size(120, 23);
            this.uxCreateAccount.TabIndex = 7;
            this.uxCreateAccount.Text = "Create an account";
            this.uxCreateAccount.UseVisualStyleBackColor = true;
            // 
            // uxOk
            // 
            this.uxOk.Location = new Point(192, 112);
            this.uxOk.Name = "uxOk";
            this.uxOk.Size = new Size(75, 23);
            this.uxOk.TabIndex = 5;
            this.uxOk.Text = "OK";
            this.uxOk.UseVisualStyleBackColor = true;
            this.uxOk.Click += new EventHandler(this.uxOk_Click);
            // 
            // uxCancel
            // 
            this.uxCancel.DialogResult = DialogResult.Cancel;
            this.uxCancel.Location = new Point(273, 112);
            this.uxCancel.Name = "uxCancel";
            this.uxCancel.Size = new Size(75, 23);
            this.uxCancel.TabIndex = 6;
            this.uxCancel.Text = "Cancel";
            this.uxCancel.UseVisualStyleBackColor = true;
            // 
            // FormLogin
            // 
            this.AcceptButton = this.uxOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.uxCancel;
            this.ClientSize = new Size(360, 147);
            this.Controls.Add(this.uxIntro);
            this.Controls.Add(this.uxEmailLabel);
            this.Controls.Add(this.uxEmail);
            this.Controls.Add(this.uxPasswordLabel);
            this.Controls.Add(this.uxPassword);
            this.Controls.Add(this.uxCreateAccount);
            this.Controls.Add(this.uxOk);
            this.Controls.Add(this.uxCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormLogin";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Log In";
            this.FormClosed += new FormClosedEventHandler(this.FormLogin_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// On a failed login the form stays open: SyncOnline has already shown the error.
        /// </summary>
        private void uxOk_Click(object sender, EventArgs e)
        {
            // Reset first so a true left by an earlier attempt can't close the form after this one
            // fails; the check below relies on the callback having run when ShowProgress returns.
            _succeeded = false;
            new FormProgress().ShowProgress(FormProgress.WaitTypes.LoggingIn, this, new FormProgress.FormProgressCallback(this.authenticate));

            if (_succeeded)
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void authenticate()
        {
            // Only the email is trimmed; the password is sent exactly as typed.
            _succeeded = SyncOnline.Instance.Authenticate(uxEmail.Text.Trim(), uxPassword.Text);
        }

        private void FormLogin_FormClosed(object sender, FormClosedEventArgs e)
        {
            SyncOnline.Instance.FormLoginInstance = null;
        }
    }
}
