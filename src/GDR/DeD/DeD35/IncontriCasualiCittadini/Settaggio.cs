/*
 * Holds the state shared with frmMain. One Insediamento instance takes the selected settlement
 * type and rolls the encounters. Two lookups turn the localized option labels into a flag that can
 * be false, null or true. Inizializza must run before the form exists, so that the labels are in
 * the loaded language.
 */
using System.Collections.Generic;
using Zalmevo.Files;

namespace Zalmevo.GDR.DeD.DeD35.IncontriCasualiCittadini
{
    internal class Settaggio : SettaggioBase
    {
        /// <summary>
        /// A single instance is reused for every roll. frmMain.Seleziona replaces its
        /// TipoInsediamento, and until then it holds the first entry of Insediamento.Tipo.Tipi.
        /// </summary>
        internal static readonly Insediamento iInsediamento = new Insediamento(
                                             string.Empty,
                                             Insediamento.Tipo.Tipi[0],
                                             null,
                                             string.Empty,
                                             null,
                                             -1,
                                             null,
                                             null,
                                             null,
                                             0);
        /// <summary>
        /// Rebuilt on every read from the current Stringhe.sAzione, so its keys follow the loaded
        /// language. Labels 0, 1 and 2 map to false, null and true. Fewer than three labels, or two
        /// equal labels, make this getter throw.
        /// </summary>
        internal static Dictionary<string, bool?> dAzione { get {
                                                            return new Dictionary<string, bool?>()
                                                                {
                                                                    { Stringhe.sAzione[0], false },
                                                                    { Stringhe.sAzione[1], null },
                                                                    { Stringhe.sAzione[2], true },
                                                                };
                                                        } }

        /// <summary>
        /// Same rules as dAzione, built from Stringhe.sFamosi.
        /// </summary>
        internal static Dictionary<string, bool?> dFamosi { get {
                                                            return new Dictionary<string, bool?>()
                                                                {
                                                                    { Stringhe.sFamosi[0], false },
                                                                    { Stringhe.sFamosi[1], null },
                                                                    { Stringhe.sFamosi[2], true },
                                                                };
                                                        } }

        internal static void Inizializza()
        {
            // Reads the Italian strings file and writes it first if it does not exist yet. Its
            // lines replace the compiled-in defaults in Stringhe.
            Stringhe.Carica("Italiano");
        }
    }
}
