/*
 * Collects integer ranges, merges ranges that touch end to end, and formats them as a
 * semicolon-separated list such as "1-5;7". AddPair stores each range low end first, Collapse does
 * the merging through Pair.Eat, and GetResult should follow Collapse to get merged output.
 */
using System;
using System.Collections.Generic;

namespace PbView
{
	class Pairs
	{
		private List<Pair> pairs = new List<Pair>();

		internal void AddPair(int n1, int n2)
		{
			if (n1 > n2)
			{
				int tmp = n1;
				n1 = n2;
				n2 = tmp;
			}
			pairs.Add(new Pair(n1, n2));
		}

		/// <summary>
		/// Restarts the whole scan after each merge, because removal shifts indices, and stops
		/// after a pass with no merge. Example: (1,2),(3,5),(7,7) becomes (1,5),(7,7).
		/// </summary>
		internal void Collapse()
		{
			Pair removeThis;
			do
			{
				removeThis = null;
				for (int i = 0; i < pairs.Count; i++)
				{
					for (int j = 0; j < pairs.Count; j++)
					{
						if (i == j) // don't let ourself to test
							continue;
						if (pairs[i].Eat(pairs[j]))
						{
							removeThis = pairs[j];
							break;
						}
					}
					if (removeThis != null)
					{
						pairs.Remove(removeThis);
						break;
					}
				}
			} while (removeThis != null);
		}

		internal string GetResult()
		{
			string ret = "";
			foreach (Pair p in pairs)
			{
				ret += p.GetResult() + ";";
			}
			// Trim drops the trailing separator; an empty list yields "".
			return ret.Trim(';');
		}
	}

	class Pair
	{
		private int n1;
		private int n2;

		internal Pair(int n1, int n2)
		{
			this.n1 = n1;
			this.n2 = n2;
		}

		/// <summary>
		/// Joins p only when it lies directly before or after this range; overlapping or equal
		/// ranges are left apart.
		/// </summary>
		internal bool Eat(Pair p)
		{
			if (p.n2 == n1 - 1)
			{
				n1 = p.n1;
				return true;
			}
			else if (p.n1 == n2 + 1)
			{
				n2 = p.n2;
				return true;
			}
			else
				return false;
		}

		internal string GetResult()
		{
			if (n1 == n2)
				return n1.ToString();
			return n1.ToString() + "-" + n2.ToString();
		}
	}
}
