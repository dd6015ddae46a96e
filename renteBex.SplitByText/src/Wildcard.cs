using System;
using System.Text.RegularExpressions;

namespace renteBex.SplitByText
{
	/// <summary>
	/// RegEx convenience class.
	/// </summary>
	public class Wildcard : Regex
	{
		/// <summary>
		/// Initializes with RegEx match convention
		/// </summary>
		public Wildcard(string pattern)
			: base(WildcardToRegex(pattern))
		{
		}

		/// <summary>
		/// Initializes with RegEx match convention and options
		/// </summary>
		public Wildcard(string pattern, RegexOptions options)
			: base(WildcardToRegex(pattern), options)
		{
		}

		private static string WildcardToRegex(string pattern)
		{
			// Escaping first turns every character into a literal; only the escaped * and ? are
			// then turned back into .* and . so they act as wildcards. Anchoring with ^ and $
			// makes the whole string have to match. For example, "a*.pdf" becomes ^a.*\.pdf$.
			return "^" + Regex.Escape(pattern).
			Replace("\\*", ".*").
			Replace("\\?", ".") + "$";
		}

		/// <summary>
		/// Checks a string against a value that may contain
		/// wildcards.
		/// </summary>
		static public bool CheckString(string str, string value)
		{
			// A lone * matches any non-empty string; an empty string falls through to the regex
			// below, which also matches it.
			if (value == "*" && str != "") //match one or more
				return true;
			// The value "^*" is a special marker that matches only the empty string.
			if ("^*" == value && "" == str) // match none
				return true;
			if (value.IndexOf('*') >= 0)
			{
				Wildcard wildcard = new Wildcard(value, RegexOptions.IgnoreCase);
				return wildcard.IsMatch(str);
			}
			// Without a *, the test is a case-insensitive substring check, and ? is taken
			// literally here; an empty value matches every string.
			return str.ToLower().IndexOf(value.ToLower()) >= 0; // match partial
		}
	}
}
