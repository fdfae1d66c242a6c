using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Text;
using Zalmevo.Percorsi;

namespace Zalmevo.Files
{
    /// <summary>
    /// Wrapper over a DirectoryInfo. Most properties query the file system again on every read, so
    /// their values can change between calls.
    /// </summary>
    public class Cartella
    {
        internal DirectoryInfo Informazioni { get; private set; }
        public DirectorySecurity Sicurezza { get { return Directory.GetAccessControl(Percorso.ToString()); } }
        public string Nome { get  { return Informazioni.Name; } }
        /// <summary>
        /// A root folder gives a Percorso made only from its drive letter. Any other folder is
        /// rebuilt from its drive and from the names that follow the root, split on cSlash[0].
        /// </summary>
        public Percorso Percorso { get  {
                                        if (Padre == null)
                                        {
                                            if (isRoot)
                                            {
                                                return new Percorso(Nome[0]);
                                            } else { throw new DirectoryNotFoundException(); }
                                        }
                                        char driver = Informazioni.Root.Name[0];
                                        string[] nomi = Informazioni.FullName.Substring(Root.Nome.Length).Split(Etichette.cSlash[0]);
                                        return new Percorso(driver, nomi, string.Empty, string.Empty, Etichette.cSlash[0]);
                                    } }
        public bool Esiste { get { return Directory.Exists(Percorso.ToString()); } }
        /// <summary>
        /// A folder counts as root when its name equals the name of its own root.
        /// </summary>
        public bool isRoot { get { return Informazioni.Root.Name == Nome; } }
        public static Cartella Applicazione { get { return new Cartella(AppDomain.CurrentDomain.BaseDirectory); } }
        public Cartella Root { get { return new Cartella(Informazioni.Root.FullName); } }
        public Cartella Padre { get  {
                                        if (isRoot) { return null; } else { return new Cartella(Informazioni.Parent.FullName); }
                                    } }
        /// <summary>
        /// Lists only direct subfolders and creates a new Cartella for each one.
        /// </summary>
        public Cartella[] Figlie {  get {   List<Cartella> tmp = new List<Cartella>();
                                            foreach(DirectoryInfo t in Informazioni.GetDirectories())
                                            {
                                                tmp.Add(new Cartella(t));
                                            }
                                            return tmp.ToArray();
                                        } }
        public int NumeroCartelle { get { return Figlie.Length; } }
        public myFile[] Files { get {   List<myFile> tmp = new List<myFile>();
                                        foreach (FileInfo f in Informazioni.GetFiles())
                                        {
                                            tmp.Add(new myFile(f));
                                        }
                                        return tmp.ToArray();
                                    } }
        public int NumeroFiles { get { return this.Files.Length; } }

        /// <summary>
        /// Enumerates both files and subfolders again on every read.
        /// </summary>
        public int NumeroElementi { get { return NumeroFiles + NumeroCartelle; } }

