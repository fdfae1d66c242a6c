/*
 * Represents an alignment as two nullable axes, law–chaos and good–evil, where true, null and
 * false mean the positive pole, neutral and the negative pole. Instances come from two nullable
 * values, from a two-word Italian string or from the Elementi setter, and both text paths go
 * through setAllineamento, which maps the accepted word forms onto the axes. Elementi and ToString
 * turn the axes back into Italian words, and hashing and equality are based on that text. The
 * exception classes build their messages from the alignment and error string constants.
 */
using System;
using System.Collections.Generic;

namespace Zalmevo.GDR.DeD
{
	public class Allineamento
	{
		public const string eLaw = "Law";
		public const string eChaos = "Chaos";
		public const string eEvil = "Evil";
		public const string eGood = "Good";

		const string eLegge = "Legge";
		const string eCaos = "Caos";

		const string eBene = "Bene";
		const string eMale = "Male";
		const string eNeutrale = "Neutrale";

		static readonly Dictionary<String, bool?> eLeggeCaos = new Dictionary<string, bool?>
		 {
			{eLegge, true},
			{eNeutrale, null},
			{eCaos, false}
		};
		static readonly Dictionary<String, bool?> eBeneMale = new Dictionary<string, bool?>
		 {
			{eBene, true},
			{eNeutrale, null},
			{eMale, false}
		};
		public static readonly String[] eAllineamento = { "Alignment", "Alignments" };
		/// <summary>
		/// Each list starts with the base noun; Elementi reads index 1, the masculine singular
		/// adjective, except for sNeutrale, where it reads index 0.
		/// </summary>
		public static readonly String[] sBene = { eBene, "Buono", "Buona", "Buoni", "Buone" };
		public static readonly String[] sCaos = { eCaos, "Caotico", "Caotica", "Caotici", "Caotiche" };
		public static readonly String[] sLegge = { eLegge, "Legale", "Legali" };
		public static readonly String[] sMale = { eMale, "Malvagio", "Malvagia", "Malvagi", "Malvagie" };
		public static readonly String[] sNeutrale = { eNeutrale, "Neutrali" };
		public static readonly String[] sPuro = { "Puro", "Pura", "Puri", "Pure" };

		/// <summary>
		/// True means good or law, null neutral, false evil or chaos, in the constructor, Elementi
		/// and setAllineamento alike.
		/// </summary>
		bool? Bene;
		bool? Legge;
		public string[] Elementi
		{
			get
			{
				// Index 0 holds the law–chaos word and index 1 the good–evil word, the same order
				// the setter and the string constructor expect.
				String[] ni = new string[2];
				switch (Legge)
				{
					case true:
						ni[0] = sLegge[1];
						break;
					case null:
						ni[0] = sNeutrale[0];
						break;
					case false:
						ni[0] = sCaos[1];
						break;
				}
				switch (Bene)
				{
					case true:
						ni[1] = sBene[1];
						break;
					case null:
						ni[1] = sNeutrale[0];
						break;
					case false:
						ni[1] = sMale[1];
						break;
				}
				return ni;
			}
			set
			{
				if (Variabili.Lista.IsNullOrEmpty(value))
					throw new EmptyArrayException();
				// A one-element array fails here; elements after the second are ignored.
				if (value.Length < 2)
					throw new MissAxisComponentException();
				setAllineamento(value[0], value[1]);
			}
		}
		public Allineamento(bool? bene, bool? legge)
		{
			Bene = bene;
			Legge = legge;
		}
		public Allineamento(String allineamento)
		{
			if (string.IsNullOrEmpty(allineamento))
				throw new ArgumentNullException(nameof(allineamento));
			// Splitting on a single space means a doubled space leaves an empty second part, which
			// setAllineamento rejects; "Legale buono" gives Legge true and Bene true.
			String[] cmp = allineamento.Split(' ');
			if (cmp.Length < 2)
				throw new MissAxisComponentException();
			setAllineamento(cmp[0], cmp[1]);
		}
		/// <summary>
		/// Words are trimmed and lowercased before matching. Legge is assigned before the second
		/// word is checked, so a bad good–evil word throws with Legge already changed.
		/// </summary>
		private void setAllineamento(String legge, String bene)
		{
			switch (legge.Trim().ToLower())
			{
				case "legge":
				case "legale":
				case "legali":
				case "ordine":
					Legge = true;
					break;
				case "neutrale":
				case "neutrali":
				case "puro":
					Legge = null;
					break;
				case "caos":
				case "caotico":
				case "caotica":
				case "caotici":
				case "caotiche":
					Legge = false;
					break;
				default:
					throw new InvalidLawChaosValueException(nameof(legge));
			}
			switch (bene.Trim().ToLower())
			{
				case "bene":
				case "buono":
				case "buona":
				case "buoni":
				case "buone":
					Bene = true;
					break;
				case "neutrale":
				case "neutrali":
				case "puro":
					Bene = null;
					break;
				case "male":
				case "malvagio":
				case "malvagia":
				case "malvagi":
				case "malvagie":
					Bene = false;
					break;
				default:
					throw new InvalidGoodEvilValueException(nameof(bene));
			}
		}
		/// <summary>
		/// Two alignments with the same axes produce the same text, so this hash agrees with the
		/// axis comparison in Equals.
		/// </summary>
		public override Int32 GetHashCode() => ToString().GetHashCode();
		public override Boolean Equals(Object allineamento)
		{
			if (allineamento != null)
			{
				// Another Allineamento is compared axis by axis; any other object, a string
				// included, must match ToString exactly, so "Legale buono" matches but "legale
				// buono" does not.
				if (allineamento is Allineamento)
				{
					var Test = (Allineamento)allineamento;
					if (Legge == Test.Legge)
						return Bene == Test.Bene;
				}
				return ToString() == allineamento.ToString();
			}
			return false;
		}
		public override string ToString()
		{
			// The words coincide only when both axes are null, giving "Neutrale puro"; Legge true
			// with Bene false gives "Legale malvagio".
			if (Elementi[0] == Elementi[1])
			{
				return Elementi[0] + " " + sPuro[0].ToLower();
			}
			return Elementi[0] + " " + Elementi[1].ToLower();
		}
		public static bool operator ==(Allineamento allineamento1, Allineamento allineamento2) => allineamento1.Equals(allineamento2);
		public static bool operator ==(Allineamento allineamento1, String allineamento2) => allineamento1.Equals(allineamento2);
		public static bool operator !=(Allineamento allineamento1, Allineamento allineamento2) => !allineamento1.Equals(allineamento2);
		public static bool operator !=(Allineamento allineamento1, String allineamento2) => !allineamento1.Equals(allineamento2);
	}

