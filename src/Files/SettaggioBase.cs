using System;

namespace Zalmevo.Files
{
    /// <summary>
    /// Base of a program's settings.
    /// </summary>
    public class SettaggioBase
    {
        const string eErrore = "Errore";

        /// <summary>
        /// Writes the exception's full text (type, message, stack) to Errore.txt in the
        /// application's folder. With nuovo an earlier file stays and Errore_2.txt … is written.
        /// </summary>
        public static void SalvaErrore(Exception errore, bool nuovo)
        {
            Cartella.Applicazione.AggiungiFile(eErrore, "txt", errore.ToString(), nuovo);
        }
    }
}
