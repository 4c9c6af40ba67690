/*
 * Runs the application from an invisible, borderless tool window that owns the tray icon and its
 * context menu. On load it reads INI settings, chooses the current to-do list, runs updates and
 * shows saved tasks as sticky-note windows through the model. It then registers two global
 * hotkeys, fills the list-switch submenu and may start autosync. WndProc routes hotkey and
 * display-change messages to handlers. Timers drive per-second reminders, minute-by-minute
 * background sync, tray double-click detection and a delayed screen-layout check. Methods that
 * sync threads may call switch to the UI thread with Invoke, and the static Instance lets other
 * code reach the single form.
 */
using System;
using System.IO;
using Microsoft.Win32;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Drawing;
using System.Diagnostics;
using System.Collections.Generic;
using Tellenia.DeskList.Data;

namespace Tellenia.DeskList
{
//----------------------------------------------------------------------------------------------------
// MAIN FORM
//----------------------------------------------------------------------------------------------------


	internal class FormMain : Form
	{
		#region Designer fields

		/// <summary>
		/// Owns the tray icon, menu, timers and image lists, so disposing it in Dispose releases
		/// them together.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.NotifyIcon uxSystemTrayIcon;
		private System.Windows.Forms.ContextMenuStrip uxContextMenu;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem addNoteToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem settingsWizardToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem contactSupportToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
		private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
		private System.Windows.Forms.Timer reminderTimer;
		private System.Windows.Forms.ToolStripMenuItem tsShowStickyNotes;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem tsSyncNow;
		private System.Windows.Forms.ToolStripMenuItem tsShare;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem tsNotesToFront;
		private System.Windows.Forms.Timer doubleClickTimer;
		/// <summary>
		/// Images 0, 2 and 3 are read by index in the three tray-icon setters and line up with the
		/// NotifyIcons values, so reordering this list changes which icon each state shows.
		/// </summary>
		private System.Windows.Forms.ImageList ilTrayIcons;
		private System.Windows.Forms.Timer uxAutosyncTimer;
		private System.Windows.Forms.ToolStripMenuItem visitHomepageToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem tsmSwitchTodoList;
		/// <summary>
		/// Image 0 is the mark placed on the current list in the Switch To-Do List submenu.
		/// </summary>
		private System.Windows.Forms.ImageList ilResources;
		private System.Windows.Forms.Timer uxScreenChangedTimer;

		#endregion

		#region Variables

		/// <summary>
		/// Set in the constructor; AutoSync, which runs on a worker thread, and the load handler
		/// reach the form through it.
		/// </summary>
		public static FormMain Instance;
		private FordaModel Model;

		private bool showWizard = false; // Show the Quick Start guide when loading
		private bool exampleToDo = false; // Show an example task when loading

		/// <summary>
		/// Per-user application data folder combined with the product name.
		/// </summary>
		public static string AppPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Application.ProductName);

		public static int dbVersion = 4;
		public static bool dbUpdated = false;
		public static bool todoListsAdded = false;
		public FormShare FormShareInstance;

		// Global hotkey support
		private int addTaskHotkey;
		/// <summary>
		/// Hotkey ids passed to RegisterHotKey and compared with WParam of WM_HOTKEY in WndProc;
		/// both are computed in registerAllHotkeys.
		/// </summary>
		private int showLeavesHotkey;
		// Hotkey support

		// Multi To-Do List support
		private int _currentTodoListId { get; set; }
		// Multi To-Do List support

		// Notify icon support
		private NotifyIcons currentNotifyIcon;
		// Notify icon support
		private bool isDoubleClick;
		/// <summary>
		/// Time counted by doubleClickTimer since the first tray click, in steps of 100 (the
		/// timer's default interval in milliseconds); reset to 0 once a click is resolved.
		/// </summary>
		private int milliseconds;
		private DateTime periodStarted = DateTime.MinValue;
		#endregion

		#region Invariant members

		/// <summary>
		/// Called once in the constructor with a fixed name; the handle is not kept or closed here,
		/// so the named mutex exists while the process runs.
		/// </summary>
		[DllImport("kernel32.dll")]
		private static extern IntPtr CreateMutex(IntPtr lpMutexAttributes, bool bInitialOwner, string lpName);

		/// <summary>
		/// Win32 modifier bits for RegisterHotKey; each is a distinct bit, so adding them equals
		/// OR-ing them, e.g. Control + Shift = 2 + 4 = 6.
		/// </summary>
		private byte ModAlt = 0x0001;
		private byte ModControl = 0x0002;
		private byte ModShift = 0x0004;
		private byte ModWin = 0x0008;

		/// <summary>
		/// Sent when the display resolution changes; WndProc only arms uxScreenChangedTimer for it.
		/// </summary>
		private const int WM_DISPLAYCHANGE = 126;

		/// <summary>
		/// vlc is a virtual-key code; for letters and digits this equals the uppercase character
		/// code, which is why registerAllHotkeys upper-cases the configured character.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern bool RegisterHotKey(IntPtr hWnd, int id, int fsModifiers, int vlc);

		[DllImport("user32.dll")]
		public static extern bool UnregisterHotKey(IntPtr hWnd, int id);

		[DllImport("user32.dll")]
		private static extern IntPtr GetForegroundWindow();

		[DllImport("user32.dll")]
		private static extern bool SetForegroundWindow(IntPtr hWnd);

		/// <summary>
		/// True while no tray click is waiting to be classified as a single or a double click.
		/// </summary>
		private bool isFirstClick = true;

		#endregion Invariant members

		private delegate void AddStickyNoteDelegate(int index, Task tm, bool isNew);
		/// <summary>
		/// Lets ShowSyncMessage call itself again on the UI thread with the same arguments.
		/// </summary>
		private delegate void SyncMessageDelegate(Form frmOwner, string title, string message, string buttonText, string url);

