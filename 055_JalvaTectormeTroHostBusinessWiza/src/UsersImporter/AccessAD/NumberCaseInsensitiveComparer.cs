using System;
using System.Collections;
using System.Text.RegularExpressions;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.UsersImporter.AccessAD
{
	/// <summary>
	/// Comparador que trata textos numéricos como números.
	/// </summary>
	public class NumberCaseInsensitiveComparer : CaseInsensitiveComparer
	{
		#region Construtor
		/// <summary>
		/// Construtor.
		/// </summary>
		public NumberCaseInsensitiveComparer()
		{
		}
		#endregion Construtor

		#region Métodos
		/// <summary>
		/// Compara dois valores, numericamente quando ambos são números inteiros.
		/// </summary>
		/// <param name="x">Valor 1.</param>
		/// <param name="y">Valor 2.</param>
		/// <returns>Resultado da comparação.</returns>
		public int Compare(Object x, Object y)
		{
			try
			{
				// Only when both values are digit-only strings are they compared as numbers, so
				// "9" sorts before "10".
				if ( x is string && IsWholeNumber((string)x) &&
					y is string && IsWholeNumber((string)y) )
				{
					// Digit strings beyond int range make Convert throw, which the catch turns
					// into -1.
					return base.Compare(Convert.ToInt32(x), Convert.ToInt32(y));
				}
				else
				{
					return base.Compare(x, y);
				}
			}
			catch(Exception)
			{
				return -1;
			}
		}

		/// <summary>
		/// Verifica se o texto contém apenas dígitos.
		/// </summary>
		/// <param name="strNumber">Texto a verificar.</param>
		/// <returns>Verdadeiro se contém apenas dígitos.</returns>
		private bool IsWholeNumber(String strNumber)
		{
			// Determine se o número contém algo maior do que os dígitos '0' até '9'.
			Regex objNotWholePattern = new Regex("[^0-9]");
			// An empty string contains no non-digit, so it counts as a whole number and then fails
			// conversion, landing in the catch.
			return !objNotWholePattern.IsMatch(strNumber);
		}
		#endregion Métodos
	}
}
