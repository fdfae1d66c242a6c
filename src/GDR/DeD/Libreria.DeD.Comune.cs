/*
 * Holds static Italian word lists, each giving the forms of one noun, plus a Generatore instance
 * shared through a static field. The DeD35 Comune derives from the base class, so it reaches these
 * lists and Dado through inheritance, adds further lists and repeats two ErroriStringhe messages.
 */
using System;
using Zalmevo.Casuale;
using Zalmevo.Variabili;

namespace Zalmevo.GDR.DeD
{
	class Comune
	{
		/// <summary>
		/// Being static, this one Generatore serves every user of both Comune classes.
		/// </summary>
		internal static readonly Generatore Dado = new Generatore(0);

		/// <summary>
		/// Four-form lists give masculine singular, feminine singular, masculine plural and
		/// feminine plural; two-form lists give singular and plural.
		/// </summary>
		public static readonly string[] sChierico = { "Chierico", "Chierica", "Chierici", "Chieriche" };
		public static readonly string[] sGuerriero = { "Guerriero", "Guerriera", "Guerrieri", "Guerriere" };
		public static readonly string[] sLadro = { "Ladro", "Ladra", "Ladri", "Ladre" };
		public static readonly string[] sLivello = { "Livello", "Livelli" };
		public static readonly string[] sMago = { "Mago", "Maga", "Maghi", "Maghe" };
	}
}
namespace Zalmevo.GDR.DeD.DeD35
{
	class Comune:Zalmevo.GDR.DeD.Comune
	{
		internal static String[] sAltro { get; } = new String[] { "Altro", "Altri" };
		internal static String[] sDi { get; } = new String[] { "Di", "Del", "Dello", "Della", "Dei", "Degli", "Delle" };
		public const String eDiLivello = "Di livello";

		/// <summary>
		/// Copies of the ErroriStringhe constants, so code using the DeD35 Comune can read them
		/// through this class.
		/// </summary>
		internal const string sAtLeastOne = ErroriStringhe.sAtLeastOne;
		internal const string sComponentIsMissing = ErroriStringhe.sComponentIsMissing;

		public static String[] sAdepto { get; } = new String[] { "Adepto", "Adepta", "Adepti", "Adepte" };
		public static String[] sAristocratico { get; } = new String[] { "Aristocratico", "Aristocratica", "Aristocratici", "Aristocratiche" };
		public static String[] sBarbaro { get; } = new String[] { "Barbaro", "Barbara", "Barbari", "Barbare" };
		public static String[] sBardo { get; } = new String[] { "Bardo", "Barda", "Bardi", "Barde" };
		public static String[] sCombattente { get; } = new String[] { "Combattente", "Combattenti" };
		public static String[] sDruido { get; } = new String[] { "Druido", "Druida", "Druidi", "Druide" };
		public static String[] sEsperto { get; } = new String[] { "Esperto", "Esperta", "Esperti", "Esperte" };
		public static String[] sMonaco { get; } = new String[] { "Monaco", "Monaca", "Monaci", "Monache" };
		public static String[] sPaladino { get; } = new String[] { "Paladino", "Paladina", "Paladini", "Paladine" };
		public static String[] sPopolano { get; } = new String[] { "Popolano", "Popolana", "Popolani", "Popolane" };
		public static String[] sRanger { get; } = new String[] { "Ranger", "Rangers" };
		public static String[] sStregone { get; } = new String[] { "Stregone", "Strega", "Stregoni", "Streghe" };
	}
}
