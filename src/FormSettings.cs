/*
 * Reads settings from the INI store and the proxy section into the controls on Load, lets the user
 * change hotkeys, fonts and backgrounds through modal child dialogs, and on OK writes everything
 * back. OK also rewrites the current user's Run registry value for autostart, starts or stops
 * autosync, and asks the model to reapply the theme and reposition notes when relevant values
 * changed. ShowSingleton creates a form only while the static Instance is null; Handle_Load sets
 * Instance and Handle_FormClosed clears it. The theme picker and the custom-theme checkbox update
 * each other, using the picker's Tag as a re-entry flag.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using Tellenia.DeskList.Themes;

namespace Tellenia.DeskList
{
	internal partial class FormSettings : Form
	{
		/// <summary>
		/// Set to true when a font or background dialog returns OK, or when OK finds that opacity,
		/// theme, height or button flags differ. Nothing here resets it, so once true it stays true
		/// for this form.
		/// </summary>
		bool themeChanged;

		/// <summary>
		/// Null when no settings form has loaded or after the loaded one closed.
		/// </summary>
		public static FormSettings Instance;

		/// <summary>
		/// Used after OK to fix sort order, apply the theme and reposition notes, and passed to the
		/// sync call.
		/// </summary>
		FordaModel Model;

		/// <summary>
		/// Gets the SelectedTheme within the uxThemePicker
		/// </summary>
		Theme SelectedTheme {
			get { return (Theme)uxThemePicker.SelectedItem; }
			set { uxThemePicker.SelectedItem = value; }
		}

		public FormSettings(FordaModel model)
		{
			Model = model;
			InitializeComponent();
		}

		/// <summary>
		/// Creates a Singleton from this form so that multiple instances of the form are not shown.
		/// </summary>
		public static void ShowSingleton(FordaModel model)
		{
			// The new form is not stored here; it becomes Instance only when its Load handler
			// runs.
			if (Instance == null) new FormSettings(model).Show();
			else Instance.Activate();
		}

		/// <summary>
		/// Builds the text from section "Hotkey_act" plus index, adding modifiers in the fixed
		/// order Shift, Ctrl, Win, Alt and then the upper-cased key; for example mod2 and mod4 set
		/// with ch "d" gives "Ctrl + Alt + D", and use false gives "(none)".
		/// </summary>
		string GetFriendlyHotkeyName(int index)
		{
			string name = "";
			string section = "Hotkey_act" + index;
			if (My.Settings.Ini.Read<bool>(section, "use"))
			{
				// construct the name
                if (My.Settings.Ini.Read<bool>(section, "mod1")) name += "Shift + ";
                if (My.Settings.Ini.Read<bool>(section, "mod2")) name += "Ctrl + ";
                if (My.Settings.Ini.Read<bool>(section, "mod3")) name += "Win + ";
                if (My.Settings.Ini.Read<bool>(section, "mod4")) name += "Alt + ";
				name += My.Settings.Ini.Read(section, "ch").ToUpper();
			}
			else
			{
				name = "(none)";
			}
			return name;
		}

		void RefreshHotkeyGrid()
		{
			// Row 0 and row 1 correspond to Hotkey_act0 and Hotkey_act1; the grid holds exactly
			// the two rows added by the designer.
			uxHotkeyGrid.Items[0].SubItems[1].Text = GetFriendlyHotkeyName(0);
			uxHotkeyGrid.Items[1].SubItems[1].Text = GetFriendlyHotkeyName(1);
		}

		void Handle_Load(object sender, EventArgs e)
		{
			try
			{
				var themes = ThemeManager.Instance.GetAvailableThemes();
				uxThemePicker.Items.Clear();
				uxThemePicker.DisplayMember = "Name";
				foreach (Theme t in themes) uxThemePicker.Items.Add(t);
				// Selecting the current theme raises SelectedIndexChanged, which sets the
				// custom-theme checkbox to match.
				uxThemePicker.SelectedItem = ThemeManager.Instance.CurrentTheme;
				uxCustomThemeGroup.Enabled = uxUseCustomTheme.Checked;

				uxLeafPlacing.DisplayMember = "Value";
				uxLeafPlacing.ValueMember = "Key";
				// Each item is displayed by Value and selected by Key, so SelectedValue below is
				// matched against the LeafPlacing key.
				uxLeafPlacing.DataSource = LeafPlacings.GetFriendlyNames();

				LeafPlacing lp = LeafPlacings.FromString(My.Settings.Ini.Read("General", "placing"));
				uxLeafPlacing.SelectedValue = lp;
				string queue = My.Settings.Ini.Read("General", "queue");
				// Any value other than "priority" leaves the checkbox at its unchecked designer
				// default.
				if (queue.Equals("priority")) uxSortByPriority.Checked = true;

				string stateAutoStart = My.Settings.Ini.Read("General", "start");
                // An unrecognised value leaves the checkbox at its current state.
                switch (stateAutoStart) {
                    case "never": uxStartOnWindowsStartup.Checked = false; break;
                    case "all":
                    case "current":
                        uxStartOnWindowsStartup.Checked = true; break;
                }

                uxEnableAutoSync.Checked = My.Settings.Ini.Read<bool>("General", "autosync");
                uxOpacity.Value = My.Settings.Ini.Read<decimal>("Appearance", "opacity");
                uxHeight.Value = My.Settings.Ini.Read<decimal>("Appearance", "height", uxHeight.Value);
                // Changing Checked raises uxUseCustomTheme_CheckedChanged with Tag null, which
                // moves the picker to the custom theme or to the saved theme name.
                uxUseCustomTheme.Checked = My.Settings.Ini.Read<bool>("Appearance", "uc");
                uxCustomThemeGroup.Enabled = uxUseCustomTheme.Checked;
                uxMarkAsDoneButton.Checked = My.Settings.Ini.Read<bool>("Appearance", "b_1");
                uxEditButton.Checked = My.Settings.Ini.Read<bool>("Appearance", "b_2");
                uxNoteButton.Checked = My.Settings.Ini.Read<bool>("Appearance", "b_3");

				bool hasAccount = SyncOnline.Instance.HasSyncAccount();
                // Exactly one of the two sync controls is shown: the autosync checkbox with an
                // account, the enable button without.
                uxEnableAutoSync.Visible = hasAccount;
                uxEnableSync.Visible = !hasAccount;

				RefreshHotkeyGrid();

				// Proxy
				Settings.ProxySection proxy = My.Settings.Proxy;
				uxProxyDetectProxyAutomatically.Checked = !proxy.UseCustomProxy;
				uxProxyCustomProxy.Checked = proxy.UseCustomProxy;
				uxProxyDisableAuthenticationPrompt.Checked = proxy.DisableAuthenticationPrompt;
				uxProxyHost.Text = proxy.CustomProxyHost;
				uxProxyPort.Text = proxy.CustomProxyPort.ToString();
				uxUseProxyAuthentication.Checked = proxy.CustomProxyRequiresAuthentication;
				// Called directly because setting Checked raises CheckedChanged only when the
				// value changes, so the username, password and domain boxes would otherwise keep
				// their designer Enabled state.
				uxUseProxyAuthentication_CheckedChanged(null, null); // enables/disables the other proxy auth controls
				uxProxyUsername.Text = proxy.CustomProxyUsername;
				uxProxyPassword.Text = proxy.CustomProxyPassword;
				uxProxyDomain.Text = proxy.CustomProxyDomain;
			}
			catch (Exception) { }

            // Reached even when loading threw, in which case the remaining controls keep their
            // designer defaults.
            Instance = this;
		}

		void Handle_FormClosed(object sender, FormClosedEventArgs e)
		{
			Instance = null;
		}

		/// <summary>
		/// Shows the same state that Handle_Load shows when an account exists.
		/// </summary>
		public void syncEnabled()
		{
            uxEnableAutoSync.Visible = true;
            uxEnableSync.Visible = false;
		}

		void EditHotkey()
		{
			if (uxHotkeyGrid.SelectedItems.Count == 0)
			{
				MessageBox.Show("Please choose a hotkey first.", "Edit Hotkey", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			int selectedIndex = uxHotkeyGrid.SelectedItems[0].Index;
			// Values are compared as strings to exactly "True", so any other spelling counts as
			// false.
			bool isUsed = My.Settings.Ini.Read("Hotkey_act" + selectedIndex, "use").Equals("True");
			bool mod1 = My.Settings.Ini.Read("Hotkey_act" + selectedIndex, "mod1").Equals("True");
			bool mod2 = My.Settings.Ini.Read("Hotkey_act" + selectedIndex, "mod2").Equals("True");
			bool mod3 = My.Settings.Ini.Read("Hotkey_act" + selectedIndex, "mod3").Equals("True");
			bool mod4 = My.Settings.Ini.Read("Hotkey_act" + selectedIndex, "mod4").Equals("True");
			string key = My.Settings.Ini.Read("Hotkey_act" + selectedIndex, "ch");
			
			// This form stays disabled while the modal hotkey dialog is open; afterwards the grid
			// is rebuilt from the INI whatever the dialog's result.
			Enabled = false;
			using (var fch = new FormEditHotkey(selectedIndex, isUsed, mod1, mod2, mod3, mod4, key)) 
			{
				fch.ShowDialog(this);
			}
			RefreshHotkeyGrid();
			Enabled = true;
		}

		/// <summary>
		/// Checks only the port, and only when a custom proxy is chosen. "8080" and "0" pass; "",
		/// "-1" and "80a" fail, switching to the Proxy tab and focusing the port box.
		/// </summary>
		bool Validate()
		{
			// ensure that form is in a valid state
			if (uxProxyCustomProxy.Checked && !Regex.IsMatch(uxProxyPort.Text, @"^\d+$"))
			{
				uxTabs.SelectedTab = uxTabProxy;
				ActiveControl = uxProxyPort;
				MessageBox.Show("Proxy port must be positive integer.");
				return false;
			}
			return true;
		}

		void uxOk_Click(object sender, EventArgs e)
		{
			if (!Validate())
				return;

			// The old placing is read before the new one is written so that a change can trigger a
			// layout refresh.
			LeafPlacing oldp = LeafPlacings.FromString(My.Settings.Ini.Read("General", "placing"));
			LeafPlacing lp = (LeafPlacing)uxLeafPlacing.SelectedValue;
			My.Settings.Ini.Write("General", "placing", LeafPlacings.ToString(lp));

			bool shouldRefreshLayout = oldp != lp;

			// Read before overwriting so that a switch from "standard" to priority can be detected
			// later.
			string oldq = My.Settings.Ini.Read("General", "queue");
			My.Settings.Ini.Write("General", "queue",
				uxSortByPriority.Checked ? "priority" : "standard");

			bool isAutoSync = uxEnableAutoSync.Checked;
            My.Settings.Ini.Write("General", "autosync", isAutoSync);
            if (isAutoSync) FormMain.Instance.startAutosync();
            else FormMain.Instance.stopAutosync();

            // save autostart (HKCU registry key)
            RegistryKey runReg = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(
				"Software\\Microsoft\\Windows\\CurrentVersion\\Run", true);
            // Any existing value is removed first and re-added only when the box is checked; an
            // "all" state from Load is saved back as "current".
            if (runReg.GetValue("To-Do DeskList") != null) runReg.DeleteValue("To-Do DeskList");
            string runAtWindowsStartup = Application.StartupPath + Path.DirectorySeparatorChar + "To-Do DeskList.exe";

            if (uxStartOnWindowsStartup.Checked == true)
            {
                My.Settings.Ini.Write("General", "start", "current");
                runReg.SetValue("To-Do DeskList", runAtWindowsStartup);
            }
            else {
                My.Settings.Ini.Write("General", "start", "never");
            }
            runReg.Close();

			Theme oldTheme = ThemeManager.Instance.CurrentTheme;
			decimal oldOpacity = My.Settings.Ini.Read<decimal>("Appearance", "opacity");
			decimal oldHeight = My.Settings.Ini.Read<decimal>("Appearance", "height");

			bool useCustomTheme = uxUseCustomTheme.Checked;
			My.Settings.Ini.Write("Appearance", "uc", useCustomTheme);
			// With the custom theme in use, the saved theme name is left unchanged.
			if (!useCustomTheme) My.Settings.Ini.Write("Appearance", "theme", SelectedTheme.Name);

			// Read after the theme setting is written, so the comparison uses whatever
			// CurrentTheme returns after that write.
			Theme newTheme = ThemeManager.Instance.CurrentTheme;
			decimal newOpacity = uxOpacity.Value;
			My.Settings.Ini.Write("Appearance", "opacity", newOpacity);
			decimal newHeight = uxHeight.Value;
			My.Settings.Ini.Write("Appearance", "height", newHeight);

			if (newOpacity != oldOpacity || !oldTheme.Equals(newTheme) || newHeight != oldHeight)
				themeChanged = true;

			bool old1, old2, old3;
			old1 = My.Settings.Ini.Read<bool>("Appearance", "b_1");
			old2 = My.Settings.Ini.Read<bool>("Appearance", "b_2");
			old3 = My.Settings.Ini.Read<bool>("Appearance", "b_3");
			bool b1 = uxMarkAsDoneButton.Checked;
			bool b2 = uxEditButton.Checked;
			bool b3 = uxNoteButton.Checked;
			My.Settings.Ini.Write("Appearance", "b_1", b1);
			My.Settings.Ini.Write("Appearance", "b_2", b2);
			My.Settings.Ini.Write("Appearance", "b_3", b3);
			if (b1 != old1 || b2 != old2 || b3 != old3) themeChanged = true;

			// save proxy
			Settings.ProxySection proxy = My.Settings.Proxy;
			proxy.UseCustomProxy = uxProxyCustomProxy.Checked;
			proxy.DisableAuthenticationPrompt = uxProxyDisableAuthenticationPrompt.Checked;
			proxy.CustomProxyHost = uxProxyHost.Text;
			proxy.CustomProxyPort = int.Parse(uxProxyPort.Text); // value is validated before
			proxy.CustomProxyRequiresAuthentication = uxUseProxyAuthentication.Checked;
			proxy.CustomProxyUsername = uxProxyUsername.Text;
			proxy.CustomProxyPassword = uxProxyPassword.Text;
			proxy.CustomProxyDomain = uxProxyDomain.Text;
			// Resets the default proxy state only when a custom proxy is chosen.
			if (proxy.UseCustomProxy) ProxyTransaction.ResetDefaultProxyState();

			DialogResult = DialogResult.OK;
			// Close runs before the model refresh below; FormClosed clears Instance, and this
			// handler then continues.
			Close();

			// apply theme in model if there have been changes etc.
			if (shouldRefreshLayout || themeChanged ||
				(oldq.Equals("standard") && uxSortByPriority.Checked))
			{
				// The database sort order is fixed only on a switch from standard to priority, not
				// the other way.
				if (oldq.Equals("standard") && uxSortByPriority.Checked)
					Model.FixSortOrderInDb();
				Model.ApplyTheme();
				Model.RefreshLeavesPosition();
			}
		}

		void uxCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		void uxHotkeyGrid_DoubleClick(object sender, EventArgs e)
		{
			EditHotkey();
		}

		void uxEditHotkeyButton_Click(object sender, EventArgs e)
		{
			EditHotkey();
		}

		void uxUserFont_Click(object sender, EventArgs e)
		{
			Enabled = false;
			using (var fch = new FormFontSettings()) {
				fch.ShowDialog(this);
				// Only marks the theme as changed; it is applied if the user later presses OK.
				if (fch.DialogResult == DialogResult.OK) themeChanged = true;
			}
			Enabled = true;
		}

        void uxUserBackground_Click(object sender, EventArgs e)
        {
            Enabled = false;
            using (var fch = new FormBgSettings()) {
                fch.ShowDialog(this);
                // Same as the font dialog: a changed background is applied only through OK.
                if (fch.DialogResult == DialogResult.OK) themeChanged = true;
            }
            Enabled = true;
        }

		void uxUseCustomTheme_CheckedChanged(object sender, EventArgs e)
		{
			// This runs even when the change came from the picker, so the group's Enabled state
			// always follows the checkbox.
			uxCustomThemeGroup.Enabled = uxUseCustomTheme.Checked;
			// This seems like a hack, but in somes cases, the CheckedChanged event is called *also* when the
			// ThemePicker's SelectedIndexChanged event is called. To prevent multiple handlings of the event,
			// we use the Tag here as a flag, because the uxThemePicker changes first. Set the Tag to empty again
			// if we want to set the checked state manually.
			if (uxThemePicker.Tag != null) return;

			// if user checks the box -> set the theme picker to show the custom theme
			if (uxUseCustomTheme.Checked) uxThemePicker.SelectedItem = ThemeManager.Instance.CustomTheme;
			else
			{
				// user wants a predefined theme (perhaps "custom" was chosen)
				string themeName = My.Settings.Ini.Read("Appearance", "theme");
				// Falls back to the theme name saved in the INI, not to the picker's previous
				// selection.
				uxThemePicker.SelectedItem = ThemeManager.Instance.GetThemeByName(themeName);
			}
		}

		/// <summary>
		/// Tag is non-null only during the assignment, so the CheckedChanged handler returns early
		/// instead of changing the picker again.
		/// </summary>
		void uxThemePicker_SelectedIndexChanged(object sender, EventArgs e)
		{
			// hack - see previous function.
			uxThemePicker.Tag = true;

			// check the custom theme box only if the "Custom" theme is selected
			uxUseCustomTheme.Checked = uxThemePicker.SelectedItem.Equals(ThemeManager.Instance.CustomTheme);
		
			// hack - see previous function
			uxThemePicker.Tag = null;
		}

		void uxLeafActionButton_Click(object sender, EventArgs e)
		{
			// Opens the click-action dialog modally, passing null, with no owner window.
			using (var fla = new FormLeafAction(null)) fla.ShowDialog();
		}

		void uxEnableSync_Click(object sender, EventArgs e)
		{
			// Passes this form and the model to the sync routine with all three flags false.
			SyncOnline.Instance.Sync(this, Model, false, false, false);
		}

		void uxProxyCustomProxy_CheckedChanged(object sender, EventArgs e)
		{
			// Host, port and authentication fields are editable only while a custom proxy is
			// chosen.
			uxProxyGroup.Enabled = uxProxyCustomProxy.Checked;
		}

		void uxUseProxyAuthentication_CheckedChanged(object sender, EventArgs e)
		{
			// The three credential boxes follow the authentication checkbox; their text is still
			// saved on OK when disabled.
			uxProxyUsername.Enabled = uxUseProxyAuthentication.Checked;
			uxProxyPassword.Enabled = uxUseProxyAuthentication.Checked;
			uxProxyDomain.Enabled = uxUseProxyAuthentication.Checked;
		}
	}
}
