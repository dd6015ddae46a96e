/*
 * Turns a page list such as "1,3-5" into a sorted array of distinct integers, and throws
 * InvalidOperationException for malformed input or values outside Min..Max. The constructor
 * normalizes the string, and Parse splits on commas, expands hyphen ranges, checks the bounds and
 * sorts. The static helpers build a parser and, in two of them, set the bounds first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace ExtractVars
{
	/// <summary>
	/// Helper class to parse a range of pages.
	/// 1,2,3
	/// 1-10
	/// Result should be ordered and no duplicates.
	/// </summary>
	public class RangeParser
	{
		private string input = string.Empty;
		/// <summary>
		/// Strips whitespace, commas and hyphens from the ends: " ,1-3,5,- " becomes "1-3,5".
		/// </summary>
		public RangeParser(string input)
		{
			input = input.Trim().Trim(',');
			input = input.Trim('-').Trim();
			this.input = input.Trim(','); 
		}

		public RangeParser() : this(string.Empty) {}

		#region Main Parse
		public int[] Parse()
		{
			if (string.IsNullOrEmpty(input))
				throw new InvalidOperationException();

			string[] items = input.Split(new char[]{','}, StringSplitOptions.RemoveEmptyEntries);
			List<int> resultList = new List<int>();

			for(int x=0; x < items.Length; x++)
			{
				string item = items[x].Trim();
				// Digits only, so a sign never reaches TryParse here; TryParse then fails only on
				// overflow, as with "99999999999".
				if (IsNumeric(item))
				{
					int i = 0;
					if (Int32.TryParse(item, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
					{
						if (!resultList.Contains(i))
							resultList.Add(i);
					}
					else
						throw new InvalidOperationException();
				}
				else
				{
					//Process as range
					string[] tmp = item.Split(new char[]{'-'}, StringSplitOptions.RemoveEmptyEntries);
					// The range needs exactly two parts: "1-2-3" throws, while "1--3" drops its
					// empty part and acts as "1-3".
					if (tmp.Length != 2)
						throw new InvalidOperationException();

					string s1 = tmp[0].Trim();
					string s2 = tmp[1].Trim();

					if (!IsNumeric(s1) || !IsNumeric(s2))
						throw new InvalidOperationException();

					int x1 = 0;
					int x2 = 0;

					if (!Int32.TryParse(s1, NumberStyles.Integer, CultureInfo.InvariantCulture, out x1))
						throw new InvalidOperationException();

					if (!Int32.TryParse(s2, NumberStyles.Integer, CultureInfo.InvariantCulture, out x2))
						throw new InvalidOperationException();

					// A descending range such as "5-3" is rejected rather than reversed.
					if (x1 > x2)
						throw new InvalidOperationException();

					for(int y=x1; y <= x2; y++)
					{
						if (!resultList.Contains(y))
							resultList.Add(y);
					}
				}
			}
			
			// Bounds are checked after every item is gathered; with the default min of 1, "0"
			// throws, and a max of -1 means no upper limit.
			foreach(int i in resultList)
			{
				if (i < min)
					throw new InvalidOperationException();
				if (max != -1)
				{
					if (i > max)
						throw new InvalidOperationException();
				}
			}

			// For example, "5,1-3,2" gathers 5,1,2,3 and returns 1,2,3,5.
			resultList.Sort();
			return resultList.ToArray();
		}

		/// <summary>
		/// Returns true for an empty string.
		/// </summary>
		private static bool IsNumeric(string input)
		{
			foreach(char c in input)
			{
				if (c < '0' || c > '9')
					return false;
			}

			return true;
		}
		#endregion

		#region Min Max
		private int min = 1;
		public int Min
		{
			get
			{
				return min;
			}
			set
			{
				if (value < 0)
					throw new ArgumentOutOfRangeException("Min");
				
				if (max != -1)
					if (value > max)
						throw new ArgumentOutOfRangeException("Min");
				
				min = value;
			}
		}

		private int max = -1;
		public int Max
		{
			get
			{
				return max;
			}
			set
			{
				// A Max of zero or below skips the comparison with min.
				if (value > 0 && value < min)
					throw new ArgumentOutOfRangeException("Max");

				max = value;
			}
		}
		#endregion

		public static int[] Parse(string input)
		{
			RangeParser parser = new RangeParser(input);
			return parser.Parse();
		}

		/// <summary>
		/// Assigns the fields directly, so the Min and Max setter checks do not run.
		/// </summary>
		public static int[] Parse(string input, int min, int max)
		{
			RangeParser parser = new RangeParser(input);
			parser.min = min;
			parser.max = max;
			return parser.Parse();
		}

		/// <summary>
		/// Each parsed page maps to itself, giving a key lookup for page membership.
		/// </summary>
		public static Dictionary<int, int> ParseToDict(string input, int min, int max)
		{
			RangeParser parser = new RangeParser(input);
			parser.min = min;
			parser.max = max;
			Dictionary<int, int> dict = new Dictionary<int, int>();
			foreach(int x in parser.Parse())
				dict[x] = x;

			return dict;
		}
	}
}
