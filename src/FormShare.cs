/*
 * Shows the account's sent invitations and lets the user invite someone to chosen to-do lists or
 * remove an invitation. Each service call runs as a FormProgress callback that takes no arguments,
 * so its inputs are stored in fields before the call and its result in another field, which the
 * click handler reads once ShowProgress returns. Load fills the checked list from the local
 * database, Shown fetches the invitations, and a successful invite or removal fetches them again.
 * Closing clears FormMain's FormShareInstance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Tellenia.DeskList.Data;

namespace Tellenia.DeskList
{
    internal class FormShare : Form
    {
        private IContainer components = null;
        private Label uxInvitationsLabel;
        private ListView uxInvitations;
        private ColumnHeader uxColumnEmail;
        private ColumnHeader uxColumnTodoLists;
        private ColumnHeader uxColumnAccepted;
        private Button uxRemove;
        private Label uxEmailLabel;
        private TextBox uxEmail;
        private Label uxTodoListsLabel;
        private CheckedListBox uxTodoLists;
        private Button uxInvite;
        private Button uxClose;

        /// <summary>
        /// Results of the service calls that the FormProgress callbacks ran.
        /// </summary>
        private List<RemoteInvitation> _invitations;
        /// <summary>
        /// Both are reset to false before their call, so only a call that returns true triggers a
        /// reload.
        /// </summary>
        private bool _invited;
        private bool _removed;

        /// <summary>
        /// Arguments of the pending service call, set before FormProgress runs it.
        /// </summary>
        private string _invite_email;
        private List<TodoList> _invite_todo_lists;
        private RemoteInvitation _remove_invitation;

        public FormShare()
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
            this.uxInvitationsLabel = new Label();
            this.uxInvitations = new ListView();
            this.uxColumnEmail = new ColumnHeader();
            this.uxColumnTodoLists = new ColumnHeader();
            this.uxColumnAccepted = new ColumnHeader();
            this.uxRemove = new Button();
            this.uxEmailLabel = new Label();
            this.uxEmail = new TextBox();
            this.uxTodoListsLabel = new Label();
            this.uxTodoLists = new CheckedListBox();
            this.uxInvite = new Button();
            this.uxClose = new Button();
            this.SuspendLayout();
            // 
            // uxInvitationsLabel
            // 
            this.uxInvitationsLabel.AutoSize = true;
            this.uxInvitationsLabel.Location = new Point(12, 9);
            this.uxInvitationsLabel.Name = "uxInvitationsLabel";
            this.uxInvitationsLabel.Size = new Size(110, 13);
            this.uxInvitationsLabel.TabIndex = 0;
            this.uxInvitationsLabel.Text = "People you invited:";
            // 
            // uxInvitations
            // 
            this.uxInvitations.Columns.AddRange(new ColumnHeader[] {
                this.uxColumnEmail,
                this.uxColumnTodoLists,
                this.uxColumnAccepted});
            this.uxInvitations.FullRowSelect = true;
            this.uxInvitations.HideSelection = false;
            this.uxInvitations.Location = new Point(12, 27);
            this.uxInvitations.MultiSelect = false;
            this.uxInvitations.Name = "uxInvitations";
            this.uxInvitations.Size = new Size(436, 150);
            this.uxInvitations.TabIndex = 1;
            this.uxInvitations.UseCompatibleStateImageBehavior = false;
            this.uxInvitations.View = View.Details;
            // 
            // uxColumnEmail
            // 
            this.uxColumnEmail.Text = "Email";
            this.uxColumnEmail.Width = 170;
            // 
            // uxColumnTodoLists
            // 
            this.uxColumnTodoLists.Text = "To-Do Lists";
            this.uxColumnTodoLists.Width = 180;
            // 
            // uxColumnAccepted
            // 
            this.uxColumnAccepted.Text = "Accepted";
            this.uxColumnAccepted.Width = 62;
            // 
            // uxRemove
            // 
            this.uxRemove.Location = new Point(348, 183);
            this.uxRemove.Name = "uxRemove";
            this.uxRemove.Size = new Size(100, 23);
            this.uxRemove.TabIndex = 2;
            this.uxRemove.Text = "Remove";
            this.uxRemove.UseVisualStyleBackColor = true;
            this.uxRemove.Click += new EventHandler(this.uxRemove_Click);
            // 
            // uxEmailLabel
            // 
            this.uxEmailLabel.AutoSize = true;
            this.uxEmailLabel.Location = new Point(12, 223);
            this.uxEmailLabel.Name = "uxEmailLabel";
            this.uxEmailLabel.Size = new Size(86, 13);
            this.uxEmailLabel.TabIndex = 3;
            this.uxEmailLabel.Text = "Invite by email:";
            // 
            // uxEmail
            // 
            this.uxEmail.Location = new Point(128, 220);
            this.uxEmail.Name = "uxEmail";
            this.uxEmail.Size = new Size(320, 20);
            this.uxEmail.TabIndex = 4;
            // 
            // uxTodoListsLabel
            // 
            this.uxTodoListsLabel.AutoSize = true;
            this.uxTodoListsLabel.Location = new Point(12, 249);
            this.uxTodoListsLabel.Name = "uxTodoListsLabel";
            this.uxTodoListsLabel.Size = new Size(104, 13);
            this.uxTodoListsLabel.TabIndex = 5;
            this.uxTodoListsLabel.Text = "To-do lists to share:";
            // 
            // uxTodoLists
            // 
            this.uxTodoLists.CheckOnClick = true;
            this.uxTodoLists.IntegralHeight = false;
            this.uxTodoLists.Location = new Point(128, 249);
            this.uxTodoLists.Name = "uxTodoLists";
            this.uxTodoLists.Size = new Size(320, 94);
            this.uxTodoLists.TabIndex = 6;
            // 
            // uxInvite
            // 
            this.uxInvite.Location = new Point(292, 355);
            this.uxInvite.Name = "uxInvite";
            this.uxInvite.Size = new Size(75, 23);
            this.uxInvite.TabIndex = 7;
            this.uxInvite.Text = "Invite";
            this.uxInvite.UseVisualStyleBackColor = true;
            this.uxInvite.Click += new EventHandler(this.uxInvite_Click);
            // 
            // uxClose
            // 
            this.uxClose.Location = new Point(373, 355);
            this.uxClose.Name = "uxClose";
            this.uxClose.Size = new Size(75, 23);
            this.uxClose.TabIndex = 8;
            this.uxClose.Text = "Close";
            this.uxClose.UseVisualStyleBackColor = true;
            this.uxClose.Click += new EventHandler(this.uxClose_Click);
            // 
            // FormShare
            // 
            this.AcceptButton = this.uxInvite;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.uxClose;
            this.ClientSize = new Size(460, 390);
            this.Controls.Add(this.uxInvitationsLabel);
            this.Controls.Add(this.uxInvitations);
            this.Controls.Add(this.uxRemove);
            this.Controls.Add(this.uxEmailLabel);
            this.Controls.Add(this.uxEmail);
            this.Controls.Add(this.uxTodoListsLabel);
            this.Controls.Add(this.uxTodoLists);
            this.Controls.Add(this.uxInvite);
            this.Controls.Add(this.uxClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "FormShare";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Share To-Do Lists";
            this.Load += new EventHandler(this.FormShare_Load);
            this.Shown += new EventHandler(this.FormShare_Shown);
            this.FormClosed += new FormClosedEventHandler(this.FormShare_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Lists the synced to-do lists that can be shared. They come from the local database, so
        /// no service call is needed.
        /// </summary>
        private void FormShare_Load(object sender, EventArgs e)
        {
            TodoListItem item;

            foreach (TodoList todoList in Database.Instance.getAllTodoLists_Invite())
            {
                item = new TodoListItem();
                item.Text = todoList.name;
                item.Tag = todoList;
                uxTodoLists.Items.Add(item);
            }
        }

        /// <summary>
        /// The invitations are fetched once the form is visible, so FormProgress has a shown owner
        /// to center on.
        /// </summary>
        private void FormShare_Shown(object sender, EventArgs e)
        {
            loadInvitations();
        }

        /// <summary>
        /// Fetches the account's invitations and fills the list; used on the first load and after
        /// every invitation sent or removed. Each item keeps its RemoteInvitation in Tag.
        /// </summary>
        private void loadInvitations()
        {
            // Cleared first so a list from an earlier fetch isn't shown again; if the callback
            // leaves it null, the view below is emptied and stays empty.
            _invitations = null;
            new FormProgress().ShowProgress(FormProgress.WaitTypes.GettingInvitations, this, new FormProgress.FormProgressCallback(this.getInvitations));

            // BeginUpdate and EndUpdate wrap the clear and refill so the view redraws once.
            uxInvitations.BeginUpdate();
            uxInvitations.Items.Clear();
            if (_invitations != null)
            {
                foreach (RemoteInvitation invitation in _invitations)
                {
                    // Subitems follow the column order Email, To-Do Lists, Accepted; the Tag lets
                    // uxRemove_Click recover the invitation.
                    ListViewItem item = new ListViewItem(new string[] { invitation.Email, invitation.TodoListsNames, invitation.AcceptedText });
                    item.Tag = invitation;
                    uxInvitations.Items.Add(item);
                }
            }
            uxInvitations.EndUpdate();
        }

        private void getInvitations()
        {
            _invitations = SyncOnline.Instance.GetInvitations();
        }

        private void uxInvite_Click(object sender, EventArgs e)
        {
            // Trimmed, so an address of only spaces counts as empty and is refused.
            string email = uxEmail.Text.Trim();
            if (email.Length == 0)
            {
                MessageBox.Show("Please enter the email address of the person to invite.", "Share To-Do Lists", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                uxEmail.Focus();
                return;
            }

            List<TodoList> todoLists = new List<TodoList>();
            // Only checked items are collected; with none, the warning below stops before any
            // service call.
            foreach (TodoListItem item in uxTodoLists.CheckedItems)
            {
                todoLists.Add(item.Tag);
            }
            if (todoLists.Count == 0)
            {
                MessageBox.Show("Please check at least one to-do list to share.", "Share To-Do Lists", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                uxTodoLists.Focus();
                return;
            }

            // Stored in fields because the callback has no parameters; invite reads them on its
            // run.
            _invite_email = email;
            _invite_todo_lists = todoLists;
            _invited = false;
            new FormProgress().ShowProgress(FormProgress.WaitTypes.SendingInvitation, this, new FormProgress.FormProgressCallback(this.invite));

            if (_invited)
            {
                // Only the email is cleared; the checked lists stay checked for the next
                // invitation.
                uxEmail.Clear();
                loadInvitations();
            }
        }

        private void invite()
        {
            // The form itself is passed to Invite along with the email and lists.
            _invited = SyncOnline.Instance.Invite(this, _invite_email, _invite_todo_lists);
        }

        private void uxRemove_Click(object sender, EventArgs e)
        {
            // MultiSelect is off, so at most one item is selected and index 0 below is it.
            if (uxInvitations.SelectedItems.Count == 0)
            {
                MessageBox.Show("Please select the invitation to remove.", "Share To-Do Lists", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            _remove_invitation = (RemoteInvitation)uxInvitations.SelectedItems[0].Tag;
            _removed = false;
            new FormProgress().ShowProgress(FormProgress.WaitTypes.RemovingInvitation, this, new FormProgress.FormProgressCallback(this.removeInvitation));

            if (_removed)
            {
                loadInvitations();
            }
        }

        private void removeInvitation()
        {
            // The invitation is identified to the service by its Code.
            _removed = SyncOnline.Instance.RemoveInvitation(_remove_invitation.Code);
        }

        private void uxClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void FormShare_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Clears FormMain's reference on any way of closing, including the Close button and
            // Escape through CancelButton.
            FormMain.Instance.FormShareInstance = null;
        }
    }
}
