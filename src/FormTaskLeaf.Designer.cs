using System.Windows.Forms;
using System.Drawing;
namespace Tellenia.DeskList
{
    internal partial class FormTaskLeaf
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.FlowLayoutPanel uxPriorities;
            System.Windows.Forms.FlowLayoutPanel uxButtons;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTaskLeaf));
            this.uxTaskName = new System.Windows.Forms.Label();
            this.uxDateTime = new System.Windows.Forms.Label();
            this.uxInfoButton = new System.Windows.Forms.PictureBox();
            this.uxEditButton = new System.Windows.Forms.PictureBox();
            this.uxMarkDoneButton = new System.Windows.Forms.PictureBox();
            this.uxContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.markAsDoneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToDoNoteToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.showExtendedNoteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.changeClickActionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.uxAddTask = new System.Windows.Forms.ToolStripMenuItem();
            this.editToDoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToDoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pbPriorityMedium = new System.Windows.Forms.PictureBox();
            this.pbPriorityLow = new System.Windows.Forms.PictureBox();
            this.pbPriorityHigh = new System.Windows.Forms.PictureBox();
            this.uxHilightTimer = new System.Windows.Forms.Timer(this.components);
            this.uxToolTip = new System.Windows.Forms.ToolTip(this.components);
            uxPriorities = new System.Windows.Forms.FlowLayoutPanel();
            uxButtons = new System.Windows.Forms.FlowLayoutPanel();
            uxPriorities.SuspendLayout();
            uxButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxInfoButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxEditButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxMarkDoneButton)).BeginInit();
            this.uxContextMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbPriorityMedium)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPriorityLow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPriorityHigh)).BeginInit();
            this.SuspendLayout();
            //
            //uxPriorities
            //
            uxPriorities.AutoSize = true;
            uxPriorities.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            uxPriorities.BackColor = System.Drawing.Color.Transparent;
            uxPriorities.Controls.Add(this.pbPriorityHigh);
            uxPriorities.Controls.Add(this.pbPriorityMedium);
            uxPriorities.Controls.Add(this.pbPriorityLow);
            uxPriorities.Location = new System.Drawing.Point(0, 0);
            uxPriorities.Margin = new System.Windows.Forms.Padding(0);
            uxPriorities.Name = "uxPriorities";
            uxPriorities.Size = new System.Drawing.Size(39, 13);
            uxPriorities.TabIndex = 10;
            //
            //uxButtons
            //
            uxButtons.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right);
            uxButtons.AutoSize = true;
            uxButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            uxButtons.BackColor = System.Drawing.Color.Transparent;
            uxButtons.Controls.Add(this.uxMarkDoneButton);
            uxButtons.Controls.Add(this.uxEditButton);
            uxButtons.Controls.Add(this.uxInfoButton);
            uxButtons.Location = new System.Drawing.Point(205, 57);
            uxButtons.Margin = new System.Windows.Forms.Padding(0);
            uxButtons.Name = "uxButtons";
            uxButtons.Size = new System.Drawing.Size(66, 17);
            uxButtons.TabIndex = 14;
            //
            //uxTaskName
            //
            this.uxTaskName.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            this.uxTaskName.AutoEllipsis = true;
            this.uxTaskName.BackColor = System.Drawing.Color.Transparent;
            this.uxTaskName.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.uxTaskName.Location = new System.Drawing.Point(8, 13);
            this.uxTaskName.Margin = new System.Windows.Forms.Padding(8, 0, 3, 0);
            this.uxTaskName.Name = "uxTaskName";
            this.uxTaskName.Size = new System.Drawing.Size(263, 44);
            this.uxTaskName.TabIndex = 2;
            this.uxTaskName.Text = "Task name";
            this.uxTaskName.DoubleClick += new System.EventHandler(this.Handle_DoubleClick);
            this.uxTaskName.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Handle_MouseClick);
            //
            //uxDateTime
            //
            this.uxDateTime.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Left);
            this.uxDateTime.AutoSize = true;
            this.uxDateTime.BackColor = System.Drawing.Color.Transparent;
            this.uxDateTime.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
            this.uxDateTime.Location = new System.Drawing.Point(8, 57);
            this.uxDateTime.Margin = new System.Windows.Forms.Padding(0);
            this.uxDateTime.Name = "uxDateTime";
            this.uxDateTime.Size = new System.Drawing.Size(56, 16);
            this.uxDateTime.TabIndex = 3;
            this.uxDateTime.Text = "DateTime";
            this.uxDateTime.DoubleClick += new System.EventHandler(this.Handle_DoubleClick);
            this.uxDateTime.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Handle_MouseClick);
            //
            //uxInfoButton
            //
            this.uxInfoButton.Anchor = AnchorStyles.None;
            this.uxInfoButton.BackColor = System.Drawing.Color.Transparent;
            this.uxInfoButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uxInfoButton.Image = (System.Drawing.Image)resources.GetObject("uxInfoButton.Image");
            this.uxInfoButton.Location = new System.Drawing.Point(49, 0);
            this.uxInfoButton.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.uxInfoButton.Name = "uxInfoButton";
            this.uxInfoButton.Size = new System.Drawing.Size(17, 17);
            this.uxInfoButton.TabIndex = 4;
            this.uxInfoButton.TabStop = false;
            this.uxInfoButton.Tag = "Show Extended Note...";
            this.uxToolTip.SetToolTip(this.uxInfoButton, "Show Extended Note...");
            this.uxInfoButton.Click += new System.EventHandler(this.pbInfo_Click);
            //
            //uxEditButton
            //
            this.uxEditButton.Anchor = AnchorStyles.None;
            this.uxEditButton.BackColor = System.Drawing.Color.Transparent;
            this.uxEditButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uxEditButton.Image = (System.Drawing.Image)resources.GetObject("uxEditButton.Image");
            this.uxEditButton.Location = new System.Drawing.Point(27, 0);
            this.uxEditButton.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.uxEditButton.Name = "uxEditButton";
            this.uxEditButton.Size = new System.Drawing.Size(17, 17);
            this.uxEditButton.TabIndex = 8;
            this.uxEditButton.TabStop = false;
            this.uxEditButton.Tag = "Edit...";
            this.uxToolTip.SetToolTip(this.uxEditButton, "Edit To-Do...");
            this.uxEditButton.Click += new System.EventHandler(this.editToDoToolStripMenuItem_Click);
            //
            //uxMarkDoneButton
            //
            this.uxMarkDoneButton.Anchor = AnchorStyles.None;
            this.uxMarkDoneButton.BackColor = System.Drawing.Color.Transparent;
            this.uxMarkDoneButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uxMarkDoneButton.Image = (System.Drawing.Image)resources.GetObject("uxMarkDoneButton.Image");
            this.uxMarkDoneButton.Location = new System.Drawing.Point(5, 0);
            this.uxMarkDoneButton.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.uxMarkDoneButton.Name = "uxMarkDoneButton";
            this.uxMarkDoneButton.Size = new System.Drawing.Size(17, 17);
            this.uxMarkDoneButton.TabIndex = 9;
            this.uxMarkDoneButton.TabStop = false;
            this.uxMarkDoneButton.Tag = "Edit...";
            this.uxToolTip.SetToolTip(this.uxMarkDoneButton, "Mark To-Do as Done");
            this.uxMarkDoneButton.Click += new System.EventHandler(this.uxMarkDone_Click);
            //
            //uxContextMenu
            //
            this.uxContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.markAsDoneToolStripMenuItem,
				this.copyToDoNoteToToolStripMenuItem,
				this.toolStripSeparator2,
				this.showExtendedNoteToolStripMenuItem,
				this.toolStripSeparator3,
				this.changeClickActionToolStripMenuItem,
				this.toolStripSeparator1,
				this.uxAddTask,
				this.editToDoToolStripMenuItem,
				this.deleteToDoToolStripMenuItem
			});
            this.uxContextMenu.Name = "contextMenuStrip1";
            this.uxContextMenu.Size = new System.Drawing.Size(201, 176);
            //
            //markAsDoneToolStripMenuItem
            //
            this.markAsDoneToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("markAsDoneToolStripMenuItem.Image");
            this.markAsDoneToolStripMenuItem.Name = "markAsDoneToolStripMenuItem";
            this.markAsDoneToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.markAsDoneToolStripMenuItem.Text = "&Mark as Done";
            this.markAsDoneToolStripMenuItem.Click += new System.EventHandler(this.uxMarkDoneContextMenuItem_Click);
            //
            //copyToDoNoteToToolStripMenuItem
            //
            this.copyToDoNoteToToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("copyToDoNoteToToolStripMenuItem.Image");
            this.copyToDoNoteToToolStripMenuItem.Name = "copyToDoNoteToToolStripMenuItem";
            this.copyToDoNoteToToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.copyToDoNoteToToolStripMenuItem.Text = "&Copy Note to Clipboard";
            this.copyToDoNoteToToolStripMenuItem.Click += new System.EventHandler(this.copyToDoNoteToToolStripMenuItem_Click);
            //
            //toolStripSeparator2
            //
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(197, 6);
            //
            //showExtendedNoteToolStripMenuItem
            //
            this.showExtendedNoteToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("showExtendedNoteToolStripMenuItem.Image");
            this.showExtendedNoteToolStripMenuItem.Name = "showExtendedNoteToolStripMenuItem";
            this.showExtendedNoteToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.showExtendedNoteToolStripMenuItem.Text = "&Show Extended Note...";
            this.showExtendedNoteToolStripMenuItem.Click += new System.EventHandler(this.uxShowExtendedNoteContextMenuItem_Click);
            //
            //toolStripSeparator3
            //
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(197, 6);
            //
            //changeClickActionToolStripMenuItem
            //
            this.changeClickActionToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("changeClickActionToolStripMenuItem.Image");
            this.changeClickActionToolStripMenuItem.Name = "changeClickActionToolStripMenuItem";
            this.changeClickActionToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.changeClickActionToolStripMenuItem.Text = "Change Click &Action...";
            this.changeClickActionToolStripMenuItem.Click += new System.EventHandler(this.uxChangeClickActionContextMenuItem_Click);
            //
            //toolStripSeparator1
            //
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(197, 6);
            //
            //uxAddTask
            //
            this.uxAddTask.Image = (System.Drawing.Image)resources.GetObject("uxAddTask.Image");
            this.uxAddTask.Name = "uxAddTask";
            this.uxAddTask.Size = new System.Drawing.Size(200, 22);
            this.uxAddTask.Text = "&Add To-Do...";
            this.uxAddTask.Click += new System.EventHandler(this.uxAddTask_Click);
            //
            //editToDoToolStripMenuItem
            //
            this.editToDoToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("editToDoToolStripMenuItem.Image");
            this.editToDoToolStripMenuItem.Name = "editToDoToolStripMenuItem";
            this.editToDoToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.editToDoToolStripMenuItem.Text = "&Edit To-Do...";
            this.editToDoToolStripMenuItem.Click += new System.EventHandler(this.editToDoToolStripMenuItem_Click);
            //
            //deleteToDoToolStripMenuItem
            //
            this.deleteToDoToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("deleteToDoToolStripMenuItem.Image");
            this.deleteToDoToolStripMenuItem.Name = "deleteToDoToolStripMenuItem";
            this.deleteToDoToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.deleteToDoToolStripMenuItem.Text = "&Delete To-Do";
            this.deleteToDoToolStripMenuItem.Click += new System.EventHandler(this.uxDeleteContextMenuItem_Click);
            //
            //pbPriorityMedium
            //
            this.pbPriorityMedium.Anchor = AnchorStyles.None;
            this.pbPriorityMedium.BackColor = System.Drawing.Color.Transparent;
            this.pbPriorityMedium.Image = (System.Drawing.Image)resources.GetObject("pbPriorityMedium.Image");
            this.pbPriorityMedium.Location = new System.Drawing.Point(15, 2);
            this.pbPriorityMedium.Margin = new System.Windows.Forms.Padding(2, 2, 0, 0);
            this.pbPriorityMedium.Name = "pbPriorityMedium";
            this.pbPriorityMedium.Size = new System.Drawing.Size(11, 11);
            this.pbPriorityMedium.TabIndex = 10;
            this.pbPriorityMedium.TabStop = false;
            //
            //pbPriorityLow
            //
            this.pbPriorityLow.Anchor = AnchorStyles.None;
            this.pbPriorityLow.BackColor = System.Drawing.Color.Transparent;
            this.pbPriorityLow.Image = (System.Drawing.Image)resources.GetObject("pbPriorityLow.Image");
            this.pbPriorityLow.Location = new System.Drawing.Point(28, 2);
            this.pbPriorityLow.Margin = new System.Windows.Forms.Padding(2, 2, 0, 0);
            this.pbPriorityLow.Name = "pbPriorityLow";
            this.pbPriorityLow.Size = new System.Drawing.Size(11, 11);
            this.pbPriorityLow.TabIndex = 11;
            this.pbPriorityLow.TabStop = false;
            this.pbPriorityLow.Visible = false;
            //
            //pbPriorityHigh
            //
            this.pbPriorityHigh.Anchor = AnchorStyles.None;
            this.pbPriorityHigh.BackColor = System.Drawing.Color.Transparent;
            this.pbPriorityHigh.Image = (System.Drawing.Image)resources.GetObject("pbPriorityHigh.Image");
            this.pbPriorityHigh.Location = new System.Drawing.Point(2, 2);
            this.pbPriorityHigh.Margin = new System.Windows.Forms.Padding(2, 2, 0, 0);
            this.pbPriorityHigh.Name = "pbPriorityHigh";
            this.pbPriorityHigh.Size = new System.Drawing.Size(11, 11);
            this.pbPriorityHigh.TabIndex = 12;
            this.pbPriorityHigh.TabStop = false;
            this.pbPriorityHigh.Visible = false;
            //
            //uxHilightTimer
            //
            this.uxHilightTimer.Interval = 600;
            this.uxHilightTimer.Tick += new System.EventHandler(this.uxHilightTimer_Tick);
            //
            //FormTaskLeaf
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(280, 80);
            this.ContextMenuStrip = this.uxContextMenu;
            this.Controls.Add(uxPriorities);
            this.Controls.Add(this.uxTaskName);
            this.Controls.Add(uxButtons);
            this.Controls.Add(this.uxDateTime);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormTaskLeaf";
            this.Opacity = 0.85;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "m";
            this.TransparencyKey = System.Drawing.Color.Fuchsia;
            this.Load += new System.EventHandler(this.Handle_Load);
            this.DoubleClick += new System.EventHandler(this.Handle_DoubleClick);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Handle_MouseClick);
            uxPriorities.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbPriorityHigh)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPriorityMedium)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPriorityLow)).EndInit();
            uxButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxMarkDoneButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxEditButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxInfoButton)).EndInit();
            this.uxContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #region Member Fields
        private PictureBox uxInfoButton;
        private Label uxDateTime;
        private Label uxTaskName;
        private ContextMenuStrip uxContextMenu;
        private PictureBox uxMarkDoneButton;
        private ToolStripMenuItem deleteToDoToolStripMenuItem;
        private PictureBox pbPriorityMedium;
        private PictureBox pbPriorityLow;
        private PictureBox pbPriorityHigh;
        private ToolStripMenuItem editToDoToolStripMenuItem;
        private ToolStripMenuItem showExtendedNoteToolStripMenuItem;
        private ToolStripMenuItem markAsDoneToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem changeClickActionToolStripMenuItem;
        private PictureBox uxEditButton;
        private ToolStripSeparator toolStripSeparator3;
        private Timer uxHilightTimer;
        private ToolStripSeparator toolStripSeparator1;
        private ToolTip uxToolTip;
        private ToolStripMenuItem copyToDoNoteToToolStripMenuItem;
        private ToolStripMenuItem uxAddTask;
        #endregion
    }
}