		//------------------------------------------------------------------------------------------------
		// Class constructor
		//------------------------------------------------------------------------------------------------
		public FormMain(FordaModel model)
		{
			// Creates or opens the named mutex before any UI is built.
			CreateMutex(IntPtr.Zero, false, "TELLENIA_ToDoDeskList_Mutex");
			InitializeComponent();
			Instance = this;

			Model = model;
			// Needs ilTrayIcons, which InitializeComponent filled just above, so these two calls
			// must stay in this order.
			setDefaultNotifyIcon();

			// Opens the application's key under the current user for writing; a missing key is
			// skipped.
			RegistryKey rkSoftware = Registry.CurrentUser.OpenSubKey("Software\\Tellenia\\To-Do DeskList", true);
			if (rkSoftware != null)
			{
				// The value is only tested for presence, so an existing "update" entry is removed
				// on the next start.
				string updateInfo = (string)rkSoftware.GetValue("update");
				if (updateInfo != null)
				{
					rkSoftware.DeleteValue("update");
				}
				rkSoftware.Close();
			}

			// Accounts that were invited to share do not get the Share menu entry.
			if (SyncOnline.Instance.IsInvited())
			{
				hideShareOption();
			}
		}

		#region Windows Form Designer generated code

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the tray icon, menu and timers and wires their events. The form is borderless
		/// with White as TransparencyKey and is kept off the taskbar, so nothing of it is visible.
		/// reminderTimer starts enabled at 1000 ms, uxAutosyncTimer stays off at 60000 ms until
		/// startAutosync, and uxScreenChangedTimer uses 300 ms.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
			this.uxSystemTrayIcon = new System.Windows.Forms.NotifyIcon(this.components);
			this.uxContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.tsNotesToFront = new System.Windows.Forms.ToolStripMenuItem();
			this.tsShowStickyNotes = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmSwitchTodoList = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.addNoteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.tsSyncNow = new System.Windows.Forms.ToolStripMenuItem();
			this.tsShare = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.visitHomepageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.settingsWizardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contactSupportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
			this.aboutToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			this.exitToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.reminderTimer = new System.Windows.Forms.Timer(this.components);
			this.doubleClickTimer = new System.Windows.Forms.Timer(this.components);
			this.ilTrayIcons = new System.Windows.Forms.ImageList(this.components);
			this.uxAutosyncTimer = new System.Windows.Forms.Timer(this.components);
			this.ilResources = new System.Windows.Forms.ImageList(this.components);
			this.uxScreenChangedTimer = new System.Windows.Forms.Timer(this.components);
			this.uxContextMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// uxSystemTrayIcon
			// 
			this.uxSystemTrayIcon.ContextMenuStrip = this.uxContextMenu;
			this.uxSystemTrayIcon.Tag = "";
			this.uxSystemTrayIcon.Text = "To-Do DeskList";
			this.uxSystemTrayIcon.Visible = true;
			this.uxSystemTrayIcon.MouseDown += new System.Windows.Forms.MouseEventHandler(this.uxSystemTrayIcon_MouseDown);
			// 
			// uxContextMenu
			// 
			this.uxContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.tsNotesToFront,
				this.tsShowStickyNotes,
				this.tsmSwitchTodoList,
				this.toolStripSeparator1,
				this.addNoteToolStripMenuItem,
				this.toolStripMenuItem4,
				this.toolStripSeparator3,
				this.tsSyncNow,
				this.tsShare,
				this.toolStripMenuItem1,
				this.visitHomepageToolStripMenuItem,
				this.toolStripSeparator2,
				this.settingsToolStripMenuItem,
				this.aboutToolStripMenuItem,
				this.toolStripMenuItem2,
				this.exitToolStripMenuItem1});
			this.uxContextMenu.Name = "contextMenuStrip1";
			this.uxContextMenu.Size = new System.Drawing.Size(228, 276);
			// 
			// tsNotesToFront
			// 
			this.tsNotesToFront.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tsNotesToFront.Image = ((System.Drawing.Image)(resources.GetObject("tsNotesToFront.Image")));
			this.tsNotesToFront.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsNotesToFront.Name = "tsNotesToFront";
			this.tsNotesToFront.Size = new System.Drawing.Size(227, 22);
			this.tsNotesToFront.Text = "&Bring Sticky Notes To Front";
			this.tsNotesToFront.Click += new System.EventHandler(this.tsNotesToFront_Click);
			// 
			// tsShowStickyNotes
			// 
			this.tsShowStickyNotes.Checked = true;
			this.tsShowStickyNotes.CheckState = System.Windows.Forms.CheckState.Checked;
			this.tsShowStickyNotes.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tsShowStickyNotes.Name = "tsShowStickyNotes";
			this.tsShowStickyNotes.Size = new System.Drawing.Size(227, 22);
			this.tsShowStickyNotes.Text = "&Show Sticky Notes";
			this.tsShowStickyNotes.Click += new System.EventHandler(this.tsShowStickyNotes_Click);
			// 
			// tsmSwitchTodoList
			// 
			this.tsmSwitchTodoList.Name = "tsmSwitchTodoList";
			this.tsmSwitchTodoList.Size = new System.Drawing.Size(227, 22);
			this.tsmSwitchTodoList.Text = "Switch To-Do List";
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(224, 6);
			// 
			// addNoteToolStripMenuItem
			// 
			this.addNoteToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("addNoteToolStripMenuItem.Image")));
			this.addNoteToolStripMenuItem.Name = "addNoteToolStripMenuItem";
			this.addNoteToolStripMenuItem.Size = new System.Drawing.Size(227, 22);
			this.addNoteToolStripMenuItem.Text = "&Add To-Do...";
			this.addNoteToolStripMenuItem.Click += new System.EventHandler(this.addNoteToolStripMenuItem_Click);
			// 
			// toolStripMenuItem4
			// 
			this.toolStripMenuItem4.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem4.Image")));
			this.toolStripMenuItem4.Name = "toolStripMenuItem4";
			this.toolStripMenuItem4.Size = new System.Drawing.Size(227, 22);
			this.toolStripMenuItem4.Text = "Show My &To-Do Lists...";
			this.toolStripMenuItem4.Click += new System.EventHandler(this.toolStripMenuItem4_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(224, 6);
			// 
			// tsSyncNow
			// 
			this.tsSyncNow.Image = ((System.Drawing.Image)(resources.GetObject("tsSyncNow.Image")));
			this.tsSyncNow.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsSyncNow.Name = "tsSyncNow";
			this.tsSyncNow.Size = new System.Drawing.Size(227, 22);
			this.tsSyncNow.Text = "Synchronize &Now";
			this.tsSyncNow.Click += new System.EventHandler(this.tsSyncNow_Click);
			// 
			// tsShare
			// 
			this.tsShare.Image = ((System.Drawing.Image)(resources.GetObject("tsShare.Image")));
			this.tsShare.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsShare.Name = "tsShare";
			this.tsShare.Size = new System.Drawing.Size(227, 22);
			this.tsShare.Text = "Sha&re My To-Do Lists...";
			this.tsShare.Click += new System.EventHandler(this.tsShare_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(224, 6);
			// 
			// visitHomepageToolStripMenuItem
			// 
			this.visitHomepageToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.visitHomepageToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("visitHomepageToolStripMenuItem.Image")));
			this.visitHomepageToolStripMenuItem.Name = "visitHomepageToolStripMenuItem";
			this.visitHomepageToolStripMenuItem.Size = new System.Drawing.Size(227, 22);
			this.visitHomepageToolStripMenuItem.Text = "&Swift To-Do List";
			this.visitHomepageToolStripMenuItem.Click += new System.EventHandler(this.visitHomepageToolStripMenuItem_Click_1);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(224, 6);
			// 
			// settingsToolStripMenuItem
			// 
			this.settingsToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("settingsToolStripMenuItem.Image")));
			this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
			this.settingsToolStripMenuItem.Size = new System.Drawing.Size(227, 22);
			this.settingsToolStripMenuItem.Text = "S&ettings...";
			this.settingsToolStripMenuItem.Click += new System.EventHandler(this.settingsToolStripMenuItem_Click);
			// 
			// aboutToolStripMenuItem
			// 
			this.aboutToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.helpToolStripMenuItem,
				this.settingsWizardToolStripMenuItem,
				this.contactSupportToolStripMenuItem,
				this.toolStripMenuItem3,
				this.aboutToolStripMenuItem1});
			this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
			this.aboutToolStripMenuItem.Size = new System.Drawing.Size(227, 22);
			this.aboutToolStripMenuItem.Text = "&Help";
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("helpToolStripMenuItem.Image")));
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			this.helpToolStripMenuItem.ShortcutKeyDisplayString = "";
			this.helpToolStripMenuItem.Size = new System.Drawing.Size(196, 22);
			this.helpToolStripMenuItem.Text = "&Help Contents";
			this.helpToolStripMenuItem.Click += new System.EventHandler(this.helpToolStripMenuItem_Click);
			// 
			// settingsWizardToolStripMenuItem
			// 
			this.settingsWizardToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("settingsWizardToolStripMenuItem.Image")));
			this.settingsWizardToolStripMenuItem.Name = "settingsWizardToolStripMenuItem";
			this.settingsWizardToolStripMenuItem.Size = new System.Drawing.Size(196, 22);
			this.settingsWizardToolStripMenuItem.Text = "&Quick Overview Wizard";
			this.settingsWizardToolStripMenuItem.Click += new System.EventHandler(this.settingsWizardToolStripMenuItem_Click);
			// 
			// contactSupportToolStripMenuItem
			// 
			this.contactSupportToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("contactSupportToolStripMenuItem.Image")));
			this.contactSupportToolStripMenuItem.Name = "contactSupportToolStripMenuItem";
			this.contactSupportToolStripMenuItem.Size = new System.Drawing.Size(196, 22);
			this.contactSupportToolStripMenuItem.Text = "&Contact Support";
			this.contactSupportToolStripMenuItem.Click += new System.EventHandler(this.contactSupportToolStripMenuItem_Click);
			// 
			// toolStripMenuItem3
			// 
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			this.toolStripMenuItem3.Size = new System.Drawing.Size(193, 6);
			// 
			// aboutToolStripMenuItem1
			// 
			this.aboutToolStripMenuItem1.Image = ((System.Drawing.Image)(resources.GetObject("aboutToolStripMenuItem1.Image")));
			this.aboutToolStripMenuItem1.Name = "aboutToolStripMenuItem1";
			this.aboutToolStripMenuItem1.Size = new System.Drawing.Size(196, 22);
			this.aboutToolStripMenuItem1.Text = "&About";
			this.aboutToolStripMenuItem1.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(224, 6);
			// 
			// exitToolStripMenuItem1
			// 
			this.exitToolStripMenuItem1.Image = ((System.Drawing.Image)(resources.GetObject("exitToolStripMenuItem1.Image")));
			this.exitToolStripMenuItem1.Name = "exitToolStripMenuItem1";
			this.exitToolStripMenuItem1.Size = new System.Drawing.Size(227, 22);
			this.exitToolStripMenuItem1.Text = "&Exit";
			this.exitToolStripMenuItem1.Click += new System.EventHandler(this.exitToolStripMenuItem1_Click);
			// 
			// reminderTimer
			// 
			this.reminderTimer.Enabled = true;
			this.reminderTimer.Interval = 1000;
			this.reminderTimer.Tick += new System.EventHandler(this.reminderTimer_Tick);
			// 
			// doubleClickTimer
			// 
			this.doubleClickTimer.Tick += new System.EventHandler(this.doubleClickTimer_Tick);
			// 
			// ilTrayIcons
			// 
			this.ilTrayIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilTrayIcons.ImageStream")));
			this.ilTrayIcons.TransparentColor = System.Drawing.Color.Transparent;
			this.ilTrayIcons.Images.SetKeyName(0, "cm_show.png");
			this.ilTrayIcons.Images.SetKeyName(1, "cm_new_item.png");
			this.ilTrayIcons.Images.SetKeyName(2, "cm_items_changed.png");
			this.ilTrayIcons.Images.SetKeyName(3, "cm_syncing.png");
			// 
			// uxAutosyncTimer
			// 
			this.uxAutosyncTimer.Interval = 60000;
			this.uxAutosyncTimer.Tick += new System.EventHandler(this.autosyncTimer_Tick);
			// 
			// ilResources
			// 
			this.ilResources.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilResources.ImageStream")));
			this.ilResources.TransparentColor = System.Drawing.Color.Transparent;
			this.ilResources.Images.SetKeyName(0, "RadioUnaliased_16.png");
			// 
			// uxScreenChangedTimer
			// 
			this.uxScreenChangedTimer.Interval = 300;
			this.uxScreenChangedTimer.Tick += new System.EventHandler(this.uxScreenChangedTimer_Tick);
			// 
			// FormMain
			// 
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(210, 96);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormMain";
			this.ShowInTaskbar = false;
			this.TransparencyKey = System.Drawing.Color.White;
			this.Load += new System.EventHandler(this.Handle_Load);
			this.uxContextMenu.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		/// <summary>
		/// Sets the tray icon to its default state (ie. no attention required)
		/// and sets the current notify icon value to DEFAULT
		/// </summary>
		public void setDefaultNotifyIcon()
		{
			// Sync code may call this from a worker thread; Invoke reruns it on the UI thread and
			// waits for it to finish.
			if (this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(delegate
				{
					setDefaultNotifyIcon();
				}));
				return;
			}

			// The old icon is disposed before it is replaced so each state change releases the
			// previous icon.
			if (uxSystemTrayIcon.Icon != null)
			{
				uxSystemTrayIcon.Icon.Dispose();
			}
			
			// If the image list is empty, nothing is assigned and currentNotifyIcon keeps its old
			// value.
			if (ilTrayIcons.Images.Count > 0)
			{
				// GetHicon creates a new icon handle on every call, and Icon.FromHandle does not
				// take ownership of it. The tray icon gets a copy that owns its handle, so that it
				// stays valid when the icon is registered again, and the first handle is destroyed
				// here so that repeated icon changes do not leak handles.
				Icon temporaryIcon = Icon.FromHandle(((this.ilTrayIcons.Images[0]) as Bitmap).GetHicon());
				Icon icon = (Icon)temporaryIcon.Clone();
				this.uxSystemTrayIcon.Icon = icon;
				WinAPI.DestroyIcon(temporaryIcon.Handle);

				currentNotifyIcon = NotifyIcons.DEFAULT;
			}
		}

		/// <summary>
		/// Same steps as setDefaultNotifyIcon with image 2 and state UPDATED, but it indexes the
		/// image list directly without checking its count.
		/// </summary>
		public void setUpdatedNotifyIcon()
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(delegate
				{
					setUpdatedNotifyIcon();
				}));
				return;
			}

			if (uxSystemTrayIcon.Icon != null)
			{
				uxSystemTrayIcon.Icon.Dispose();
			}
			
			Icon temporaryIcon = Icon.FromHandle(((this.ilTrayIcons.Images[2]) as Bitmap).GetHicon());
			Icon icon = (Icon)temporaryIcon.Clone();
			this.uxSystemTrayIcon.Icon = icon;
			WinAPI.DestroyIcon(temporaryIcon.Handle);

			currentNotifyIcon = NotifyIcons.UPDATED;
		}

		/// <summary>
		/// Same steps with image 3 and state SYNCING.
		/// </summary>
		public void setSyncingNotifyIcon()
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(delegate
				{
					setSyncingNotifyIcon();
				}));
				return;
			}

			if (uxSystemTrayIcon.Icon != null)
			{
				uxSystemTrayIcon.Icon.Dispose();
			}
			
			Icon temporaryIcon = Icon.FromHandle(((this.ilTrayIcons.Images[3]) as Bitmap).GetHicon());
			Icon icon = (Icon)temporaryIcon.Clone();
			this.uxSystemTrayIcon.Icon = icon;
			WinAPI.DestroyIcon(temporaryIcon.Handle);

			currentNotifyIcon = NotifyIcons.SYNCING;
		}


		/// <summary>
		/// Values equal the ilTrayIcons indexes of the matching images.
		/// </summary>
		public enum NotifyIcons
		{
			DEFAULT = 0,
			ADDED = 1,
			UPDATED = 2,
			SYNCING = 3
		}

		/// <summary>
		/// Changes only when one of the three icon setters runs.
		/// </summary>
		public NotifyIcons CurrentNotifyIcon
		{
			get { return currentNotifyIcon; }
		}

		public string CurrentDateTimeString()
		{
			// Formatting goes through the database so these strings match the stored date format.
			return Database.Instance.DateTimeToString(DateTime.Now);
		}


		#region Notify icon handling

		public void notifyIconSetVisible()
		{
			this.uxSystemTrayIcon.Visible = true;
		}

		#endregion

		#region Load and UnLoad

		private void exitToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			// Disposing the tray icon before exiting removes it from the notification area at once
			// instead of leaving it until the mouse passes over it.
			uxSystemTrayIcon.Dispose();
			Application.Exit();
		}

		private void settingsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ShowSettingsDialog();
		}

		private void addNoteToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ShowAddTaskForm();
		}

		private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ShowAboutDialog();
		}

		private void settingsWizardToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Opens a new quick start window on each click; the load path uses the constructor
			// with true instead.
			FormQuickStart f = new FormQuickStart();
			f.Show();
		}

		//------------------------------------------------------------------------------------------------
		// Load tasks to Model
		//------------------------------------------------------------------------------------------------
		public void ShowTasks()
		{
			Model.showSavedTasks();
		}
		//------------------------------------------------------------------------------------------------
		// Show wizard if exists
		//------------------------------------------------------------------------------------------------
		public void showWizardForm()
		{
			// One-shot: the flag is cleared so later calls do nothing until Handle_Load sets it
			// again.
			if (showWizard)
			{
				FormQuickStart f = new FormQuickStart(true);
				f.Show();
				showWizard = false;
			}
		}
		//------------------------------------------------------------------------------------------------
		// ShowSettingsDialog
		//------------------------------------------------------------------------------------------------

		#endregion

		public void ShowSettingsDialog()
		{
			FormSettings.ShowSingleton(Model);
		}
		//------------------------------------------------------------------------------------------------
		// ShowAboutDialog
		//------------------------------------------------------------------------------------------------
		private void ShowAboutDialog()
		{
			FormAbout.ShowSingleton();
		}
		//------------------------------------------------------------------------------------------------
		// About menu item
		//------------------------------------------------------------------------------------------------
		private void aboutToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			ShowAboutDialog();
		}
		//------------------------------------------------------------------------------------------------
		// Call to-do list window
		//------------------------------------------------------------------------------------------------
		public void showTodoListForm()
		{
			// Reuses the open lists window through its static Instance instead of opening a second
			// one.
			if (FormToDoLists.Instance != null)
			{
				FormToDoLists.Instance.Activate();
				return;
			}

			FormToDoLists f = new FormToDoLists(Model);
			f.Show();
		}

		private void toolStripMenuItem4_Click(object sender, EventArgs e)
		{
			showTodoListForm();
		}
		//------------------------------------------------------------------------------------------------
		// Visit homepage
		//------------------------------------------------------------------------------------------------
		private void visitHomepageToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Process.Start with a web address opens it in the user's default browser.
			Process.Start("http://go.todo-vendor.example/stdl-from-tddl");
		}
		//------------------------------------------------------------------------------------------------
		// Contact support
		//------------------------------------------------------------------------------------------------
		private void contactSupportToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Process.Start("http://go.todo-vendor.example/support-from-tddl");
		}
		//------------------------------------------------------------------------------------------------

		//------------------------------------------------------------------------------------------------
		// Help contents
		//------------------------------------------------------------------------------------------------

		private void helpToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				// Opens the help file from the program folder with its associated viewer; any
				// failure, such as a missing file, is shown as a message box.
				Process.Start(Application.StartupPath + Path.DirectorySeparatorChar + "To-Do DeskList.chm");
			}
			catch (Exception err)
			{
				MessageBox.Show(err.Message);
			}
		}

		//------------------------------------------------------------------------------------------------
		// New stickynote forms
		//------------------------------------------------------------------------------------------------
		public void addExampleToDo()
		{
			// One-shot like showWizardForm: the example task is added at most once per load.
			if (exampleToDo)
			{
				Model.addExampleToDo();
				exampleToDo = false;
			}
		}
		//------------------------------------------------------------------------------------------------
		// Prepare hotkeys
		//------------------------------------------------------------------------------------------------
		public void registerAllHotkeys()
		{
			// The two ids come from the form type's hash code and differ by one. Each id is
			// unregistered first, so rerunning this after settings change drops an old key
			// combination when a hotkey is turned off or changed.
			addTaskHotkey = this.GetType().GetHashCode();
			showLeavesHotkey = this.GetType().GetHashCode() + 1;

			byte modifiers = 0;
			byte charcode = 0;

			unregisterKey(addTaskHotkey);

			// Section Hotkey_act0 holds the add-task hotkey: "use" enables it, and mod1 to mod4
			// map to Shift, Control, Win and Alt. For mod1 and mod2 True with ch "n", modifiers is
			// 4 + 2 = 6 and charcode is 'N' = 78.
			if (My.Settings.Ini.Read("Hotkey_act0", "use").Equals("True"))
			{
				if (My.Settings.Ini.Read("Hotkey_act0", "mod1").Equals("True")) { modifiers += ModShift; }
				if (My.Settings.Ini.Read("Hotkey_act0", "mod2").Equals("True")) { modifiers += ModControl; }
				if (My.Settings.Ini.Read("Hotkey_act0", "mod3").Equals("True")) { modifiers += ModWin; }
				if (My.Settings.Ini.Read("Hotkey_act0", "mod4").Equals("True")) { modifiers += ModAlt; }

				// Only the first character of the setting is used, upper-cased to match the
				// virtual-key code.
				charcode = (byte)My.Settings.Ini.Read("Hotkey_act0", "ch").ToUpper().ToCharArray(0, 1)[0];
				this.registerKey(modifiers, charcode, addTaskHotkey);
			}

			// Reset so the second hotkey does not inherit the first one's modifiers.
			modifiers = 0;
			unregisterKey(showLeavesHotkey);

			if (My.Settings.Ini.Read("Hotkey_act1", "use").Equals("True"))
			{
				if (My.Settings.Ini.Read("Hotkey_act1", "mod1").Equals("True")) { modifiers += ModShift; }
				if (My.Settings.Ini.Read("Hotkey_act1", "mod2").Equals("True")) { modifiers += ModControl; }
				if (My.Settings.Ini.Read("Hotkey_act1", "mod3").Equals("True")) { modifiers += ModWin; }
				if (My.Settings.Ini.Read("Hotkey_act1", "mod4").Equals("True")) { modifiers += ModAlt; }

				charcode = (byte)My.Settings.Ini.Read("Hotkey_act1", "ch").ToUpper().ToCharArray(0, 1)[0];
				registerKey(modifiers, charcode, showLeavesHotkey);
			}
		}
		//------------------------------------------------------------------------------------------------
		// WndProc override
		//------------------------------------------------------------------------------------------------
		protected override void WndProc(ref Message m)
		{
			// WM_HOTKEY carries the registered hotkey id in WParam.
			const int WM_HOTKEY = 0x0312;

			if (m.Msg == WM_HOTKEY)
			{
				FormTask frmNewSticky;

				if (m.WParam.ToInt32() == addTaskHotkey)
				{
					// The hotkey opens a new task form without an owner, while ShowAddTaskForm
					// passes this form as owner.
					frmNewSticky = new FormTask(Model);
					frmNewSticky.Show();
					frmNewSticky.Activate();
				}
				else if (m.WParam.ToInt32() == showLeavesHotkey)
				{
					bringStickyNotesToFront();
				}
			}
			else if (m.Msg == WM_DISPLAYCHANGE)
			{
				// The display change is handled later by the timer tick, which turns the timer
				// off, so the layout check runs outside this message after the 300 ms interval.
				uxScreenChangedTimer.Enabled = true;
			}

			// Every message, including the handled ones, still goes through the base handler.
			base.WndProc(ref m);
		}
		//------------------------------------------------------------------------------------------------
		// Register hotkey
		//------------------------------------------------------------------------------------------------
		private void registerKey(byte modifiers, byte charcode, int id)
		{
			// Pass the app's window handle,
			// a HotKey ID,
			// the modifier(s) key used,
			// and a char value for the hotkey
			RegisterHotKey(this.Handle, id, modifiers, charcode);
		}
		//------------------------------------------------------------------------------------------------

		//------------------------------------------------------------------------------------------------
		// Unregister hotkey
		//------------------------------------------------------------------------------------------------
		private void unregisterKey(int id)
		{
			UnregisterHotKey(this.Handle, id);
		}
		//------------------------------------------------------------------------------------------------

		protected override CreateParams CreateParams
		{
			get
			{
				// Turn on WS_EX_TOOLWINDOW style bit
				CreateParams cp = base.CreateParams;
				// 0x80 is WS_EX_TOOLWINDOW, which also keeps the hidden host window out of the
				// Alt+Tab list.
				cp.ExStyle |= 0x80;
				return cp;
			}
		}
		//------------------------------------------------------------------------------------------------
		// Leaf Click Action
		//------------------------------------------------------------------------------------------------
		private void setupLeafClickAction() 
		{
			// Any value not listed, including an empty one, matches no case and leaves the static
			// FordaModel.ClickAction unchanged.
			string setting = My.Settings.Ini.Read("General", "clickaction");
			switch (setting)
			{
				case "ask":
					FordaModel.ClickAction = FordaModel.ClickActions.ASK;
					break;

				case "none":
					FordaModel.ClickAction = FordaModel.ClickActions.NONE;
					break;

				case "done":
					FordaModel.ClickAction = FordaModel.ClickActions.DONE;
					break;

				case "delete":
					FordaModel.ClickAction = FordaModel.ClickActions.DELETE;
					break;

				case "edit":
					FordaModel.ClickAction = FordaModel.ClickActions.EDIT;
					break;

				case "show_en":
					FordaModel.ClickAction = FordaModel.ClickActions.SHOW_EN;
					break;
			}
		}

		//------------------------------------------------------------------------------------------------
		// On load
		//------------------------------------------------------------------------------------------------
		private void Handle_Load(object sender, System.EventArgs e)
		{
			// The order below matters: the current list id must be set before tasks are shown and
			// before the menu marks the current list.
			setupLeafClickAction();

			// A saved id is used only if the database reports that list exists; otherwise the
			// field stays 0 and the fallback below picks the first list.
			if (!String.IsNullOrEmpty(My.Settings.Ini.Read("General", "todolist")))
			{
				int todoListId = Convert.ToInt32(My.Settings.Ini.Read("General", "todolist"));
				TodoList todoList = Database.Instance.findTodoList(todoListId);
				if (todoList.Exists)
				{
					this._currentTodoListId = todoList.id;
				}
			}

			if (_currentTodoListId == 0) // Fallback to first todo list
			{
				this._currentTodoListId = Database.Instance.findFirstTodoList().id;
			}

			// Both one-shot flags must be set before addExampleToDo and showWizardForm run further
			// down.
			if (dbUpdated)
			{
				showWizard = true;
				exampleToDo = true;
			}

			Updater.cummulative_update();

			// Stores the screen layout before any sticky note is placed; OnDisplaySettingsChanged
			// later checks IsChanged and renews it.
			ScreenConfiguration.Renew();
			addExampleToDo();
			ShowTasks();
			showWizardForm();
			// Runs in Load, when the window handle that RegisterHotKey needs already exists.
			registerAllHotkeys();

			List<TodoList> todoLists = Database.Instance.getAllTodoLists();

			foreach (TodoList todoList in todoLists)
			{
				addTodoListToMenu(todoList);
			}

			// With autosync on, the timer handles later runs, and if an account exists one sync
			// starts at once instead of after the first 60 seconds.
			bool autosync = My.Settings.Ini.Read("General", "autosync").Equals("True");
			if (autosync)
			{
				startAutosync();

				if (SyncOnline.Instance.HasSyncAccount())
				{
					startThreadedSync();
				}
			}
			

			if (todoListsAdded)
			{
				// The notice is modal; after it closes the flag is cleared and the lists window
				// opens.
				using (FormTodoListsAdded f = new FormTodoListsAdded())
				{
					f.ShowDialog(this);
					todoListsAdded = false;
					Instance.showTodoListForm();
				}
			}
		}

		public void startAutosync()
		{
			uxAutosyncTimer.Start();
		}

		public void stopAutosync()
		{
			uxAutosyncTimer.Stop();
		}


		internal void ShowAddTaskForm()
		{
			// Owned by this form; Activate gives it focus even though the hidden host is not the
			// active window.
			FormTask f = new FormTask(Model);
			f.Show(this);
			f.Activate();
		}
		//------------------------------------------------------------------------------------------------
		// reminderTimer
		//------------------------------------------------------------------------------------------------
		private void reminderTimer_Tick(object sender, System.EventArgs e)
		{
			// One time value for all notes, so every note in a tick is checked against the same
			// instant.
			DateTime checkTime = DateTime.Now;

			bool isForward = false;
			foreach (FormTaskLeaf tl in Model.UxTaskLeaves)
			{
				// The first argument is true until some note returns true and false for every note
				// after it; isForward stays true once set. With three notes where only the second
				// returns true, the calls get true, true, false, and notes are brought to front
				// once.
				isForward = tl.RefreshReminder(!isForward, checkTime) || isForward;
			}

			if (isForward)
			{
				bringStickyNotesToFront();
			}
		}
		//------------------------------------------------------------------------------------------------
		// Show stickynotes clicked
		//------------------------------------------------------------------------------------------------
		private void tsShowStickyNotes_Click(object sender, System.EventArgs e)
		{
			bool currentlyChecked = this.tsShowStickyNotes.Checked;
			// Unchecking hides all notes; checking goes through bringStickyNotesToFront, which
			// shows them and checks the item again.
			if (currentlyChecked)
			{
				tsShowStickyNotes.Checked = false;
				Model.changeTasksLeavesVisibility(false);
			}
			else
			{
				bringStickyNotesToFront();
			}
		}
		//------------------------------------------------------------------------------------------------

		//------------------------------------------------------------------------------------------------
		// General tray icon settings
		//------------------------------------------------------------------------------------------------
		public void hideShareOption()
		{
			tsShare.Visible = false;
		}

		private void tsSyncNow_Click(object sender, System.EventArgs e)
		{
			// Runs on the UI thread with all three flags false, while AutoSync passes force true,
			// restart false and no-dialog true.
			SyncOnline.Instance.Sync(this, Model, false, false, false);
		}

		public void startThreadedSync()
		{
			// A new thread is started on each call; it is not marked as background, so a running
			// sync keeps the process alive until it returns.
			ThreadStart starter = new ThreadStart(AutoSync.Sync);
			Thread sync = new Thread(starter);
			sync.Start();
		}

		/// <summary>
		/// Entry point for the sync thread; it reaches the form and model through the static
		/// Instance, and the form methods that may be called from it switch threads with Invoke.
		/// </summary>
		internal class AutoSync
		{
			public static void Sync()
			{
				SyncOnline sync = SyncOnline.Instance;

				bool forceSync = true;
				bool restartTimer = false;
				bool noDialog = true;

				sync.Sync(
					Instance, // parent frmobject
					Instance.Model,
					forceSync,
					restartTimer,
					noDialog);
			}
		}

		public void ShowSyncMessage(Form frmOwner, string title, string message, string buttonText, string url)
		{
			if (this.InvokeRequired)
			{
				// Invoke is synchronous, so the calling thread waits until the message has been
				// shown.
				this.Invoke(new SyncMessageDelegate(ShowSyncMessage), new object[] { frmOwner, title, message, buttonText, url });
				return;
			}

			FormSyncMessage f = new FormSyncMessage();
			f.ShowMessage(frmOwner, title, message, buttonText, url);
		}

		public void AddStickyNote(int taskIndex, Task task)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(delegate { AddStickyNote(taskIndex, task); }));
				return;
			}

			// The note is inserted at taskIndex so UxTaskLeaves follows task order; taskIndex must
			// lie between 0 and the current count.
			FormTaskLeaf leaf = new FormTaskLeaf(taskIndex, task, Model);
			Model.UxTaskLeaves.Insert(taskIndex, leaf);
			leaf.Show();
		}

		//------------------------------------------------------------------------------------------------
		// bringStickyNotesToFront
		//------------------------------------------------------------------------------------------------
		private void bringStickyNotesToFront()
		{
			// Shows every note, marks the menu item as checked and raises the notes above other
			// windows.
			Model.changeTasksLeavesVisibility(true);
			tsShowStickyNotes.Checked = true;
			Model.BringTaskLeavesToFront();
		}

		//------------------------------------------------------------------------------------------------
		// tsNotesToFront_Click
		//------------------------------------------------------------------------------------------------
		private void tsNotesToFront_Click(object sender, System.EventArgs e)
		{
			bringStickyNotesToFront();
		}

		//------------------------------------------------------------------------------------------------
		// Tray icon clicks
		//------------------------------------------------------------------------------------------------

		private void uxSystemTrayIcon_MouseDown(object sender, MouseEventArgs e)
		{
			// Only left presses are counted here. The first press starts doubleClickTimer; a later
			// press while the elapsed count is below the system double-click time marks a double
			// click, and extra presses in that window change nothing more.
			if (e.Button == MouseButtons.Left)
			{
				if (isFirstClick)
				{
					isFirstClick = false;

					doubleClickTimer.Start();
				}
				else
				{
					if (milliseconds < SystemInformation.DoubleClickTime)
						isDoubleClick = true;
				}
			}
		}

		private void doubleClickTimer_Tick(object sender, EventArgs e)
		{
			// With a double-click time of 500 ms the fifth tick decides: a double click opens the
			// add-task form, a single click brings the notes to front, and the state is reset for
			// the next click.
			milliseconds += 100;
			if (milliseconds >= SystemInformation.DoubleClickTime)
			{
				doubleClickTimer.Stop();
				if (isDoubleClick)
				{
					ShowAddTaskForm();
				}
				else
				{
					bringStickyNotesToFront();
				}

				isFirstClick = true;
				isDoubleClick = false;
				milliseconds = 0;
			}
		}

		private void tsShare_Click(object sender, EventArgs e)
		{
			// Without a sync account, the same sync call as Synchronize Now runs instead of
			// opening the share window.
			if (SyncOnline.Instance.HasSyncAccount())
			{
				// An open share window is reused through FormShareInstance instead of creating
				// another.
				if (this.FormShareInstance != null)
				{
					this.FormShareInstance.Activate();
				}
				else
				{
					FormShareInstance = new FormShare();
					this.FormShareInstance.Show();
				}
			}
			else
			{
				SyncOnline.Instance.Sync(this, Model, false, false, false);
			}
		}

		private void autosyncTimer_Tick(object sender, EventArgs e)
		{
			// The timer keeps ticking even without an account; each tick only starts a sync when
			// an account exists.
			if (SyncOnline.Instance.HasSyncAccount())
			{
				startThreadedSync();
			}
		}

		private void visitHomepageToolStripMenuItem_Click_1(object sender, EventArgs e)
		{
			// Same action as the homepage handler above; this is the one wired to the menu item.
			Process.Start("http://go.todo-vendor.example/stdl-from-tddl");
		}



		#region Multi To-Do List support

		public int CurrentTodoListId
		{
			get { return this._currentTodoListId; }
			// The setter saves the id to the INI file before storing it; code that writes
			// _currentTodoListId directly, such as Handle_Load and reloadCurrentTodoListPointer,
			// does not save it.
			set
			{
				My.Settings.Ini.Write("General", "todolist", value);
				this._currentTodoListId = value;
			}
		}

		public string ApplicationVersion
		{
			get {
				String version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
				// Drops the last dot-separated part, so a four-part version keeps only its first
				// three parts.
				version = version.Substring(0, version.LastIndexOf("."));
				return version;
			}
		}



		private void todoListMenuItem_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem menu = (ToolStripMenuItem)sender;
			TodoList todoList = (TodoList)menu.Tag;
			
			this.removeRadioIconFromTodoListMenu();
			menu.Image = this.ilResources.Images[0];

			this.CurrentTodoListId = todoList.id;
			// The id is saved and stored first so the model sees the new list when it handles the
			// change.
			Model.OnTodoListChanged();

			tsShowStickyNotes.Checked = true;

			// Keeps the selection in an open lists window in step with the menu.
			if (FormToDoLists.Instance != null)
			{
				FormToDoLists.Instance.selectTodoList(todoList);
			}
		}

		public void reloadCurrentTodoListPointer()
		{
			// Falls back to the first list without saving it to the INI file, then reloads an open
			// lists window.
			this._currentTodoListId = Database.Instance.findFirstTodoList().id;
			if (FormToDoLists.Instance != null)
			{
				FormToDoLists.Instance.loadTodoLists();
			}
		}

		public void reloadTodoListsInMenu()
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(delegate { reloadTodoListsInMenu(); }));
				return;
			}

			// Rebuilds the submenu from the database; addTodoListToMenu puts the mark on the
			// current list again.
			this.tsmSwitchTodoList.DropDownItems.Clear();
			List<TodoList> todoLists = Database.Instance.getAllTodoLists();

			foreach (TodoList todoList in todoLists)
			{
				addTodoListToMenu(todoList);
			}
		}

		public void addTodoListToMenu(TodoList todoList)
		{
			Image img = null;
			// When this is the current list, marks already placed on earlier items are cleared, so
			// only one item carries the mark.
			if (CurrentTodoListId == todoList.id)
			{
				this.removeRadioIconFromTodoListMenu();
				img = this.ilResources.Images[0];
			}
			ToolStripMenuItem tsMenu = new ToolStripMenuItem(todoList.name, img, new EventHandler(todoListMenuItem_Click));
			tsMenu.Tag = todoList;
			// The id string is the key that IndexOfKey uses in the edit, delete and check methods.
			tsMenu.Name = todoList.id.ToString();
			this.tsmSwitchTodoList.DropDownItems.Add(tsMenu);
		}

		public void editTodoListInMenu(TodoList todoList)
		{
			// Looks up the item by the id key set in addTodoListToMenu and updates its text and
			// stored list.
			ToolStripItem item = this.tsmSwitchTodoList.DropDownItems[this.tsmSwitchTodoList.DropDownItems.IndexOfKey(todoList.id.ToString())];
			item.Text = todoList.name;
			item.Tag = todoList;
		}

		public void deleteTodoListFromMenu(TodoList todoList)
		{
			// Removes the item whose key is the list's id.
			this.tsmSwitchTodoList.DropDownItems.RemoveAt(this.tsmSwitchTodoList.DropDownItems.IndexOfKey(todoList.id.ToString()));
		}

		public void checkTodoListInMenu(TodoList todoList)
		{
			removeRadioIconFromTodoListMenu();
			int index = this.tsmSwitchTodoList.DropDownItems.IndexOfKey(todoList.id.ToString());
			// IndexOfKey returns -1 for an unknown id, and this check then leaves every item
			// unmarked.
			if (index >= 0 && this.tsmSwitchTodoList.DropDownItems.Count > index)
			{
				ToolStripItem item = this.tsmSwitchTodoList.DropDownItems[index];
				item.Image = this.ilResources.Images[0];
			}
		}

		private void removeRadioIconFromTodoListMenu()
		{
			for (int i = 0; i < this.tsmSwitchTodoList.DropDownItems.Count; i++)
			{
				// Clears the mark from every item in the submenu.
				this.tsmSwitchTodoList.DropDownItems[i].Image = null;
			}
		}
		#endregion

		//------------------------------------------------------------------------------------------------
		// uxScreenChangedTimer_Tick
		//------------------------------------------------------------------------------------------------
		private void uxScreenChangedTimer_Tick(object sender, EventArgs e)
		{
			OnDisplaySettingsChanged();
		}

		//------------------------------------------------------------------------------------------------
		// OnDisplaySettingsChanged
		//------------------------------------------------------------------------------------------------
		private void OnDisplaySettingsChanged()
		{
			// Turned off first so each armed timer leads to one check.
			uxScreenChangedTimer.Enabled = false;

			// Only an actual layout change renews the stored layout and moves the notes.
			if (ScreenConfiguration.IsChanged)
			{
				ScreenConfiguration.Renew();

				Model.RefreshLeavesPosition();
			}
		}

	}
}
