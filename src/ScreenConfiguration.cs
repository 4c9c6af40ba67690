using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Tellenia.DeskList
{
    /// <summary>
    /// Remembers the screens' layout, so a display change that keeps it moves no note.
    /// </summary>
    static class ScreenConfiguration
    {
        private static Rectangle[] layout = new Rectangle[0];

        public static void Renew()
        {
            layout = Current();
        }

        public static bool IsChanged
        {
            get { return !layout.SequenceEqual(Current()); }
        }

        private static Rectangle[] Current()
        {
            return Screen.AllScreens.SelectMany(s => new[] { s.Bounds, s.WorkingArea }).ToArray();
        }
    }
}
