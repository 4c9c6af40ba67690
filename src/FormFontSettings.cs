/*
 * Edits the custom theme's text font and colour on a preview label. Load reads the stored font,
 * size, style and colour, plus the background colour for the preview only. The Font and Text Color
 * buttons change the preview through the common dialogs. OK writes the preview's font and colour
 * back to [Appearance], and Cancel writes nothing, so any preview changes are dropped.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Tellenia.DeskList
{
    /// <summary>
    /// Font and text colour of the custom theme, stored in [Appearance] as font_name, font_size,
    /// font_style (int of FontStyle) and font_color ("R,G,B").
    /// </summary>
    internal class FormFontSettings : Form
    {
        private IContainer components = null;
        private Label uxPreview;
        private Button uxChangeFont;
        private Button uxChangeColor;
        private Button uxOk;
        private Button uxCancel;
        private FontDialog uxFontDialog;
        private ColorDialog uxColorDialog;

        public FormFontSettings()
        {
            InitializeComponent();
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
            this.uxPreview = new Label();
            this.uxChangeFont = new Button();
            this.uxChangeColor = new Button();
            this.uxOk = new Button();
            this.uxCancel = new Button();
            this.uxFontDialog = new FontDialog();
            this.uxColorDialog = new ColorDialog();
            this.SuspendLayout();
            // 
            // uxPreview
            // 
            this.uxPreview.BackColor = Color.White;
            this.uxPreview.BorderStyle = BorderStyle.FixedSingle;
            this.uxPreview.Location = new Point(12, 12);
            this.uxPreview.Name = "uxPreview";
            this.uxPreview.Size = new Size(260, 60);
            this.uxPreview.TabIndex = 0;
            this.uxPreview.Text = "Call the dentist";
            this.uxPreview.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // uxChangeFont
            // 
            this.uxChangeFont.Location = new Point(12, 82);
            this.uxChangeFont.Name = "uxChangeFont";
            this.uxChangeFont.Size = new Size(84, 23);
            this.uxChangeFont.TabIndex = 1;
            this.uxChangeFont.Text = "&Font...";
            this.uxChangeFont.UseVisualStyleBackColor = true;
            this.uxChangeFont.Click += new EventHandler(this.uxChangeFont_Click);
            // 
            // uxChangeColor
            // 
            this.uxChangeColor.Location = new Point(102, 82);
            this.uxChangeColor.Name = "uxChangeColor";
            this.uxChangeColor.Size = new Size(84, 23);
            this.uxChangeColor.TabIndex = 2;
            this.uxChangeColor.Text = "&Text Color...";
            this.uxChangeColor.UseVisualStyleBackColor = true;
            this.uxChangeColor.Click += new EventHandler(this.uxChangeColor_Click);
            // 
            // uxOk
            // 
            this.uxOk.Location = new Point(116, 118);
            this.uxOk.Name = "uxOk";
            this.uxOk.Size = new Size(75, 23);
            this.uxOk.TabIndex = 3;
            this.uxOk.Text = "&OK";
            this.uxOk.UseVisualStyleBackColor = true;
            this.uxOk.Click += new EventHandler(this.uxOk_Click);
            // 
            // uxCancel
            // 
            this.uxCancel.DialogResult = DialogResult.Cancel;
            this.uxCancel.Location = new Point(197, 118);
            this.uxCancel.Name = "uxCancel";
            this.uxCancel.Size = new Size(75, 23);
            this.uxCancel.TabIndex = 4;
            this.uxCancel.Text = "&Cancel";
            this.uxCancel.UseVisualStyleBackColor = true;
            this.uxCancel.Click += new EventHandler(this.uxCancel_Click);
            // 
            // uxFontDialog
            // 
            this.uxFontDialog.ShowEffects = false;
            // 
            // FormFontSettings
            // 
            this.AcceptButton = this.uxOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.uxCancel;
            this.ClientSize = new Size(284, 153);
            this.Controls.Add(this.uxPreview);
            this.Controls.Add(this.uxChangeFont);
            this.Controls.Add(this.uxChangeColor);
            this.Controls.Add(this.uxOk);
            this.Controls.Add(this.uxCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormFontSettings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Font Settings";
            this.Load += new EventHandler(this.FormFontSettings_Load);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Parses "R,G,B" as FormBgSettings stores it; anything else gives the fallback.
        /// </summary>
        static Color ParseColor(string rgb, Color fallback)
        {
            // A null value returns before Split; for example "0,128,255" yields that colour, while
            // "0,128" or "256,0,0" gives the fallback.
            if (rgb == null) return fallback;
            string[] parts = rgb.Split(',');
            int r, g, b;
            if (parts.Length == 3 && int.TryParse(parts[0], out r) && int.TryParse(parts[1], out g) && int.TryParse(parts[2], out b)
                && r >= 0 && r <= 255 && g >= 0 && g <= 255 && b >= 0 && b <= 255) {
                return Color.FromArgb(r, g, b);
            }
            return fallback;
        }

        /// <summary>
        /// The preview shows the stored font and colour on the custom background colour. A missing
        /// font name keeps the default font, at the stored size and style.
        /// </summary>
        void FormFontSettings_Load(object sender, EventArgs e)
        {
            string name = My.Settings.Ini.Read("Appearance", "font_name");
            float size = My.Settings.Ini.Read<float>("Appearance", "font_size", 8.25f);
            // Style is the int of the FontStyle flags, so 3 means Bold plus Italic and 0 means
            // Regular.
            int style = My.Settings.Ini.Read<int>("Appearance", "font_style", 0);
            if (String.IsNullOrEmpty(name)) name = uxPreview.Font.Name;
            // A zero or negative stored size falls back to 8.25 points, the same default used when
            // the key is missing.
            if (size <= 0) size = 8.25f;
            try {
                uxPreview.Font = new Font(name, size, (FontStyle)style);
            }
            catch (ArgumentException) {
                // An unusable stored font leaves the default one.
            }
            uxPreview.ForeColor = ParseColor(My.Settings.Ini.Read("Appearance", "font_color"), Color.Black);
            // The background is only shown here and is never written by this form.
            uxPreview.BackColor = ParseColor(My.Settings.Ini.Read("Appearance", "background"), Color.White);
        }

        void uxChangeFont_Click(object sender, EventArgs e)
        {
            // Seeding the dialog with the preview font makes it open on the current choice.
            uxFontDialog.Font = uxPreview.Font;
            if (uxFontDialog.ShowDialog(this) == DialogResult.OK)
                uxPreview.Font = uxFontDialog.Font;
        }

        void uxChangeColor_Click(object sender, EventArgs e)
        {
            uxColorDialog.Color = uxPreview.ForeColor;
            if (uxColorDialog.ShowDialog(this) == DialogResult.OK)
                uxPreview.ForeColor = uxColorDialog.Color;
        }

        void uxCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        void uxOk_Click(object sender, EventArgs e)
        {
            Font font = uxPreview.Font;
            Color color = uxPreview.ForeColor;
            My.Settings.Ini.Write("Appearance", "font_name", font.Name);
            // SizeInPoints keeps the size in points even if the dialog's font uses another unit,
            // which matches the points Load assumes.
            My.Settings.Ini.Write("Appearance", "font_size", font.SizeInPoints);
            My.Settings.Ini.Write("Appearance", "font_style", (int)font.Style);
            // Alpha is dropped, and "R,G,B" is the form ParseColor reads back; for example, pure
            // blue is stored as "0,0,255".
            My.Settings.Ini.Write("Appearance", "font_color", color.R + "," + color.G + "," + color.B);
            this.DialogResult = DialogResult.OK;
            Close();
        }
    }
}
