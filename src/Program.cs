using System;
using System.IO;
using System.Windows.Forms;
using Tellenia.DeskList.Data;

namespace Tellenia.DeskList
{
    static class Program
    {
        /// <summary>
        /// The start: the settings folder, the database in it, then the tray form.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Directory.CreateDirectory(FormMain.AppPath);
            Database.Instance.connect("tasks.db", FormMain.AppPath);
            Application.Run(new FormMain(new FordaModel(Database.Instance)));
        }
    }
}
