using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Tellenia.DeskList.Data;

namespace Tellenia.DeskList
{
    /// <summary>
    /// Names a new to-do list (edit false) or renames one (edit true). OK stores it and returns
    /// DialogResult.OK; TodoList is then the stored list.
    /// </summary>
    internal class FormTodoList : Form
    {
        private IContainer components = null;
        private TextBox uxName;
        private Button uxOk;
        private Button uxCancel;

        private bool edit;

        public TodoList TodoList { get; private set; }

        public FormTodoList(bool edit, TodoList todoList)
        {
            InitializeComponent();
            this.edit = edit;
            // This must not be null even when adding, because OK writes the name and times into
            // it.
            this.TodoList = todoList;
            if (edit) {
                this.Text = "Edit To-Do List";
                uxName.Text = todoList.name;
            }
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
            Label label1;
            this.uxName = new TextBox();
            this.uxOk = new Button();
            this.uxCancel = new Button();
            label1 = new Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(12, 12);
            label1.Name = "label1";
            label1.Size = new Size(38, 13);
            label1.TabIndex = 0;
            label1.Text = "&Name:";
            // 
            // uxName
            // 
            this.uxName.Location = new Point(12, 28);
            this.uxName.MaxLength = 255;
            this.uxName.Name = "uxName";
            this.uxName.Size = new Size(260, 20);
            this.uxName.TabIndex = 1;
            // 
            // uxOk
            // 
            this.uxOk.Location = new Point(116, 60);
            this.uxOk.Name = "uxOk";
            this.uxOk.Size = new Size(75, 23);
            this.uxOk.TabIndex = 2;
            this.uxOk.Text = "&OK";
            this.uxOk.UseVisualStyleBackColor = true;
            this.uxOk.Click += new EventHandler(this.uxOk_Click);
            // 
            // uxCancel
            // 
            this.uxCancel.DialogResult = DialogResult.Cancel;
            this.uxCancel.Location = new Point(197, 60);
            this.uxCancel.Name = "uxCancel";
            this.uxCancel.Size = new Size(75, 23);
            this.uxCancel.TabIndex = 3;
            this.uxCancel.Text = "&Cancel";
            this.uxCancel.UseVisualStyleBackColor = true;
            // 
            // FormTodoList
            // 
            this.AcceptButton = this.uxOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.uxCancel;
            this.ClientSize = new Size(284, 95);
            this.Controls.Add(label1);
            this.Controls.Add(this.uxName);
            this.Controls.Add(this.uxOk);
            this.Controls.Add(this.uxCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormTodoList";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Add To-Do List";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// An empty name is refused and the form stays open.
        /// </summary>
        void uxOk_Click(object sender, EventArgs e)
        {
            string name = uxName.Text.Trim();
            if (name.Length == 0) {
                MessageBox.Show("Please enter a name for the to-do list.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                uxName.Focus();
                return;
            }

            // One timestamp feeds both ut and dt, so a new list's created and updated times are
            // equal.
            string now = FormMain.Instance.CurrentDateTimeString();
            TodoList.name = name;
            TodoList.ut = now;
            if (edit) {
                Database.Instance.updateTodoList(TodoList);
            }
            else {
                TodoList.dt = now;
                TodoList = Database.Instance.insertTodoList(TodoList);
            }
            // OK is returned only after a successful write. Cancel and Esc return Cancel through
            // uxCancel.
            this.DialogResult = DialogResult.OK;
            Close();
        }
    }
}
