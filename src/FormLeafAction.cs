/*
 * Lets the user pick one of six sticky-note click actions and the double-click option, loading
 * both from the General section of the settings file and writing them back on OK. ActionNames,
 * ActionValues and ActionButtons are parallel by index, so the checked button's position picks
 * both the stored string and the FordaModel.ClickActions value. Cancel closes without writing
 * anything.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Tellenia.DeskList
{
    /// <summary>
    /// Chooses what a click on a sticky note does (General/clickaction) and whether it takes a
    /// double-click (General/closeondbl).
    /// </summary>
    internal class FormLeafAction : Form
    {
        private IContainer components = null;
        private RadioButton uxActionAsk;
        private RadioButton uxActionNone;
        private RadioButton uxActionDone;
        private RadioButton uxActionDelete;
        private RadioButton uxActionEdit;
        private RadioButton uxActionShowExtendedNote;
        private CheckBox uxDoubleClick;
        private Button uxOk;
        private Button uxCancel;

        /// <summary>
        /// The setting values FormMain.setupLeafClickAction reads, in the order of ActionButtons.
        /// </summary>
        private static readonly string[] ActionNames = { "ask", "none", "done", "delete", "edit", "show_en" };
        /// <summary>
        /// Must stay in the same order as ActionNames and ActionButtons; index 3, for example, is
        /// "delete", DELETE and uxActionDelete.
        /// </summary>
        private static readonly FordaModel.ClickActions[] ActionValues = {
            FordaModel.ClickActions.ASK, FordaModel.ClickActions.NONE, FordaModel.ClickActions.DONE,
            FordaModel.ClickActions.DELETE, FordaModel.ClickActions.EDIT, FordaModel.ClickActions.SHOW_EN
        };

        /// <summary>
        /// The leaf (null from Settings) runs the chosen action itself once the dialog closes.
        /// </summary>
        public FormLeafAction(FormTaskLeaf leaf)
        {
            InitializeComponent();

            // An unknown or missing value selects "ask".
            int index = Array.IndexOf(ActionNames, My.Settings.Ini.Read("General", "clickaction"));
            ActionButtons[index < 0 ? 0 : index].Checked = true;
            // A missing closeondbl value reads as false, leaving the box unchecked.
            uxDoubleClick.Checked = My.Settings.Ini.Read<bool>("General", "closeondbl", false);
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
            this.uxActionAsk = new RadioButton();
            this.uxActionNone = new RadioButton();
            this.uxActionDone = new RadioButton();
            this.uxActionDelete = new RadioButton();
            this.uxActionEdit = new RadioButton();
            this.uxActionShowExtendedNote = new RadioButton();
            this.uxDoubleClick = new CheckBox();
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
            label1.Size = new Size(214, 13);
            label1.TabIndex = 0;
            label1.Text = "When I click a sticky note:";
            // 
            // uxActionAsk
            // 
            this.uxActionAsk.AutoSize = true;
            this.uxActionAsk.Location = new Point(24, 34);
            this.uxActionAsk.Name = "uxActionAsk";
            this.uxActionAsk.Size = new Size(118, 17);
            this.uxActionAsk.TabIndex = 1;
            this.uxActionAsk.Text = "&Ask me what to do";
            this.uxActionAsk.UseVisualStyleBackColor = true;
            // 
            // uxActionNone
            // 
            this.uxActionNone.AutoSize = true;
            this.uxActionNone.Location = new Point(24, 57);
            this.uxActionNone.Name = "uxActionNone";
            this.uxActionNone.Size = new Size(79, 17);
            this.uxActionNone.TabIndex = 2;
            this.uxActionNone.Text = "Do &nothing";
            this.uxActionNone.UseVisualStyleBackColor = true;
            // 
            // uxActionDone
            // 
            this.uxActionDone.AutoSize = true;
            this.uxActionDone.Location = new Point(24, 80);
            this.uxActionDone.Name = "uxActionDone";
            this.uxActionDone.Size = new Size(134, 17);
            this.uxActionDone.TabIndex = 3;
            this.uxActionDone.Text = "&Mark the to-do as done";
            this.uxActionDone.UseVisualStyleBackColor = true;
            // 
            // uxActionDelete
            // 
            this.uxActionDelete.AutoSize = true;
            this.uxActionDelete.Location = new Point(24, 103);
            this.uxActionDelete.Name = "uxActionDelete";
            this.uxActionDelete.Size = new Size(100, 17);
            this.uxActionDelete.TabIndex = 4;
            this.uxActionDelete.Text = "&Delete the to-do";
            this.uxActionDelete.UseVisualStyleBackColor = true;
            // 
            // uxActionEdit
            // 
            this.uxActionEdit.AutoSize = true;
            this.uxActionEdit.Location = new Point(24, 126);
            this.uxActionEdit.Name = "uxActionEdit";
            this.uxActionEdit.Size = new Size(88, 17);
            this.uxActionEdit.TabIndex = 5;
            this.uxActionEdit.Text = "&Edit the to-do";
            this.uxActionEdit.UseVisualStyleBackColor = true;
            // 
            // uxActionShowExtendedNote
            // 
            this.uxActionShowExtendedNote.AutoSize = true;
            this.uxActionShowExtendedNote.Location = new Point(24, 149);
            this.uxActionShowExtendedNote.Name = "uxActionShowExtendedNote";
            this.uxActionShowExtendedNote.Size = new Size(142, 17);
            this.uxActionShowExtendedNote.TabIndex = 6;
            this.uxActionShowExtendedNote.Text = "&Show the extended note";
            this.uxActionShowExtendedNote.UseVisualStyleBackColor = true;
            // 
            // uxDoubleClick
            // 
            this.uxDoubleClick.AutoSize = true;
            this.uxDoubleClick.Location = new Point(12, 180);
            this.uxDoubleClick.Name = "uxDoubleClick";
            this.uxDoubleClick.Size = new Size(230, 17);
            this.uxDoubleClick.TabIndex = 7;
            this.uxDoubleClick.Text = "&Run it on double-click instead of single click";
            this.uxDoubleClick.UseVisualStyleBackColor = true;
            // 
            // uxOk
            // 
            this.uxOk.Location = new Point(116, 212);
            this.uxOk.Name = "uxOk";
            this.uxOk.Size = new Size(75, 23);
            this.uxOk.TabIndex = 8;
            this.uxOk.Text = "&OK";
            this.uxOk.UseVisualStyleBackColor = true;
            this.uxOk.Click += new EventHandler(this.uxOk_Click);
            // 
            // uxCancel
            // 
            this.uxCancel.DialogResult = DialogResult.Cancel;
            this.uxCancel.Location = new Point(197, 212);
            this.uxCancel.Name = "uxCancel";
            this.uxCancel.Size = new Size(75, 23);
            this.uxCancel.TabIndex = 9;
            this.uxCancel.Text = "&Cancel";
            this.uxCancel.UseVisualStyleBackColor = true;
            this.uxCancel.Click += new EventHandler(this.uxCancel_Click);
            // 
            // FormLeafAction
            // 
            this.AcceptButton = this.uxOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.uxCancel;
            this.ClientSize = new Size(284, 247);
            this.Controls.Add(label1);
            this.Controls.Add(this.uxActionAsk);
            this.Controls.Add(this.uxActionNone);
            this.Controls.Add(this.uxActionDone);
            this.Controls.Add(this.uxActionDelete);
            this.Controls.Add(this.uxActionEdit);
            this.Controls.Add(this.uxActionShowExtendedNote);
            this.Controls.Add(this.uxDoubleClick);
            this.Controls.Add(this.uxOk);
            this.Controls.Add(this.uxCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormLeafAction";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Sticky Note Click Action";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Built fresh on each read; its order is the index shared with ActionNames and
        /// ActionValues.
        /// </summary>
        private RadioButton[] ActionButtons
        {
            get {
                return new RadioButton[] {
                    uxActionAsk, uxActionNone, uxActionDone, uxActionDelete, uxActionEdit, uxActionShowExtendedNote
                };
            }
        }

        void uxCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        void uxOk_Click(object sender, EventArgs e)
        {
            // Radio buttons in one container leave at most one checked; with none checked the
            // fallback is index 0, ask. Choosing Delete gives index 3, writes "delete" and sets
            // ClickAction to DELETE.
            int index = Array.FindIndex(ActionButtons, b => b.Checked);
            if (index < 0) index = 0;
            My.Settings.Ini.Write("General", "clickaction", ActionNames[index]);
            My.Settings.Ini.Write("General", "closeondbl", uxDoubleClick.Checked);
            // Updates the in-memory click action alongside the stored setting.
            FordaModel.ClickAction = ActionValues[index];
            this.DialogResult = DialogResult.OK;
            Close();
        }
    }
}
