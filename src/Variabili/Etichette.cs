using System.IO;

namespace Zalmevo.Variabili
{
    /// <summary>
    /// Characters shared by the saved texts, the paths and the messages. Not static, so that
    /// another class can extend it with its own labels.
    /// </summary>
    public class Etichette
    {
        /// <summary>
        /// The file system's folder separator, the network separator, and the field separator of
        /// every saved text.
        /// </summary>
        public static readonly char[] cSlash = { Path.DirectorySeparatorChar, '/', '|' };
        public static readonly char[] cPunti = { '.', ':', ';', '?' };
        public static readonly char[] cPunteggiaturaExtra = { '!', '@', '$', '?', '#', '&' };
        /// <summary>'&gt;' marks a district line in a saved settlement.</summary>
        public static readonly char[] cUguaglianza = { '=', '<', '>' };
        public static readonly char[] cVirgole = { ',' };
        public static readonly char[] cTrattini = { '-', '_' };
        /// <summary>The two that start a network path.</summary>
        public const char cSeparatore = '/';
    }

    public static class Lista
    {
        /// <summary>True for null or for an array without elements.</summary>
        public static bool IsNullOrEmpty<T>(this T[] lista) => lista == null || lista.Length == 0;
    }
}
