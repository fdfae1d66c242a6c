/*
 * Starts the program: it turns on visual styles, loads the localized strings through
 * Settaggio.Inizializza and runs frmMain. Any exception during start-up or the message loop goes
 * to Settaggio.SalvaErrore.
 */
using System;
using System.Windows.Forms;

namespace Zalmevo.GDR.DeD.DeD35.IncontriCasualiCittadini
{
    static class Program
    {
        /// <summary>
        /// Punto di ingresso principale dell'applicazione.
        /// </summary>
        [STAThread]
        static void Main()
        {
            try
            {

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                // Must run before frmMain is built, because the form reads Stringhe values in its
                // Load handler.
                Settaggio.Inizializza();

                Application.Run(new frmMain());
            }
            catch (Exception e)
            {
                Settaggio.SalvaErrore(e, true);
            }
        }
    }
}
