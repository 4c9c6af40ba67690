/*
 * Shows one task as a borderless, semi-transparent tool window with its note, a date line,
 * priority marks and action buttons, stacked with other leaves along one edge of a chosen screen.
 * The constructor builds the designer controls, then assigns Task, whose setter refreshes the
 * marks and texts; Load then applies the theme and computes position and height from LeafIndex,
 * Model.FinalLeafCount and the "placing" setting. A reminder is a timer that alternates the
 * highlight theme with the current one, optionally beeping, until a left click or a later
 * RefreshReminder stops it. Mark-done, delete and priority changes go to the model, reload the
 * to-do list window if one is open, and end by passing the leaf to Model.HideLeaf; public entry
 * points marshal calls from other threads onto the UI thread with Invoke.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Tellenia.DeskList.Themes;
using System.Media;
using Myextensions;

namespace Tellenia.DeskList
{
    internal partial class FormTaskLeaf : Form
    {

        #region Properties

        /// <summary>
        /// Shared model used to clear reminders, mark done, remove tasks, hide this leaf and read
        /// the leaf count for positioning.
        /// </summary>
        private FordaModel Model { get; set; }

        /// <summary>
        /// Zero-based index of this task leaf on the screen.
        /// </summary>
        public int LeafIndex { get; set; }

        /// <summary>
        /// Backing field for Task; the setter keeps it non-null once the constructor has run.
        /// </summary>
        private Task _task;
        /// <summary>
        /// Returns the task associated with this leaf.
        /// </summary>
        public Task Task
        {
            get { return _task; }
            private set {
                // Null is rejected before assignment, so OnTaskUpdated and every member that reads
                // Task can dereference it without checks.
                if (value == null) {
                    throw new NullReferenceException("value");
                }
                _task = value;
                OnTaskUpdated();
            }
        }

        /// <summary>
        /// Reads and writes go straight to the task object, so changing Sort alters the shared Task
        /// instance.
        /// </summary>
        public int Sort
        {
            get { return Task.sort; }
            set { Task.sort = value; }
        }

        public int TaskId
        {
            get { return Task.id; }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // A tool window is left out of the Alt+Tab list, which together with ShowInTaskbar
                // = false keeps leaves out of window switching.
                cp.ExStyle = cp.ExStyle | 0x80; // Turn on WS_EX_TOOLWINDOW
                return cp;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Flips on every timer tick; true means the next tick shows the highlight theme. It is not
        /// reset between reminders, so a new reminder continues the alternation where the last one
        /// stopped.
        /// </summary>
        private bool hilightStep = true;

        /// <summary>
        /// Set only when a reminder starts; read by each tick to decide on a beep and returned by
        /// RefreshReminder while the leaf blinks.
        /// </summary>
        private bool playNotificationSound;

        private Task updateLeafTM;

        public FormTaskLeaf(int leafIndex, Task task, FordaModel model)
        {
            DoubleBuffered = true;

            // Task is assigned after this because its setter writes to labels and picture boxes
            // created here.
            InitializeComponent();

            LeafIndex = leafIndex;

            Model = model;

            Task = task;

        }

        private void Handle_Load(object sender, EventArgs e)
        {
            // Theme first, then position; RefreshPosition uses this.Width for right-hand placings.
            ApplyTheme();
            RefreshPosition();
        }

        private void Handle_MouseClick(object sender, MouseEventArgs e)
        {
            // A left click on a blinking leaf only dismisses the reminder and clears it in the
            // task and model; otherwise the click action runs on a single click unless
            // "closeondbl" moves it to the double-click handler.
            if (e.Button == MouseButtons.Left)
            { //left click
                if (uxHilightTimer.Enabled)
                {
                    StopReminder();
                }
                else
                {
                    if (!My.Settings.Ini.Read<bool>("General", "closeondbl", false))
                    {
                        PerformClickAction();
                    }
                }
            }

        }

        private void Handle_DoubleClick(object sender, EventArgs e)
        {
            // Counterpart of the single-click check, so exactly one of the two handlers runs the
            // click action for a given setting.
            if (My.Settings.Ini.Read<bool>("General", "closeondbl", false))
            {
                PerformClickAction();
            }
        }

        /// <summary>
        /// Public so callers that mutate the current Task in place can re-render the marks and
        /// texts.
        /// </summary>
        public void OnTaskUpdated()
        {
            RefreshPriority();
            RefreshTexts();
        }

        /// <summary>
        /// Check if this task leaf should be reminded, stopping the reminder if not.
        /// </summary>
        /// <param name="playSound">Whether to play notification sound if starting blinking leaf.</param>
        /// <param name="now">Time to base decision from. Default is DateTime.Now.</param>
        /// <returns>True if the leaf is currently blinking with a sound notification.</returns>
        public bool RefreshReminder(bool playSound, DateTime now = new DateTime())
        {
            //initialize optional parameter
            if (now.Equals(new DateTime()))
            {
                // An optional DateTime parameter cannot default to DateTime.Now, so the default
                // value (year 1) stands for "not given"; passing DateTime.MinValue explicitly also
                // means now.
                now = DateTime.Now;
            }

            if (Task.hasReminder(now))
            {
                if (!uxHilightTimer.Enabled)
                {
                    // The timer is off here, so StartReminder always returns true, whether or not
                    // playSound is set.
                    return StartReminder(playSound);
                }
                else
                {
                    // Already blinking: the stored sound flag from the original start is reported,
                    // and playSound is ignored.
                    return playNotificationSound;
                }
            }
            else
            {
                if (uxHilightTimer.Enabled)
                {
                    // No reminder is due, so blinking stops without touching the model;
                    // StopReminder still restores the normal theme and cursor.
                    StopReminder(false);
                }
                return false;
            }
        }

        /// <summary>
        /// Start playing (visual and sound) reminder if needed.
        /// </summary>
        /// <param name="playSound">Whether to play sound notification.</param>
        /// <returns>True if reminder was started.</returns>
        public bool StartReminder(bool playSound)
        {
            // Only an idle leaf starts, so a running reminder keeps its original sound flag. The
            // first tick comes after the timer's current Interval, 600 or 1000 ms depending on the
            // last tick.
            if (!uxHilightTimer.Enabled)
            {
                this.playNotificationSound = playSound;
                this.Cursor = Cursors.Hand;
                uxHilightTimer.Enabled = true;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Stop playing the reminder (visual and sound), optionally clearing the reminder of the task.
        /// </summary>
        /// <param name="andDisableInModel">Whether to disable the reminder in the model and database afterwards.</param>
        private void StopReminder(bool andDisableInModel = true)
        {
            // The timer is disabled before ApplyTheme so no later tick can reapply the highlight
            // theme over the restored one.
            uxHilightTimer.Enabled = false;
            if (andDisableInModel)
            {
                // Clears the reminder on the task object and, by id, in the model.
                Task.disableReminder();
                Model.removeReminder(TaskId);
            }
            // Restores the current theme whichever phase the blink was in when stopped.
            ApplyTheme();
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// This method ensures the Task variable is updated within the UI GUI thread.
        /// </summary>
        /// <param name="task"></param>
        public void UpdateTask(Task task)
        {
            // Invoke blocks until the nested call finishes on the UI thread; the return keeps the
            // worker thread from assigning Task itself.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate
                {
                    UpdateTask(task);
                }));
                return;
            }
            Task = task;
        }

        public void hideTaskLeaf()
        {
            // Common last step of markDone, delete and priorityChanged.
            Model.HideLeaf(this);
        }

        //najprv upravime zdroj, vymazeme a povieme o vymazani modelu
        public void priorityChanged(Task task)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate
                {
                    priorityChanged(task);
                }));
                return;
            }
            // Only priority is copied onto the existing task; the rest of the leaf's Task stays as
            // it was before the leaf is hidden.
            Task.priority = task.priority;
            updateLeafTM = Task;
            hideTaskLeaf();
        }

        /// <summary>
        /// Update leaf control's text-based controls.
        /// </summary>
        private void RefreshTexts()
        {
            uxTaskName.Text = Task.note;
            // The date line shows the created time unless an active reminder replaces it below.
            uxDateTime.Text = Task.CreatedTime.FormatLong();

            // The tooltip grows line by line: Created and Updated always, plus Reminder when one
            // is active, giving three lines in that case.
            String tooltip = "Created: " + Task.CreatedTime.FormatLong();
            tooltip += Environment.NewLine + "Updated: " + Task.UpdatedTime.FormatLong();

            if (Task.hasActiveReminder())
            {
                uxDateTime.Text = Task.ReminderTime.FormatLong();
                tooltip += Environment.NewLine + "Reminder: " + Task.ReminderTime.FormatLong();
            }

            uxToolTip.SetToolTip(uxDateTime, tooltip);
        }

        private void RefreshPriority()
        {
            // A priority other than these three hides all three marks.
            pbPriorityHigh.Visible = (Task.priority == FordaModel.P_HIGH);
            pbPriorityMedium.Visible = (Task.priority == FordaModel.P_MEDIUM);
            pbPriorityLow.Visible = (Task.priority == FordaModel.P_LOW);
        }

        /// <summary>
        /// Refreshes position and size of show To-Do leaf.
        /// </summary>
        public void RefreshPosition()
        {
            LeafPlacing placing = LeafPlacing.BottomRight;
            try
            {
                // A missing or unparsable setting throws into the empty catch and leaves
                // BottomRight in place.
                placing = LeafPlacings.FromString(My.Settings.Ini.Read("General", "placing"));
            }
            catch (Exception)
            {
            }

            //bottom = 0; top = maxindex
            int maxIndex = Model.FinalLeafCount;
            // Index 0 is the leaf at the chosen edge; higher indexes stack away from it with 1 px
            // between leaves.
            int index = LeafIndex;

            Screen screen = GetScreen();

            //vzdialenost medzi oknami
            int spacing = 1;

            //maximalna mozna vyska vsetkych oknami dohromady
            int maxLeafsHeight = spacing * (maxIndex + 1);

            //vyska obrazovky, kde sa ma okno zobrazit
            int screenHeight = screen.WorkingArea.Height;
            int screenWidth = screen.WorkingArea.Width;


            //vyska jedneho okna v screene a pozicia y od najnizsieho uloha po najvyssie
            double height = My.Settings.Ini.Read<int>("Appearance", "height", 80);

            //ak je vyska mensia ako 10 px tak nemoze byt
            if (height < 10)
            {
                // The height setting falls back to 80 px when under 10 px.
                height = 80;
            }

            //vypocitame, ci sa nam zmesti na screen
            if (screenHeight < height * maxIndex + maxLeafsHeight)
            {
                //musime zmensit vysku jednotliveho tasku
                int realScrHeight = screenHeight - maxLeafsHeight;

                // Leaves shrink to share the space left after gaps. Example: screenHeight 200,
                // maxIndex 3: 200 < 80*3 + 4, so height = 196 / 3 = 65.33.
                height = (double)realScrHeight / maxIndex;
            }

            //pozicia v poradi
            double position = spacing + index * (spacing + height);

            //cislo okna v zobrazeni
            double windowNumber = position + height;

            //korekcia
            int correction = (int)(Math.Ceiling(windowNumber) - Math.Ceiling(position));

            //x pozicia
            int windowX = 0;
            // Left placings sit 1 px from the left edge; right placings sit 1 px from the right
            // edge using this form's width.
            switch (placing)
            {
                case LeafPlacing.TopLeft:
                case LeafPlacing.BottomLeft:
                    windowX = spacing;
                    break;
                case LeafPlacing.TopRight:
                case LeafPlacing.BottomRight:
                    windowX = (screenWidth - spacing - this.Width);
                    break;
            }

            switch (placing)
            {
                case LeafPlacing.TopLeft:
                case LeafPlacing.TopRight:
                    // Mirrors the offset from the bottom to the top. Example: screenHeight 1040,
                    // height 80, index 0: windowNumber 81 becomes 1040 - 81 + 80 = 1039, so Top =
                    // 1; index 1 gives Top = 82.
                    windowNumber = (screenHeight - windowNumber + correction);
                    break;
            }

            //set dimensions and position
            SuspendLayout();

            // The height is the difference of the two ceilings so adjacent leaves meet without
            // overlap after rounding. Example: height 80, index 0: ceil(81) - ceil(1) = 80; with
            // height 65.33, index 1: ceil(132.67) - ceil(67.33) = 65.
            Height = correction;
            // For bottom placings with a working area at Y = 0 and height 1040, index 0 gets Top =
            // 1040 - 81 = 959, leaving 1 px below; index 1 gets Top = 878.
            Top = screenHeight - (int)(Math.Ceiling(windowNumber) - screen.WorkingArea.Y);
            // WorkingArea.X converts the screen-relative x into virtual desktop coordinates.
            Left = windowX + screen.WorkingArea.X;

            ResumeLayout();
        }

        /// <summary>
        /// Gets the screen to use based on user settings.
        /// </summary>
        private Screen GetScreen()
        {
            if (Screen.AllScreens.Length == 1)
            {
                // With one monitor the placing setting does not affect screen choice.
                return Screen.PrimaryScreen;
            }

            Screen minLeft = Screen.PrimaryScreen;
            Screen maxRight = Screen.PrimaryScreen;
            Screen minTop = Screen.PrimaryScreen;
            Screen maxBottom = Screen.PrimaryScreen;
            // Strict comparisons keep the primary screen on ties, since every candidate starts as
            // the primary.
            foreach (Screen scr in Screen.AllScreens)
            {
                if (scr.Bounds.Left < minLeft.Bounds.Left)
                {
                    minLeft = scr;
                }

                if (scr.Bounds.Right > maxRight.Bounds.Right)
                {
                    maxRight = scr;
                }

                if (scr.Bounds.Top < minTop.Bounds.Top)
                {
                    minTop = scr;
                }

                if (scr.Bounds.Bottom > maxBottom.Bounds.Bottom)
                {
                    maxBottom = scr;
                }
            }


            LeafPlacing plc = LeafPlacing.BottomRight;
            // An unreadable placing setting falls back to the bottom-right corner, as in
            // RefreshPosition.
            try
            {
                plc = LeafPlacings.FromString(My.Settings.Ini.Read("General", "placing"));
            }
            catch (Exception)
            {
            }

            // A corner placing prefers the screen extreme in both directions. Example: primary
            // 0..1920 x 0..1080, second 1920..3840 x -200..880: BottomRight finds maxRight =
            // second, maxBottom = primary, rights differ, so the second screen is used; TopRight
            // finds minTop = second with the same right, so it is used too.
            if (plc == LeafPlacing.BottomLeft || plc == LeafPlacing.TopLeft)
            {
                if (plc == LeafPlacing.TopLeft && minLeft.Bounds.Left == minTop.Bounds.Left)
                {
                    return minTop;
                }
                else if (plc == LeafPlacing.BottomLeft && minLeft.Bounds.Left == maxBottom.Bounds.Left)
                {
                    return maxBottom;
                }
                else
                {
                    return minLeft;
                }
            }
            else
            {
                if (plc == LeafPlacing.TopRight && maxRight.Bounds.Right == minTop.Bounds.Right)
                {
                    return minTop;
                }
                else if (plc == LeafPlacing.BottomRight && maxRight.Bounds.Right == maxBottom.Bounds.Right)
                {
                    return maxBottom;
                }
                else
                {
                    return maxRight;
                }
            }
        }

        /// <summary>
        /// Applies current or specific theme to this task leaf.
        /// </summary>
        /// <param name="theme">Theme to apply, doesn't have to be selected. Loads current selected theme if omitted.</param>
        public void ApplyTheme(Theme theme = null)
        {
            if (theme == null)
            {
                // Without an argument the selected theme is used; the reminder timer passes the
                // highlight theme instead.
                theme = ThemeManager.Instance.CurrentTheme;
            }

            //font
            if (theme.UseFont)
            {
                // The task-name label takes the theme's Font object directly, while the date label
                // gets its own italic copy.
                uxTaskName.Font = theme.Font;
                // The italic copy is this label's own, so the one it replaces is disposed.
                Font oldDateTimeFont = uxDateTime.Font;
                uxDateTime.Font = new Font(theme.Font, FontStyle.Italic);
                oldDateTimeFont.Dispose();
            }
            //else nothing - defaults from designer will be used

            //background image or color
            if (theme.UseBackgroundImage)
            {
                BackgroundImage = theme.BackgroundImage;
            }
            else
            {
                // The image is cleared explicitly so a background image from a previously applied
                // theme does not remain.
                BackgroundImage = null;
            }

            //text color
            if (theme.UseForeColor)
            {
                uxTaskName.ForeColor = theme.ForeColor;
                // The date line uses a shaded variant of the text colour; when UseForeColor is
                // false both labels keep whatever colours they already have.
                uxDateTime.ForeColor = theme.ShadeColor(theme.ForeColor);
            }

            //background color
            if (theme.UseBackColor)
            {
                BackColor = theme.BackColor;
            }

            //transparency (acutally non-transparency)
            Opacity = theme.Opacity;

            // Button visibility is reread on every call, so settings changes show at the next
            // theme application, for example on a reminder tick.
            uxMarkDoneButton.Visible = My.Settings.Ini.Read<bool>("Appearance", "b_1", true);
            uxEditButton.Visible = My.Settings.Ini.Read<bool>("Appearance", "b_2", true);
            uxInfoButton.Visible = My.Settings.Ini.Read<bool>("Appearance", "b_3", true);
        }

        public void PerformClickAction()
        {
            // With ASK a modal dialog opens first; the switch below reads FordaModel.ClickAction
            // again after it closes, so the value it then holds is acted on, and ASK itself has no
            // case.
            if (FordaModel.ClickAction == FordaModel.ClickActions.ASK)
            { //ask
                EditClickAction();
            }

            switch (FordaModel.ClickAction)
            {
                case FordaModel.ClickActions.DONE:
                    markDone();
                    break;
                case FordaModel.ClickActions.DELETE:
                    delete();
                    break;
                case FordaModel.ClickActions.EDIT:
                    // Reuses the edit handler, which ignores its sender and arguments.
                    editToDoToolStripMenuItem_Click(null, null);
                    break;
                case FordaModel.ClickActions.SHOW_EN:
                    ShowExtendedNote();
                    break;
            }
        }

        public void markDone(bool touch = true)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate
                {
                    markDone(touch);
                }));
                return;
            }

            // touch is passed through unchanged; the to-do list window, if open, reloads after the
            // model changes.
            Model.markTaskDone(TaskId, Task.sort, touch);
            if (FormToDoLists.Instance != null)
            {
                FormToDoLists.Instance.loadToDoItems();
            }

            hideTaskLeaf();
        }

        public void delete()
        {
            // Tasks that are not synchronized are removed permanently.
            delete(!Task.Synchronized);
        }

        public void delete(bool permanent)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate
                {
                    delete(permanent);
                }));
                return;
            }

            // Same sequence as markDone: update the model, reload the list window if open, then
            // hide.
            Model.removeTask(TaskId, Task.sort, false, permanent);
            if (FormToDoLists.Instance != null)
            {
                FormToDoLists.Instance.loadToDoItems();
            }

            hideTaskLeaf();
        }

        private void ShowExtendedNote()
        {
            // Opens a new non-modal window on every call.
            FormExtendedNote fEN = new FormExtendedNote(Task.extNote);
            fEN.Show();
        }

        private void EditClickAction()
        {
            // The dialog is modal and owned by this leaf, and it is disposed once closed.
            using (FormLeafAction dlg = new FormLeafAction(this))
            {
                dlg.ShowDialog(this);
            }
        }

        #endregion

        #region Event Handlers

        private void pbInfo_Click(object sender, EventArgs e)
        {
            ShowExtendedNote();
        }

        private void uxMarkDone_Click(object sender, EventArgs e)
        {
            markDone();
        }

        private void uxMarkDoneContextMenuItem_Click(object sender, EventArgs e)
        {
            markDone();
        }

        private void uxDeleteContextMenuItem_Click(object sender, EventArgs e)
        { //delete
            delete();
        }

        private void uxShowExtendedNoteContextMenuItem_Click(object sender, EventArgs e)
        {
            ShowExtendedNote();
        }

        private void uxChangeClickActionContextMenuItem_Click(object sender, EventArgs e)
        {
            EditClickAction();
        }

        private void uxHilightTimer_Tick(object sender, EventArgs e)
        {
            // The interval set in a tick is the time until the next tick: the highlight stays 600
            // ms, the normal theme 1000 ms, so one cycle lasts 1.6 s.
            if (hilightStep)
            {
                ApplyTheme(ThemeManager.Instance.HighlightTheme);
                uxHilightTimer.Interval = 600;
            }
            else
            {
                ApplyTheme();
                uxHilightTimer.Interval = 1000;
            }

            if (playNotificationSound)
            {
                // With sound enabled this beeps on every tick, twice per cycle.
                SystemSounds.Beep.Play();
            }

            hilightStep = !hilightStep;
        }

        private void copyToDoNoteToToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Copies the label's text, which RefreshTexts sets from the task's note.
            Clipboard.SetText(uxTaskName.Text);
        }

        private void editToDoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shared by the edit button, the menu item and the EDIT click action; the form opens
            // non-modal with the model, this leaf's index and its task.
            FormTask formTask = new FormTask(Model, LeafIndex, Task);
            formTask.Show();
        }

        private void uxAddTask_Click(object sender, EventArgs e)
        {
            // Adding goes through the main form's single instance rather than this leaf.
            FormMain.Instance.ShowAddTaskForm();
        }

        #endregion

    }

}
