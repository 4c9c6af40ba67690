namespace Tellenia.DeskList
{
    /// <summary>
    /// Brings the settings file up to date with what this version reads.
    /// </summary>
    static class Updater
    {
        private static readonly string[,] Defaults = {
            { "General", "placing", "br" },
            { "General", "queue", "standard" },
            { "General", "clickaction", "ask" },
            { "General", "closeondbl", "False" },
            { "General", "start", "never" },
            { "General", "autosync", "True" },
            { "General", "syncasked", "False" },
            { "Appearance", "theme", "Light" },
            { "Appearance", "uc", "False" },
            { "Appearance", "opacity", "85" },
            { "Appearance", "height", "80" },
            { "Appearance", "b_1", "True" },
            { "Appearance", "b_2", "True" },
            { "Appearance", "b_3", "True" },
            { "Appearance", "background", "255,255,192" },
            { "Appearance", "ub", "False" },
            { "Appearance", "ub_ext", "" },
            { "Appearance", "font_name", "Trebuchet MS" },
            { "Appearance", "font_size", "8.25" },
            { "Appearance", "font_style", "0" },
            { "Appearance", "font_color", "0,0,0" },
            { "Hotkey_act0", "use", "True" },
            { "Hotkey_act0", "mod1", "False" },
            { "Hotkey_act0", "mod2", "True" },
            { "Hotkey_act0", "mod3", "False" },
            { "Hotkey_act0", "mod4", "True" },
            { "Hotkey_act0", "ch", "N" },
            { "Hotkey_act1", "use", "True" },
            { "Hotkey_act1", "mod1", "False" },
            { "Hotkey_act1", "mod2", "True" },
            { "Hotkey_act1", "mod3", "False" },
            { "Hotkey_act1", "mod4", "True" },
            { "Hotkey_act1", "ch", "S" },
            { "Proxy", "UseCustomProxy", "False" },
            { "Proxy", "DisableAuthenticationPrompt", "False" },
            { "Proxy", "CustomProxyHost", "" },
            { "Proxy", "CustomProxyPort", "8080" },
            { "Proxy", "CustomProxyRequiresAuthentication", "False" },
            { "Proxy", "CustomProxyUsername", "" },
            { "Proxy", "CustomProxyPassword", "" },
            { "Proxy", "CustomProxyDomain", "" },
        };

        /// <summary>
        /// Writes the default of every setting that is missing; stored values stay.
        /// </summary>
        public static void cummulative_update()
        {
            for (int i = 0; i < Defaults.GetLength(0); i++)
            {
                if (My.Settings.Ini.Read(Defaults[i, 0], Defaults[i, 1]) == null)
                {
                    My.Settings.Ini.Write(Defaults[i, 0], Defaults[i, 1], Defaults[i, 2]);
                }
            }
        }
    }
}
