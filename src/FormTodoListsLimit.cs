/*
 * A notice dialog with a button that opens a given address and a Close button that returns Cancel.
 * The public constructor keeps the designer's to-do list wording. The protected constructor chains
 * to it and then replaces the title, the message and the button text, so a subclass reuses the
 * layout and the click handling. Enter triggers the open button.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Tellenia.DeskList
{
    internal class FormTodoListsLimit : Form
    {
        private IContainer components = null;
        private Label uxMessage;
        private Button uxOpenUrl;
        private Button uxClose;
        /// <summary>
        /// Set once in the constructor and used both to start the browser and in the fallback
        /// message.
        /// </summary>
        private string _url;

        public FormTodoListsLimit(string url)
        {
            InitializeComponent();
            _url = url;
        }

        /// <summary>
        /// The same notice for another limit of the account.
        /// </summary>
        protected FormTodoListsLimit(string url, string title, string message, string buttonText)
            : this(url)
        {
            this.Text = title;
            this.uxMessage.Text = message;
            this.uxOpenUrl.Text = buttonText;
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
            this.uxMessage = new Label();
            this.uxOpenUrl = new Button();
            this.uxClose = new Button();
            this.SuspendLayout();
            // 
            // uxMessage
            // 
            this.uxMessage.Location = new Point(12, 9);
            this.uxMessage.Name = "uxMessage";
            this.uxMessage.Size = new Size(336, 56);
            this.uxMessage.TabIndex = 0;
            this.uxMessage.Text = "Your account has reached its limit of synchronized to-do lists. The lists above the limit stay on this computer only. You can raise the limit with an add-on.";
            // 
            // uxOpenUrl
            // 
            this.uxOpenUrl.Location = new Point(127, 72);
            this.uxOpenUrl.Name = "uxOpenUrl";
            this.uxOpenUrl.Size = new Size(140, 23);
            this.uxOpenUrl.TabIndex = 1;
            this.uxOpenUrl.Text = "Get More To-Do Lists";
            this.uxOpenUrl.UseVisualStyleBackColor = true;
            this.uxOpenUrl.Click += new EventHandler(this.uxOpenUrl_Click);
            // 
            // uxClose
            // 
            this.uxClose.DialogResult = DialogResult.Cancel;
            this.uxClose.Location = new Point(273, 72);
            this.uxClose.Name = "uxClose";
            this.uxClose.Size = new Size(75, 23);
            this.uxClose.TabIndex = 2;
            this.uxClose.Text = "Close";
            this.uxClose.UseVisualStyleBackColor = true;
            // 
            // FormTodoListsLimit
            // 
            this.AcceptButton = this.uxOpenUrl;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.uxClose;
            this.ClientSize = new Size(360, 107);
            this.Controls.Add(this.uxMessage);
            this.Controls.Add(this.uxOpenUrl);
            this.Controls.Add(this.uxClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormTodoListsLimit";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "To-Do Lists Limit Reached";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Opens the add-on page in the browser. Without a browser the address is shown instead,
        /// so the user can still open it by hand.
        /// </summary>
        private void uxOpenUrl_Click(object sender, EventArgs e)
        {
            try
            {
                // Any exception from starting the process is caught below and turned into the
                // message box.
                Process.Start(_url);
            }
            catch (Exception)
            {
                MessageBox.Show("The web browser could not be opened. Please visit:" + Environment.NewLine + _url, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
