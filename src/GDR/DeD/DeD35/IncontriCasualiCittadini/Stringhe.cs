/*
 * Keeps every user-visible label as a static property with an Italian default. Each language is
 * stored as one text file in the cTraduzioni folder from the base class. Carica reads the file for
 * a language, or calls Salva to write it from the current values when it is missing. It then
 * assigns the lines back in order. Salva and Carica must keep the same nine-line order.
 */
using Zalmevo.Files;
using System.Text;

namespace Zalmevo.GDR.DeD.DeD35.IncontriCasualiCittadini
{
    internal class Stringhe : TraduzioniBase
    {
        /// <summary>
        /// These defaults are used until Carica runs, and Salva writes them when a language file is
        /// created.
        /// </summary>
        internal static string sInsediamento { get; private set; } = "Insediamento";
        internal static string sQuartiere { get; private set; } = "Quartiere";
        internal static string sTira { get; private set; } = "Tira";
        internal static string sIncontriCasualiCittadini { get; private set; } = "Incontri casuali cittadini";
        internal static string sCercaAzione { get; private set; } = "In cerca d'azione?";
        internal static string sLivelloMedio { get; private set; } = "Livello medio party";
        internal static string sParticolarmenteFamosi { get; private set; } = "Particolarmente famosi?";
        /// <summary>
        /// Each array holds three options, written on one line joined by Etichette.cSlash[2]. Their
        /// positions give the false, null and true meanings used in Settaggio.
        /// </summary>
        internal static string[] sAzione { get; private set; } = new string[] { "In disparte", "Indifferente", "In cerca d'azione" };
        internal static string[] sFamosi { get; private set; } = new string[] { "No","Non particolarmente","Sì" };
        public static myFile Salva(string lingua = eItaliano)
        {
            // A null or empty language falls back to the constant eItaliano.
            if (string.IsNullOrEmpty(lingua)) { lingua = eItaliano; }
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(sInsediamento);
            sb.AppendLine(sQuartiere);
            sb.AppendLine(sTira);
            sb.AppendLine(sIncontriCasualiCittadini);
            sb.AppendLine(sCercaAzione);
            sb.AppendLine(sLivelloMedio);
            sb.AppendLine(sParticolarmenteFamosi);
            sb.AppendLine(sAzione[0] + Etichette.cSlash[2].ToString() + sAzione[1] + Etichette.cSlash[2].ToString() + sAzione[2]);
            // The last line uses Append rather than AppendLine, so the file ends without an empty
            // line.
            sb.Append(sFamosi[0] + Etichette.cSlash[2].ToString() + sFamosi[1] + Etichette.cSlash[2].ToString() + sFamosi[2]);
            // The file name is the language with the txt extension. The new myFile is returned so
            // that Carica can read it at once.
            return cTraduzioni.AggiungiFile(lingua, "txt", sb.ToString());
        }

        public static void Carica(string lingua = eItaliano)
        {
            if (string.IsNullOrEmpty(lingua)) { lingua = eItaliano; }
            myFile current;
            // Builds the same folder and logical file name that Salva uses through AggiungiFile.
            if (!myFile.Esiste(cTraduzioni.Percorso + myFile.getNomeLogico(lingua, "txt"), out current))
            {
                current = Salva(lingua);
            }
            string[] tmp = current.ContenutoMultilinea;
            int i = -1;
            sInsediamento = tmp[++i];
            sQuartiere = tmp[++i];
            sTira = tmp[++i];
            sIncontriCasualiCittadini = tmp[++i];
            sCercaAzione = tmp[++i];
            sLivelloMedio = tmp[++i];
            sParticolarmenteFamosi = tmp[++i];
            // Splits on the same separator Salva joined with. An option whose text contains that
            // character gives extra elements.
            sAzione = tmp[++i].Split(Etichette.cSlash[2]);
            sFamosi = tmp[++i].Split(Etichette.cSlash[2]);
        }
    }
}
