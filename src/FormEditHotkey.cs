/*
 * Loads one hotkey's current values into the checkboxes and key box and lets the user edit them.
 * On OK it writes every value to the hotkey's settings section and re-registers all hotkeys
 * through FormMain. The Use box enables or disables the group that holds the modifiers and key,
 * and Cancel closes without writing anything.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Tellenia.DeskList
{
    /// <summary>
    /// Edits the hotkey stored in section "Hotkey_act" + index: whether it is used, the modifiers
    /// mod1..mod4 (Shift, Ctrl, Win, Alt) and the key "ch", a letter or a digit.
    /// </summary>
    internal class FormEditHotkey : Form
    {
        private IContainer components = null;
        private CheckBox uxUse;
        private GroupBox uxHotkeyGroup;
        private CheckBox uxShift;
        private CheckBox uxCtrl;
        private CheckBox uxWin;
        private CheckBox uxAlt;
        private TextBox uxKey;
        private Button uxOk;
        private Button uxCancel;

        private int index;

        public FormEditHotkey(int index, bool isUsed, bool mod1, bool mod2, bool mod3, bool mod4, string key)
        {
            InitializeComponent();
            this.index = index;
            uxUse.Checked = isUsed;
            // Set directly because assigning Checked raises CheckedChanged only when the value
            // changes, and the box starts unchecked.
            uxHotkeyGroup.Enabled = isUsed;
            uxShift.Checked = mod1;
            uxCtrl.Checked = mod2;
            uxWin.Checked = mod3;
            uxAlt.Checked = mod4;
            // A null key becomes empty, and lowercase input is shown uppercase, so "q" appears as
            // "Q".
            uxKey.Text = (key ?? "").ToUpperInvariant();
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
            this.uxUse = new CheckBox();
            this.uxHotkeyGroup = new GroupBox();
            this.uxShift = new CheckBox();
            this.uxCtrl = new CheckBox();
            this.uxWin = new CheckBox();
            this.uxAlt = new CheckBox();
            this.uxKey = new TextBox();
            this.uxOk = new Button();
            this.uxCancel = new Button();
            label1 = new Label();
            this.uxHotkeyGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // uxUse
            // 
            this.uxUse.AutoSize = true;
            this.uxUse.Location = new Point(12, 12);
            this.uxUse.Name = "uxUse";
            this.uxUse.Size = new Size(103, 17);
            this.uxUse.TabIndex = 0;
            this.uxUse.Text = "&Use this hotkey";
            this.uxUse.UseVisualStyleBackColor = true;
            this.uxUse.CheckedChanged += new EventHandler(this.uxUse_CheckedChanged);
            // 
            // uxHotkeyGroup
            // 
            this.uxHotkeyGroup.Controls.Add(this.uxShift);
            this.uxHotkeyGroup.Controls.Add(this.uxCtrl);
            this.uxHotkeyGroup.Controls.Add(this.uxWin);
            this.uxHotkeyGroup.Controls.Add(this.uxAlt);
            this.uxHotkeyGroup.Controls.Add(label1);
            this.uxHotkeyGroup.Controls.Add(this.uxKey);
            this.uxHotkeyGroup.Enabled = false;
            this.uxHotkeyGroup.Location = new Point(12, 36);
            this.uxHotkeyGroup.Name = "uxHotkeyGroup";
            this.uxHotkeyGroup.Size = new Size(260, 80);
            this.uxHotkeyGroup.TabIndex = 1;
            this.uxHotkeyGroup.TabStop = false;
            this.uxHotkeyGroup.Text = "Hotkey";
            // 
            // uxShift
            // 
            this.uxShift.AutoSize = true;
            this.uxShift.Location = new Point(15, 20);
            this.uxShift.Name = "uxShift";
            this.uxShift.Size = new Size(47, 17);
            this.uxShift.TabIndex = 0;
            this.uxShift.Text = "&Shift";
            this.uxShift.UseVisualStyleBackColor = true;
            // 
            // uxCtrl
            // 
            this.uxCtrl.AutoSize = true;
            this.uxCtrl.Location = new Point(75, 20);
            this.uxCtrl.Name = "uxCtrl";
            this.uxCtrl.Size = new Size(41, 17);
            this.uxCtrl.TabIndex = 1;
            this.uxCtrl.Text = "C&trl";
            this.uxCtrl.UseVisualStyleBackColor = true;
            // 
            // uxWin
            // 
            this.uxWin.AutoSize = true;
            this.uxWin.Location = new Point(135, 20);
            this.uxWin.Name = "uxWin";
            this.uxWin.Size = new Size(45, 17);
            this.uxWin.TabIndex = 2;
            this.uxWin.Text = "&Win";
            this.uxWin.UseVisualStyleBackColor = true;
            // 
            // uxAlt
            // 
            this.uxAlt.AutoSize = true;
            this.uxAlt.Location = new Point(195, 20);
            this.uxAlt.Name = "uxAlt";
            this.uxAlt.Size = new Size(38, 17);
            this.uxAlt.TabIndex = 3;
            this.uxAlt.Text = "&Alt";
            this.uxAlt.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(12, 50);
            label1.Name = "label1";
            label1.Size = new Size(95, 13);
            label1.TabIndex = 4;
            label1.Text = "&Key (letter or digit):";
            // 
            // uxKey
            // 
            this.uxKey.CharacterCasing = CharacterCasing.Upper;
            this.uxKey.Location = new Point(135, 47);
            this.uxKey.MaxLength = 1;
            this.uxKey.Name = "uxKey";
            this.uxKey.Size = new Size(30, 20);
            this.uxKey.TabIndex = 5;
            this.uxKey.TextAlign = HorizontalAlignment.Center;
            // 
            // uxOk
            // 
            this.uxOk.Location = new Point(116, 126);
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
            this.uxCancel.Location = new Point(197, 126);
            this.uxCancel.Name = "uxCancel";
            this.uxCancel.Size = new Size(75, 23);
            this.uxCancel.TabIndex = 3;
            this.uxCancel.Text = "&Cancel";
            this.uxCancel.UseVisualStyleBackColor = true;
            // 
            // FormEditHotkey
            // 
            this.AcceptButton = this.uxOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.uxCancel;
            this.ClientSize = new Size(284, 161);
            this.Controls.Add(this.uxUse);
            this.Controls.Add(this.uxHotkeyGroup);
            this.Controls.Add(this.uxOk);
            this.Controls.Add(this.uxCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormEditHotkey";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Edit Hotkey";
            this.uxHotkeyGroup.ResumeLayout(false);
            this.uxHotkeyGroup.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        void uxUse_CheckedChanged(object sender, EventArgs e)
        {
            uxHotkeyGroup.Enabled = uxUse.Checked;
        }

        /// <summary>
        /// The key must be A-Z or 0-9, whose character codes are their virtual-key codes
        /// (FormMain.registerAllHotkeys). It is required only when the hotkey is used; for an unused
        /// hotkey a missing or other key leaves the stored one.
        /// </summary>
        void uxOk_Click(object sender, EventArgs e)
        {
            string key = uxKey.Text.Trim().ToUpperInvariant();
            // For example "7" and "K" pass, while "" and "#" fail; the box holds at most one
            // uppercase character.
            bool valid = key.Length == 1 && ((key[0] >= 'A' && key[0] <= 'Z') || (key[0] >= '0' && key[0] <= '9'));
            if (uxUse.Checked && !valid) {
                MessageBox.Show("Please enter a letter or a digit as the key.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                uxKey.Focus();
                return;
            }

            string section = "Hotkey_act" + index;
            // The modifier flags are written even when the hotkey is unused, so an unused hotkey
            // still keeps its modifier settings.
            My.Settings.Ini.Write(section, "use", uxUse.Checked);
            My.Settings.Ini.Write(section, "mod1", uxShift.Checked);
            My.Settings.Ini.Write(section, "mod2", uxCtrl.Checked);
            My.Settings.Ini.Write(section, "mod3", uxWin.Checked);
            My.Settings.Ini.Write(section, "mod4", uxAlt.Checked);
            if (valid) {
                My.Settings.Ini.Write(section, "ch", key);
            }
            // Runs after every write to the section and before the dialog closes.
            FormMain.Instance.registerAllHotkeys();
            this.DialogResult = DialogResult.OK;
            Close();
        }
    }
}
