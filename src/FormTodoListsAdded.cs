/*
 * A one-button notice whose OK button is both AcceptButton and CancelButton, so Enter and Esc both
 * close it with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Tellenia.DeskList.Data;

namespace Tellenia.DeskList
{
    /// <summary>
    /// Shown once after the database upgrade that introduced to-do lists.
    /// </summary>
    internal class FormTodoListsAdded : Form
    {
        private IContainer components = null;
        private Label uxMessage;
        private Button uxOk;

        public FormTodoListsAdded()
        {
            InitializeComponent();
            // Replaces the designer's placeholder text with a message that names the list from
            // Database.FIRST_TODO_LIST, with a blank line between the two parts.
            uxMessage.Text = "Your to-dos have been put into the to-do list \"" + Database.FIRST_TODO_LIST + "\"."
                + Environment.NewLine + Environment.NewLine
                + "You can now add more to-do lists in the To-Do Lists window (Add List...) and switch "
                + "between them from the tray menu (Switch To-Do List).";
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
            this.uxMessage = new Label();
            this.uxOk = new Button();
            this.SuspendLayout();
            // 
            // uxMessage
            // 
            this.uxMessage.Location = new Point(12, 12);
            this.uxMessage.Name = "uxMessage";
            this.uxMessage.Size = new Size(320, 80);
            this.uxMessage.TabIndex = 0;
            this.uxMessage.Text = "Your to-dos have been put into a to-do list.";
            // 
            // uxOk
            // 
            this.uxOk.DialogResult = DialogResult.OK;
            this.uxOk.Location = new Point(257, 100);
            this.uxOk.Name = "uxOk";
            this.uxOk.Size = new Size(75, 23);
            this.uxOk.TabIndex = 1;
            this.uxOk.Text = "&OK";
            this.uxOk.UseVisualStyleBackColor = true;
            // 
            // FormTodoListsAdded
            // 
            this.AcceptButton = this.uxOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.uxOk;
            this.ClientSize = new Size(344, 135);
            this.Controls.Add(this.uxMessage);
            this.Controls.Add(this.uxOk);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormTodoListsAdded";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "To-Do Lists";
            this.ResumeLayout(false);
        }
    }
}
