/*
 * Shows a borderless notice, kept off the taskbar, saying the to-do list is empty. It sits in a
 * corner of the primary screen's working area and three timers fade it in, hold it and fade it
 * out. Load picks the corner and starts showTimer; showTimer hands off to holdTimer, which hands
 * off to hideTimer, which closes the form once it is fully transparent. The op field carries the
 * current opacity across both fade timers.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Tellenia.DeskList
{
    internal class FormNoToDos : Form
    {
        private IContainer components = null;
        private Label label1;
        private Timer showTimer;
        private Timer hideTimer;
        private Timer holdTimer;

        public FormNoToDos()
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
            this.components = new Container();
            this.label1 = new Label();
            this.showTimer = new Timer(this.components);
            this.hideTimer = new Timer(this.components);
            this.holdTimer = new Timer(this.components);
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new Point(-1, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(281, 38);
            this.label1.TabIndex = 0;
            this.label1.Text = "You have no active items in your to-do list.";
            this.label1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // showTimer
            // 
            this.showTimer.Interval = 25;
            this.showTimer.Tick += new EventHandler(this.showTimer_Tick);
            // 
            // hideTimer
            // 
            this.hideTimer.Interval = 25;
            this.hideTimer.Tick += new EventHandler(this.hideTimer_Tick);
            // 
            // holdTimer
            // 
            this.holdTimer.Interval = 2000;
            this.holdTimer.Tick += new EventHandler(this.holdTimer_Tick);
            // 
            // FormNoToDos
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.LightBlue;
            this.ClientSize = new Size(280, 40);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FormNoToDos";
            this.Opacity = 0D;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "No To-Dos";
            this.Load += new EventHandler(this.FormNoToDos_Load);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Opacity level shared by both fade timers; hideTimer starts from wherever showTimer
        /// stopped.
        /// </summary>
        double op = 0;
        
        /// <summary>
        /// Every 25 ms this applies op, then raises it by 0.1 until it reaches about 0.7, so the
        /// form never becomes fully opaque.
        /// </summary>
        void showTimer_Tick(object sender, EventArgs e)
        {
            Opacity = op;
            if (op < 0.7){
                op += 0.1;
            } else {
                showTimer.Enabled = false;
                holdTimer.Enabled = true;
            }
        }

        void hideTimer_Tick(object sender, EventArgs e)
        {
            Opacity = op;
            if (op > 0){
                op -= 0.1;
            } else {
                Close();
            }
        }
        
        void holdTimer_Tick(object sender, EventArgs e)
        {
            hideTimer.Enabled = true;
            holdTimer.Enabled = false;
        }
        
        void FormNoToDos_Load(object sender, EventArgs e)
        {
            // Bottom edge of the working area in screen coordinates. Corners are inset by one
            // pixel: a working area of 0,0,1920x1040 with "br" gives left 1920-280-1 = 1639 and
            // top 1040-40-1 = 999. Any other placing value leaves the form at 0,0.
            int workingAreaHeight = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height + System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Y;
            string leafPos;
            leafPos = My.Settings.Ini.Read("General", "placing");
            int top = 0, left = 0;
            switch(leafPos){
                case "br":
                    left = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width - this.Width + System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.X - 1;
                    top = workingAreaHeight - this.Height - 1;
                    break;
                case "bl":
                    left = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.X + 1;
                    top = workingAreaHeight - this.Height - 1;
                    break;
                case "tr":
                    left = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width - this.Width + System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.X - 1;
                    top = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Y + 1;
                    break;
                case "tl":
                    left = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.X + 1;
                    top = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Y + 1;
                    break;
            }
            this.Left = left;
            this.Top = top;
            
            showTimer.Enabled = true;
        }
    }
}
