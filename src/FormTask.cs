/*
 * A dialog adds a new to-do or edits an existing one, then writes the result through FordaModel
 * and refreshes the to-do lists window. The one-argument constructor prepares a new entry. The
 * three-argument constructor chains to it and then fills the controls from the given task, so task
 * is null only when adding. On OK, adding creates the task, its reminder and then its leaf.
 * Editing instead updates the task, sets or removes its reminder, and then replaces or refreshes
 * the task's leaf. Cancelling writes nothing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Tellenia.DeskList
{
    /// <summary>
    /// Adds a to-do (FormTask(model)) or edits one (FormTask(model, leafIndex, task)): the note,
    /// the extended note, the priority and an optional reminder.
    /// </summary>
    internal class FormTask : Form
    {
        private IContainer components = null;
        private TextBox uxNote;
        private TextBox uxExtNote;
        private RadioButton uxPriorityHigh;
        private RadioButton uxPriorityMedium;
        private RadioButton uxPriorityLow;
        private CheckBox uxReminder;
        private DateTimePicker uxReminderTime;
        private Button uxOk;
        private Button uxCancel;

        /// <summary>
        /// Every write on OK goes through this model.
        /// </summary>
        private FordaModel Model;

        /// <summary>
        /// The task being edited; null when a new one is added.
        /// </summary>
        private Task task;

        public FormTask(FordaModel model)
        {
            InitializeComponent();
            Model = model;
            // A new reminder starts at the next full hour.
            DateTime now = DateTime.Now;
            // The minutes and seconds are dropped before the hour is added: at 14:37 the picker
            // shows 15:00 today, and at 23:20 it shows 00:00 the next day.
            uxReminderTime.Value = new DateTime(now.Year, now.Month, now.Day, now.Hour, 0, 0).AddHours(1);
        }

        /// <summary>
        /// The leaf index is not needed: the leaf is looked up by the task id on OK.
        /// </summary>
        public FormTask(FordaModel model, int leafIndex, Task task) : this(model)
        {
            this.task = task;
            this.Text = "Edit To-Do";
            uxNote.Text = task.note;
            uxExtNote.Text = task.extNote;
            // Exactly one button ends up checked: High or Low on an exact match, and Medium for
            // any other priority value.
            uxPriorityHigh.Checked = (task.priority == FordaModel.P_HIGH);
            uxPriorityLow.Checked = (task.priority == FordaModel.P_LOW);
            uxPriorityMedium.Checked = !uxPriorityHigh.Checked && !uxPriorityLow.Checked;
            // Checking the box raises CheckedChanged, which enables the picker for an existing
            // reminder.
            uxReminder.Checked = task.hasActiveReminder();
            // Setting Value outside MinDate..MaxDate would throw. A reminder out of that range
            // keeps the next-hour default, even though the box is still checked.
            if (task.hasActiveReminder() && task.ReminderTime >= uxReminderTime.MinDate && task.ReminderTime <= uxReminderTime.MaxDate) {
                uxReminderTime.Value = task.ReminderTime;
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
            Label label2;
            GroupBox groupBox1;
            this.uxNote = new TextBox();
            this.uxExtNote = new TextBox();
            this.uxPriorityHigh = new RadioButton();
            this.uxPriorityMedium = new RadioButton();
            this.uxPriorityLow = new RadioButton();
            this.uxReminder = new CheckBox();
            this.uxReminderTime = new DateTimePicker();
            this.uxOk = new Button();
            this.uxCancel = new Button();
            label1 = new Label();
            label2 = new Label();
            groupBox1 = new GroupBox();
            groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(12, 12);
            label1.Name = "label1";
            label1.Size = new Size(33, 13);
            label1.TabIndex = 0;
            label1.Text = "&Note:";
            // 
            // uxNote
            // 
            this.uxNote.Location = new Point(12, 28);
            this.uxNote.Name = "uxNote";
            this.uxNote.Size = new Size(360, 20);
            this.uxNote.TabIndex = 1;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(12, 58);
            label2.Name = "label2";
            label2.Size = new Size(80, 13);
            label2.TabIndex = 2;
            label2.Text = "E&xtended note:";
            // 
            // uxExtNote
            // 
            this.uxExtNote.AcceptsReturn = true;
            this.uxExtNote.Location = new Point(12, 74);
            this.uxExtNote.Multiline = true;
            this.uxExtNote.Name = "uxExtNote";
            this.uxExtNote.ScrollBars = ScrollBars.Vertical;
            this.uxExtNote.Size = new Size(360, 80);
            this.uxExtNote.TabIndex = 3;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(this.uxPriorityHigh);
            groupBox1.Controls.Add(this.uxPriorityMedium);
            groupBox1.Controls.Add(this.uxPriorityLow);
            groupBox1.Location = new Point(12, 162);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(360, 46);
            groupBox1.TabIndex = 4;
            groupBox1.TabStop = false;
            groupBox1.Text = "Priority";
            // 
            // uxPriorityHigh
            // 
            this.uxPriorityHigh.AutoSize = true;
            this.uxPriorityHigh.Location = new Point(15, 19);
            this.uxPriorityHigh.Name = "uxPriorityHigh";
            this.uxPriorityHigh.Size = new Size(47, 17);
            this.uxPriorityHigh.TabIndex = 0;
            this.uxPriorityHigh.Text = "&High";
            this.uxPriorityHigh.UseVisualStyleBackColor = true;
            // 
            // uxPriorityMedium
            // 
            this.uxPriorityMedium.AutoSize = true;
            this.uxPriorityMedium.Checked = true;
            this.uxPriorityMedium.Location = new Point(130, 19);
            this.uxPriorityMedium.Name = "uxPriorityMedium";
            this.uxPriorityMedium.Size = new Size(62, 17);
            this.uxPriorityMedium.TabIndex = 1;
            this.uxPriorityMedium.TabStop = true;
            this.uxPriorityMedium.Text = "&Medium";
            this.uxPriorityMedium.UseVisualStyleBackColor = true;
            // 
            // uxPriorityLow
            // 
            this.uxPriorityLow.AutoSize = true;
            this.uxPriorityLow.Location = new Point(250, 19);
            this.uxPriorityLow.Name = "uxPriorityLow";
            this.uxPriorityLow.Size = new Size(45, 17);
            this.uxPriorityLow.TabIndex = 2;
            this.uxPriorityLow.Text = "&Low";
            this.uxPriorityLow.UseVisualStyleBackColor = true;
            // 
            // uxReminder
            // 
            this.uxReminder.AutoSize = true;
            this.uxReminder.Location = new Point(12, 220);
            this.uxReminder.Name = "uxReminder";
            this.uxReminder.Size = new Size(94, 17);
            this.uxReminder.TabIndex = 5;
            this.uxReminder.Text = "&Remind me at:";
            this.uxReminder.UseVisualStyleBackColor = true;
            this.uxReminder.CheckedChanged += new EventHandler(this.uxReminder_CheckedChanged);
            // 
            // uxReminderTime
            // 
            this.uxReminderTime.CustomFormat = "d MMM yyyy  HH:mm";
            this.uxReminderTime.Enabled = false;
            this.uxReminderTime.Format = DateTimePickerFormat.Custom;
            this.uxReminderTime.Location = new Point(130, 217);
            this.uxReminderTime.Name = "uxReminderTime";
            this.uxReminderTime.Size = new Size(160, 20);
            this.uxReminderTime.TabIndex = 6;
            // 
            // uxOk
            // 
            this.uxOk.Location = new Point(216, 252);
            this.uxOk.Name = "uxOk";
            this.uxOk.Size = new Size(75, 23);
            this.uxOk.TabIndex = 7;
            this.uxOk.Text = "&OK";
            this.uxOk.UseVisualStyleBackColor = true;
            this.uxOk.Click += new EventHandler(this.uxOk_Click);
            // 
            // uxCancel
            // 
            this.uxCancel.DialogResult = DialogResult.Cancel;
            this.uxCancel.Location = new Point(297, 252);
            this.uxCancel.Name = "uxCancel";
            this.uxCancel.Size = new Size(75, 23);
            this.uxCancel.TabIndex = 8;
            this.uxCancel.Text = "&Cancel";
            this.uxCancel.UseVisualStyleBackColor = true;
            this.uxCancel.Click += new EventHandler(this.uxCancel_Click);
            // 
            // FormTask
            // 
            this.AcceptButton = this.uxOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.uxCancel;
            this.ClientSize = new Size(384, 287);
            this.Controls.Add(label1);
            this.Controls.Add(this.uxNote);
            this.Controls.Add(label2);
            this.Controls.Add(this.uxExtNote);
            this.Controls.Add(groupBox1);
            this.Controls.Add(this.uxReminder);
            this.Controls.Add(this.uxReminderTime);
            this.Controls.Add(this.uxOk);
            this.Controls.Add(this.uxCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormTask";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Add To-Do";
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Reads the radio buttons back in the same order the edit constructor sets them, with
        /// Medium as the fallback.
        /// </summary>
        private int Priority
        {
            get {
                if (uxPriorityHigh.Checked) return FordaModel.P_HIGH;
                if (uxPriorityLow.Checked) return FordaModel.P_LOW;
                return FordaModel.P_MEDIUM;
            }
        }

        /// <summary>
        /// The picker starts disabled in InitializeComponent and is editable only while the box is
        /// checked.
        /// </summary>
        void uxReminder_CheckedChanged(object sender, EventArgs e)
        {
            uxReminderTime.Enabled = uxReminder.Checked;
        }

        /// <summary>
        /// Esc also ends up here, because uxCancel is the form's CancelButton.
        /// </summary>
        void uxCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// An empty note is refused and the form stays open. The reminder is stored to the minute.
        /// </summary>
        void uxOk_Click(object sender, EventArgs e)
        {
            // A note of only spaces trims to nothing and is refused. A valid note is stored
            // trimmed, while the extended note is kept exactly as typed.
            string note = uxNote.Text.Trim();
            if (note.Length == 0) {
                MessageBox.Show("Please enter the to-do note.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                uxNote.Focus();
                return;
            }

            string extNote = uxExtNote.Text;
            // A new task gets this same string as both its created and its updated time.
            string now = FormMain.Instance.CurrentDateTimeString();
            // The picker value is read whether or not the box is checked, but it is used only when
            // it is.
            DateTime d = uxReminderTime.Value;

            if (task == null) {
                // The reminder is set on the new task object before CreateTaskLeaf, so the leaf is
                // built with it.
                Task newTask = Model.addTask(note, extNote, now, Priority, now);
                if (uxReminder.Checked) {
                    Model.addReminder(newTask.id, d.Day, d.Month, d.Year, d.Hour, d.Minute);
                    newTask.setReminder(d.Day, d.Month, d.Year, d.Hour, d.Minute, false);
                }
                Model.CreateTaskLeaf(newTask);
            }
            else {
                // The task's current sort and priority are passed next to the new Priority, and
                // t.sortUpdated below chooses how the leaf is refreshed.
                Task t = Model.editTask(task.id, note, extNote, Priority, now, task.sort, task.priority);
                // The returned task carries no created time and no master id; keep the original
                // ones, so the note still shows its creation and a synced task stays synced.
                t.createdTime = task.createdTime;
                t.masterId = task.masterId;
                if (uxReminder.Checked) {
                    Model.addReminder(task.id, d.Day, d.Month, d.Year, d.Hour, d.Minute);
                    t.setReminder(d.Day, d.Month, d.Year, d.Hour, d.Minute, false);
                }
                else {
                    // Unchecking the box removes any reminder the task had.
                    Model.removeReminder(task.id);
                }

                // The leaf is found by task id. A done task, or a task with no leaf, gets no leaf
                // change.
                FormTaskLeaf leaf = Model.findTaskLeaf(task.id);
                if (!t.Done && leaf != null) {
                    if (t.sortUpdated) {
                        // The priority changed: the old leaf goes and a new one takes its place
                        // in the queue.
                        leaf.priorityChanged(t);
                        Model.CreateTaskLeaf(t);
                    }
                    else {
                        Model.updateTaskLeaf(t);
                    }
                }
            }

            // The null-conditional covers the case where the lists window is not open.
            FormToDoLists.Instance?.loadToDoItems();
            Close();
        }
    }
}
