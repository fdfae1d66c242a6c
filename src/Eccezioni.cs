/*
 * Argument exceptions whose messages are assembled from fixed English words joined by spaces and
 * closed with the first entry of Etichette.cPunti, so every message ends with the same mark.
 */
using System;
using Zalmevo.Variabili;

namespace Zalmevo
{
    public class InvalidException : ArgumentException
    {
        public InvalidException(string valore) : this(valore, null) { }
        /// <summary>
        /// InvalidException("x") gives "Invalid x" plus that closing mark; a null paramName leaves
        /// the parameter unnamed.
        /// </summary>
        public InvalidException(string valore, string paramName) : base("Invalid" + " " + valore + Etichette.cPunti[0].ToString(), paramName) { }
        /// <summary>
        /// The type's Name stands in for the value text.
        /// </summary>
        public InvalidException(Type tipo, string paramName) : this(tipo.Name, paramName) { }
    }
    public class EmptyArrayException : ArgumentException
    {
        public EmptyArrayException() : this(null) { }
        public EmptyArrayException(string paramName) : base("Array" + " " + "Is".ToLower() + " " + "Empty".ToLower() + Etichette.cPunti[0].ToString(), paramName) { }
    }
    public class NotInsideException : ArgumentException
    {
        /// <summary>
        /// The lista text is placed after "Value not in".
        /// </summary>
        public NotInsideException(string lista, string paramName) : base("Value" + " " + "Not".ToLower() + " " + "In".ToLower() + " " + lista + Etichette.cPunti[0].ToString(), paramName) { }
    }
    public class MoreThisThatException : ArgumentException
    {
        public MoreThisThatException(string questo, string quello) : base(questo + " " + "More".ToLower() + " " + "Than".ToLower() + " " + quello + Etichette.cPunti[0].ToString()) { }
    }
}
