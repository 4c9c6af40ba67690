using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Tellenia.DeskList.Properties;

namespace Tellenia.DeskList.Themes
{
    class ThemeManager
    {
        public const string CustomThemeName = "custom";

        private static readonly ThemeManager instance = new ThemeManager();

        private readonly List<Theme> predefined;
        private readonly Theme highlight;

        private ThemeManager()
        {
            predefined = new List<Theme> {
                Predefined("Dark", Resources.ThemeDark, Color.FromArgb(64, 64, 64), Color.White),
                Predefined("Light", Resources.ThemeLight, Color.FromArgb(255, 255, 225), Color.Black),
                Predefined("Sky", Resources.ThemeSky, Color.LightSkyBlue, Color.Navy),
            };
            highlight = Predefined("Highlight", Resources.ThemeHighlight, Color.Salmon, Color.Black);
        }

        public static ThemeManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// The custom theme, then the predefined ones, as the settings' picker lists them.
        /// </summary>
        public IList<Theme> GetAvailableThemes()
        {
            var themes = new List<Theme> { CustomTheme };
            themes.AddRange(predefined);
            return themes;
        }

        /// <summary>
        /// A predefined theme or the custom one; an unknown name gives the Light theme.
        /// </summary>
        public Theme GetThemeByName(string name)
        {
            if (name == CustomThemeName) return CustomTheme;
            return predefined.Find(t => t.Name == name) ?? predefined[1];
        }

        /// <summary>
        /// A reminder that comes due blinks in this theme.
        /// </summary>
        public Theme HighlightTheme
        {
            get { return highlight; }
        }

        public Theme CurrentTheme
        {
            get
            {
                if (My.Settings.Ini.Read("Appearance", "uc") == "True") return CustomTheme;
                return GetThemeByName(My.Settings.Ini.Read("Appearance", "theme"));
            }
        }

        /// <summary>
        /// Read anew from what FormBgSettings and FormFontSettings saved.
        /// </summary>
        public Theme CustomTheme
        {
            get
            {
                var theme = new Theme(CustomThemeName);
                theme.UseBackColor = true;
                theme.BackColor = ReadColor("background", Color.White);
                string image = FormMain.AppPath + Path.DirectorySeparatorChar + "current" + My.Settings.Ini.Read("Appearance", "ub_ext");
                if (My.Settings.Ini.Read("Appearance", "ub") == "True" && File.Exists(image))
                {
                    theme.UseBackgroundImage = true;
                    theme.BackgroundImage = Image.FromStream(new MemoryStream(File.ReadAllBytes(image)));
                }
                theme.UseFont = true;
                theme.Font = new Font(My.Settings.Ini.Read("Appearance", "font_name") ?? "Trebuchet MS",
                    My.Settings.Ini.Read<float>("Appearance", "font_size", 8.25f),
                    (FontStyle)My.Settings.Ini.Read<int>("Appearance", "font_style", 0));
                theme.UseForeColor = true;
                theme.ForeColor = ReadColor("font_color", Color.Black);
                return theme;
            }
        }

        private static Theme Predefined(string name, Image image, Color backColor, Color foreColor)
        {
            return new Theme(name) {
                UseBackgroundImage = true,
                BackgroundImage = image,
                UseBackColor = true,
                BackColor = backColor,
                UseForeColor = true,
                ForeColor = foreColor,
            };
        }

        /// <summary>
        /// An "R,G,B" setting.
        /// </summary>
        private static Color ReadColor(string key, Color defaultColor)
        {
            string[] rgb = (My.Settings.Ini.Read("Appearance", key) ?? "").Split(',');
            if (rgb.Length != 3) return defaultColor;
            return Color.FromArgb(int.Parse(rgb[0]), int.Parse(rgb[1]), int.Parse(rgb[2]));
        }
    }
}
