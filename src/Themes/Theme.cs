using System;
using System.Drawing;

namespace Tellenia.DeskList.Themes
{
    /// <summary>
    /// The look of the sticky notes. Two themes are equal when their names are.
    /// </summary>
    class Theme
    {
        public Theme(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public bool UseFont { get; set; }

        public Font Font { get; set; }

        public bool UseBackgroundImage { get; set; }

        public Image BackgroundImage { get; set; }

        public bool UseForeColor { get; set; }

        public Color ForeColor { get; set; }

        public bool UseBackColor { get; set; }

        public Color BackColor { get; set; }

        /// <summary>
        /// From the opacity percent in the settings.
        /// </summary>
        public double Opacity
        {
            get { return My.Settings.Ini.Read<double>("Appearance", "opacity", 85) / 100; }
        }

        /// <summary>
        /// A paler shade of the colour, for the date line.
        /// </summary>
        public Color ShadeColor(Color color)
        {
            return Color.FromArgb(color.A, (color.R + 128) / 2, (color.G + 128) / 2, (color.B + 128) / 2);
        }

        public override bool Equals(object obj)
        {
            var theme = obj as Theme;
            return theme != null && theme.Name == Name;
        }

        public override int GetHashCode()
        {
            return Name.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
