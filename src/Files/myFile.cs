using System;
using System.IO;

namespace Zalmevo.Files
{
    /// <summary>
    /// Wrapper over a FileInfo.
    /// </summary>
    public class myFile
    {
        internal FileInfo Informazioni { get; private set; }
        /// <summary>Il nome del file con la sua estensione</summary>
        public string NomeLogico { get { return Informazioni.Name; } }
        /// <summary>Le righe del file, lette di nuovo a ogni accesso</summary>
        public string[] ContenutoMultilinea { get { return File.ReadAllLines(Informazioni.FullName); } }

        public myFile(FileInfo file)
        {
            if (file == null) throw new ArgumentNullException(nameof(file));
            Informazioni = file;
        }
        public myFile(string percorso)
        {
            if (string.IsNullOrEmpty(percorso)) throw new ArgumentNullException(nameof(percorso));
            Informazioni = new FileInfo(percorso);
        }
        /// <summary>Il nome logico: nome, cPunti[0] ed estensione</summary>
        static public string getNomeLogico(string nome, string estensione) => nome + Etichette.cPunti[0].ToString() + estensione;
        /// <summary>
        /// A missing file returns false instead of throwing.
        /// </summary>
        static public bool Esiste(string percorso, out myFile file)
        {
            file = null;
            if (!File.Exists(percorso)) return false;
            file = new myFile(percorso);
            return true;
        }
        /// <summary>
        /// The path the file is written to: when the file exists and nuovo is true, the first of
        /// nome_2.estensione, nome_3.estensione … that does not exist yet.
        /// </summary>
        static string getPercorsoLibero(string percorso, bool nuovo)
        {
            if (string.IsNullOrEmpty(percorso)) throw new ArgumentNullException(nameof(percorso));
            string tmp = percorso;
            for (int n = 2; nuovo && File.Exists(tmp); n++)
            {
                tmp = Path.Combine(Path.GetDirectoryName(percorso), Path.GetFileNameWithoutExtension(percorso) + Etichette.cTrattini[1].ToString() + n.ToString() + Path.GetExtension(percorso));
            }
            return tmp;
        }
        /// <summary>Scrive il testo (UTF-8); con nuovo un file esistente resta e ne viene scritto uno numerato</summary>
        static public myFile Crea(string percorso, string contenuto, bool nuovo)
        {
            percorso = getPercorsoLibero(percorso, nuovo);
            File.WriteAllText(percorso, contenuto);
            return new myFile(percorso);
        }
        /// <summary>Scrive le righe (UTF-8); con nuovo un file esistente resta e ne viene scritto uno numerato</summary>
        static public myFile Crea(string percorso, string[] contenuto, bool nuovo)
        {
            percorso = getPercorsoLibero(percorso, nuovo);
            File.WriteAllLines(percorso, contenuto);
            return new myFile(percorso);
        }
        /// <summary>Scrive i byte; con nuovo un file esistente resta e ne viene scritto uno numerato</summary>
        static public myFile Crea(string percorso, byte[] contenuto, bool nuovo)
        {
            percorso = getPercorsoLibero(percorso, nuovo);
            File.WriteAllBytes(percorso, contenuto);
            return new myFile(percorso);
        }
        /// <summary>Copia il file nel percorso dato</summary>
        public myFile Copia(string percorso) => new myFile(Informazioni.CopyTo(percorso));
        /// <summary>Cancella il file</summary>
        public void Cancella() => Informazioni.Delete();
    }
}