        /// <summary>Costruttore per cartella</summary>
        /// <param name="percorso">Il percorso della cartella - pseudo o normale</param>
        /// <exception cref="ArgumentNullException">Se passa null</exception>
        /// <exception cref="InvalidPathException">Se il percorso non è corretto</exception>
        /// <exception cref="DirectoryNotFoundException">Se la cartella non esiste</exception>
        public Cartella(string percorso)
        {
            // Every constructor checks both the syntax and the existence of the path, so a
            // Cartella is only ever built for a folder that existed at that moment.
            if (string.IsNullOrEmpty(percorso))  throw new ArgumentNullException(nameof(percorso));
            if (!Percorso.isPercorso(percorso, out Percorso cartella)) throw new InvalidPathException(nameof(percorso));
            if (!Directory.Exists(cartella.ToString())) throw new DirectoryNotFoundException();
            Informazioni = new DirectoryInfo(cartella.ToString());
        }
        /// <summary>Costruttore per cartella</summary>
        /// <param name="percorso">Il percorso della cartella</param>
        /// <exception cref="ArgumentNullException">Se passa null</exception>
        /// <exception cref="InvalidPathException">Se il percorso non è corretto</exception>
        /// <exception cref="DirectoryNotFoundException">Se la cartella non esiste</exception>
        public Cartella(Percorso percorso) : this(percorso.ToString()) { }
        /// <summary>Costruttore per cartella passot</summary>
        /// <param name="cartella">La cartella informazioni</param>
        /// <exception cref="ArgumentNullException">Se passa null</exception>
        /// <exception cref="DirectoryNotFoundException">Se la cartella non esiste</exception>
        /// <exception cref="InvalidPathException">Se il percorso non è corretto</exception>
        public Cartella(DirectoryInfo cartella)
        {
            if (cartella == null) throw new ArgumentNullException(nameof(cartella));
            if (!Percorso.isPercorso(cartella.FullName, out Percorso percorso)) throw new InvalidPathException(nameof(cartella));
            if (!Directory.Exists(percorso.ToString())) throw new DirectoryNotFoundException();
            Informazioni = cartella;
        }
        static public string getPercorsoCartella(string percorso)
        {
            // Returns the path up to and including its last cSlash[0]. For example, "X\a\b\f.txt"
            // gives "X\a\b\". A path that ends with the separator is returned unchanged.
            if (string.IsNullOrEmpty(percorso)) throw new ArgumentNullException(nameof(percorso));
            if (!Percorso.isPercorso(percorso)) throw new InvalidException(nameof(percorso), nameof(percorso));
            percorso = percorso.Substring(0, percorso.LastIndexOf(Etichette.cSlash[0]) + 1);
            return percorso;
        }
        /// <summary>Static per la creazione della cartella</summary>
        /// <param name="percorso">Il percorso completo da creare</param>
        /// <exception cref="ArgumentNullException">Se il percorso passato è nullo</exception>
        /// <exception cref="PathNotFoundException">Se il percorso non è interno</exception>
        static public Cartella Crea(string percorso)
        {
            if (string.IsNullOrEmpty(percorso)) throw new ArgumentNullException(nameof(percorso));
            // Only paths that Percorso.isInterno accepts are created. Anything else throws
            // PathNotFoundException.
            if (Percorso.isInterno(percorso, string.Empty))
            {
                percorso = getPercorsoCartella(percorso);
                if (!Directory.Exists(percorso))
                {
                    if (percorso.Contains(Etichette.cSlash[0]))
                    {
                        // The parent part is created first through recursion, before the last
                        // level.
                        string pseudo = percorso.Substring(0, percorso.LastIndexOf(Etichette.cSlash[0]) -1);
                        Crea(pseudo);
                    }
                    Directory.CreateDirectory(percorso);
                }
                // The folder exists at this point, so the constructor's existence check passes.
                return new Cartella(percorso);
            } else { throw new PathNotFoundException(nameof(percorso)); }
        }
        /// <summary>Statica per la creazione della cartella</summary>
        /// <param name="percorso">Il percorso da creare</param>
        /// <exception cref="ArgumentNullException">Se il percosro è null</exception>
        /// <exception cref="PathNotFoundException">Se il percorso non è interno</exception>
        static public Cartella Crea(Percorso percorso) => Crea(percorso.ToString());
        /// <summary>Aggiunge una cartella figlia</summary>
        /// <param name="nome">Il nome della cartella da aggiungere</param>
        /// <exception cref="ArgumentNullException">Se il nome è nullo</exception>
        public Cartella AggiungiFiglia(string nome)
        {
            if (string.IsNullOrEmpty(nome)) throw new ArgumentNullException(nameof(nome));
            // The trailing separator matters: without it, getPercorsoCartella inside Crea would
            // cut off the new folder's name.
            return Crea(Percorso.ToString() + nome + Percorso.Separatore);
        }
        /// <summary>Aggiunto per aggiungere un file alla cartella</summary>
        /// <param name="nome">Il nome (logico se estensione passata) del file</param>
        /// <param name="estensione">L'estensione se è passato nome non logico completo</param>
        /// <param name="contenuto">Il contenuto del file da aggiungere</param>
        /// <param name="nuovo">Se true e il file esiste viene creato un nomefile_2.estensione</param>
        /// <exception cref="ArgumentNullException">Il nome è null.</exception>
        /// <exception cref="InvalidFileException">Se il file non è corretto.</exception>
        /// <returns>myFile appena creato</returns>
        public myFile AggiungiFile(string nome, string estensione, string contenuto, bool nuovo = false)
        {
            if (string.IsNullOrEmpty(nome)) throw new ArgumentNullException(nameof(nome));
            // When an extension is given, the name is turned into its logical form first. Without
            // one, nome must already include its extension.
            if (!string.IsNullOrEmpty(estensione)) nome = myFile.getNomeLogico(nome, estensione);
            return myFile.Crea(Percorso.ToString() + nome, contenuto, nuovo);
        }
        /// <summary>Aggiunto per aggiungere un file alla cartella</summary>
        /// <param name="nome">Il nome (logico se estensione passata) del file</param>
        /// <param name="estensione">L'estensione se è passato nome non logico completo</param>
        /// <param name="contenuto">Il contenuto del file da aggiungere</param>
        /// <param name="nuovo">Se true e il file esiste viene creato un nomefile_2.estensione</param>
        /// <exception cref="ArgumentNullException">Il nome è null.</exception>
        /// <exception cref="InvalidFileException">Se il file non è corretto.</exception>
        /// <returns>myFile appena creato</returns>
        public myFile AggiungiFile(string nome, string estensione, string[] contenuto, bool nuovo = false)
        {
            if (string.IsNullOrEmpty(nome)) throw new ArgumentNullException(nameof(nome));
            if (!string.IsNullOrEmpty(estensione)) nome = myFile.getNomeLogico(nome, estensione);
            return myFile.Crea(Percorso.ToString() + nome, contenuto, nuovo);
        }
        /// <summary>Aggiunto per aggiungere un file alla cartella</summary>
        /// <param name="nome">Il nome (logico se estensione passata) del file</param>
        /// <param name="estensione">L'estensione se è passato nome non logico completo</param>
        /// <param name="contenuto">Il contenuto del file da aggiungere</param>
        /// <param name="nuovo">Se true e il file esiste viene creato un nomefile_2.estensione</param>
        /// <exception cref="ArgumentNullException">Il nome è null.</exception>
        /// <exception cref="InvalidFileException">Se il file non è corretto.</exception>
        /// <returns>myFile appena creato</returns>
        public myFile AggiungiFile(string nome, string estensione, byte[] contenuto, bool nuovo = false)
        {
            if (string.IsNullOrEmpty(nome)) throw new ArgumentNullException(nameof(nome));
            if (!string.IsNullOrEmpty(estensione)) nome = myFile.getNomeLogico(nome, estensione);
            return myFile.Crea(Percorso.ToString() + nome, contenuto, nuovo);
        }
        /// <summary>Per la copia</summary>
        /// <param name="percorso">Il percorso di destinazione della copia</param>
        /// <returns>Copia della cartella</returns>
        /// <exception cref="ArgumentNullException">Nel caso in cui il percorso sia null</exception>
        /// <exception cref="InvalidPathException">Il percorso non è valido</exception>
        /// <exception cref="DirectoryAlreadyExistException">La cartella esiste già</exception>
        public Cartella Copia(string percorso)
        {
            if (!Percorso.isPercorso(percorso, out Percorso dest)) throw new InvalidPathException(nameof(percorso));
            return Copia(dest);
        }
        /// <summary>Per la copia</summary>
        /// <param name="percorso">Il percorso di destinazione della copia</param>
        /// <returns>Copia della cartella</returns>
        /// <exception cref="ArgumentNullException">Nel caso in cui il percorso sia null</exception>
        /// <exception cref="DirectoryAlreadyExistException">La cartella esiste già</exception>
        public Cartella Copia(Percorso percorso)
        {
            if (percorso == null) throw new ArgumentNullException(nameof(percorso));
            // Copying never merges into a folder that already exists.
            if (Directory.Exists(percorso.ToString())) throw new DirectoryAlreadyExistException(nameof(percorso));
            Cartella copia = Crea(percorso);
            foreach (Cartella f in Figlie)
            {
                // Each subfolder is copied recursively. The trailing separator keeps its name when
                // Crea trims the path.
                f.Copia(copia.Percorso + f.Nome + copia.Percorso.Separatore);
            }
            foreach (myFile f in this.Files)
            {
                f.Copia(copia.Percorso + f.NomeLogico);
            }
            return copia;
        }
        /// <summary>Sposata</summary>
        /// <param name="percorso">Il percorso di destinazione per lo spostamento</param>
        /// <exception cref="ArgumentNullException">Se il percorso è null</exception>
        /// <exception cref="InvalidPathException">Se il percorso non è valido</exception>
        /// <exception cref="DirectoryAlreadyExistException">Se la cartella esiste già</exception>
        public void Sposta(string percorso)
        {
            if (!Percorso.isPercorso(percorso)) throw new InvalidPathException(nameof(percorso));
            if (Directory.Exists(percorso)) throw new DirectoryAlreadyExistException(nameof(percorso));
            // Informazioni is replaced after the move, so the later path-based properties point to
            // the new place.
            Directory.Move(Percorso.ToString(), percorso);
            Informazioni = new DirectoryInfo(percorso);
        }
        /// <summary>Sposata</summary>
        /// <param name="percorso">Il percorso di destinazione per lo spostamento</param>
        /// <exception cref="ArgumentNullException">Se il percorso è null</exception>
        /// <exception cref="DirectoryAlreadyExistException">Se la cartella esiste già</exception>
        public void Sposta(Percorso percorso) => Sposta(percorso.ToString());
        /// <summary>Unisce cartella con la corrente</summary>
        /// <param name="cartella">La cartella da voler unire alla corrente</param>
        /// <exception cref="ArgumentNullException">Se la cartella informazioni è null</exception>
        public void Unisci(DirectoryInfo cartella)
        {
            if (cartella == null) throw new ArgumentNullException(nameof(cartella));
            // Subfolders and files of the given folder are copied into this one, and the source is
            // then deleted.
            foreach(DirectoryInfo c in cartella.GetDirectories())
            {
                // The trailing separator keeps the subfolder's name when Crea trims the path.
                new Cartella(c.FullName).Copia(Percorso.ToString() + c.Name + Percorso.Separatore);
            }
            foreach(FileInfo f in cartella.GetFiles())
            {
                new myFile(f.FullName).Copia(this.Percorso.ToString() + Etichette.cSlash[0].ToString() + f.Name);
            }
            cartella.Delete(true);
            // A fresh DirectoryInfo is made so that the cached information reflects the merged
            // content.
            Informazioni = new DirectoryInfo(Informazioni.FullName);
        }
        /// <summary>Unisce cartella con la corrente</summary>
        /// <param name="cartella">La cartella da voler unire alla corrente</param>
        /// <exception cref="ArgumentNullException">Se la cartella è null</exception>
        public void Unisci(Cartella cartella)
        {
            if (cartella == null) throw new ArgumentNullException(nameof(cartella));
            Unisci(cartella.Informazioni);
        }
        /// <summary>Cancellata la cartella e tutto il suo contenuto</summary>
        public void Cancella()
        {
            // Directory.Delete without the recursive flag needs an empty folder, so the folder is
            // emptied first.
            if (NumeroElementi > 0) Pulisci();
            Directory.Delete(Percorso.ToString());
        }
        /// <summary>Pulisce la cartella di tutti i file e figlie</summary>
        public void Pulisci()
        {
            if (NumeroElementi > 0)
            {
                // Files go first, then each subfolder is removed through Cancella, which empties
                // it recursively.
                foreach(myFile f in this.Files) { f.Cancella(); }
                foreach(Cartella f in this.Figlie) { f.Cancella(); }
            }
        }
        /// <summary>
        /// A missing folder returns false instead of throwing. A null percorso still throws.
        /// </summary>
        static public bool Esistente(Percorso percorso, out Cartella cartella)
        {
            cartella = null;
            if (percorso == null) throw new ArgumentNullException(nameof(percorso));
            if(Directory.Exists(percorso.ToString()))
            {
                cartella = new Cartella(percorso);
                return true;
            } else { return false; }
        }
        static public bool Esistente(string percorso, out Cartella cartella)
        {
            cartella = null;
            if (string.IsNullOrEmpty(percorso)) throw new ArgumentNullException(nameof(percorso));
            if (!Percorso.isPercorso(percorso, out Percorso pseudo)) throw new InvalidPathException(nameof(percorso));
            return Esistente(pseudo, out cartella);
        }
        public string Stampa()
        {
            // Output is the name and path on the first line. Then come lines for subfolders and
            // files if there are any, each list joined by cSlash[2].
            StringBuilder sb = new StringBuilder($"{Nome}{Etichette.cPunti[1].ToString()}{Percorso?.ToString()}");
            Cartella[] cMylist = this.Figlie;
            int nCMyList = cMylist.Length;
            if (nCMyList > 0)
            {
                sb.AppendLine();
                sb.Append($"{Etichette.sDirectory[1]}{Etichette.cPunti[1].ToString()}");
                for (int i = 0; i < nCMyList; i++)
                {
                    sb.Append(cMylist[i].Nome);
                    if (i < nCMyList - 1) { sb.Append(Etichette.cSlash[2]); }
                }
            }
            myFile[] a = this.Files;
            int n = a.Length;
            if (n > 0)
            {
                sb.AppendLine();
                sb.Append($"{Etichette.sFile[1]}{Etichette.cPunti[1].ToString()}");

                for (int i = 0; i < n; i++)
                {
                    sb.Append(a[i].NomeLogico);
                    if (i < n - 1) { sb.Append(Etichette.cSlash[2]); }
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// Trasforma da istanza a stringa
        /// </summary>
        /// <returns>Una stringa del nome</returns>
        public override string ToString() => Nome;
        /// <summary>
        /// Per verificare se è uguale ad un altra istanza
        /// </summary>
        /// <param name="cartella">L'istanza diversa</param>
        /// <returns>True se ha lo stesso percorso</returns>
        public override bool Equals(object cartella)
        {
            // Only objects of exactly the type Cartella can be equal, so subclasses never are.
            // Equality compares Percorso, not the name.
            if(cartella != null) { if(cartella.GetType() == typeof(Cartella)) { if (this.Percorso.Equals(((Cartella)cartella).Percorso)) { return true; } } }
            return false;
        }
        /// <summary>
        /// Ottiene hash
        /// </summary>
        /// <returns>Un int</returns>
        public override int GetHashCode() => Percorso.GetHashCode();
    }
    public class DirectoryAlreadyExistException : ArgumentException
    {
        public DirectoryAlreadyExistException(string paramName) : base(Etichette.sDirectory[0] + " already exist " + "In".ToLower() + " " + "This".ToLower() + " " + Etichette.sPath[0].ToLower() + Etichette.cPunti[0].ToString(), paramName) { }
    }
}
