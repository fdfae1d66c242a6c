namespace Zalmevo.Files
{
    /// <summary>
    /// Base of a program's texts: the translation files stand in the folder "Traduzioni" beside
    /// the program.
    /// </summary>
    public class TraduzioniBase
    {
        protected const string eItaliano = "Italiano";
        const string eTraduzioni = "Traduzioni";

        /// <summary>
        /// The folder "Traduzioni" in the application's folder, made when it is missing.
        /// </summary>
        protected static Cartella cTraduzioni { get { return Cartella.Applicazione.AggiungiFiglia(eTraduzioni); } }
    }
}
