namespace Zalmevo.Files
{
    /// <summary>
    /// Inherits the shared characters and adds the words used in the messages and in
    /// Cartella.Stampa, as singular and plural.
    /// </summary>
    public class Etichette : Zalmevo.Variabili.Etichette
    {
        public static readonly string[] sDirectory = { "Directory", "Directories" };
        public static readonly string[] sFile = { "File", "Files" };
        public static readonly string[] sPath = { "Path", "Paths" };
    }
}
