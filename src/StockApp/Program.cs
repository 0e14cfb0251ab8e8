/*
 * Entry point: enables visual styles, ensures the database exists before any form uses it, then
 * runs the search window.
 */
using System;
using System.Windows.Forms;

namespace StockApp
{
    class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Database.CreateDatabaseIfNotExists();
            Application.Run(new form_Search());
        }
    }
}