	/// <summary>
	/// Eccezione per quando Allineamento non viene specificato.
	/// </summary>
	public class MissAxisComponentException : ArgumentException
	{
		/// <summary>
		/// The message joins sAtLeastOne, the lowercased first eAllineamento word and the
		/// lowercased sComponentIsMissing with spaces, then appends cPunti[0].
		/// </summary>
		public MissAxisComponentException() : base(ErroriStringhe.sAtLeastOne + " " + Allineamento.eAllineamento[0].ToLower() + " " + ErroriStringhe.sComponentIsMissing.ToLower() + Variabili.Etichette.cPunti[0].ToString()) { }
	}
	/// <summary>
	/// Eccezione per quando il parametro <see cref="Allineamento.eGood"/> non è valido.
	/// </summary>
	public class InvalidGoodEvilValueException : InvalidException
	{
		/// <summary>
		/// Eccezione per quando il parametro <see cref="Allineamento.eGood"/> non è valido.
		/// </summary>
		public InvalidGoodEvilValueException() : base(Allineamento.eGood + Variabili.Etichette.cTrattini[0] + Allineamento.eEvil.ToLower()) { }
		/// <summary>
		/// Eccezione per quando il parametro <see cref="Allineamento.eGood"/> non è valido.
		/// </summary>
		public InvalidGoodEvilValueException(string paramName) : base(Allineamento.eGood + Variabili.Etichette.cTrattini[0] + Allineamento.eEvil.ToLower(), paramName) { }
	}
	/// <summary>
	/// Eccezione per quando il parametro <see cref="Allineamento.eLaw"/> non è valido.
	/// </summary>
	public class InvalidLawChaosValueException : InvalidException
	{
		/// <summary>
		/// Eccezione per quando il parametro <see cref="Allineamento.eLaw"/> non è valido.
		/// </summary>
		public InvalidLawChaosValueException() : base(Allineamento.eLaw + Variabili.Etichette.cTrattini[0] + Allineamento.eChaos.ToLower()) { }
		/// <summary>
		/// Eccezione per quando il parametro <see cref="Allineamento.eLaw"/> non è valido.
		/// </summary>
		public InvalidLawChaosValueException(string paramName) : base(Allineamento.eLaw + Variabili.Etichette.cTrattini[0] + Allineamento.eChaos.ToLower(), paramName) { }
	}
	public class ErroriStringhe
	{
		internal const string sAtLeastOne = "At least one";
		internal const string sComponentIsMissing = "Component is missing";
		internal const string sInusuale = "Inusuale";
	}
}
