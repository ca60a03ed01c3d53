/*
 * Converts an eight-character AARRGGBB hex string into a Color: GetKnownName slices four
 * two-character pairs, Hex2Int combines two digits, and Str2Int maps each single character.
 */
using System;
using System.Drawing;

namespace comColor
{
	public class KnownName
	{
	

		/// <summary>
		/// The input needs at least eight characters, or Substring throws.
		/// </summary>
		public static Color GetKnownName(string istr_KnownName)
		{
			//----------------------计算A----------------------------------
			int a;

			a = Hex2Int(istr_KnownName.Substring(0,2));

			//----------------------计算R----------------------------------
			int r;
			r = Hex2Int(istr_KnownName.Substring(2,2));

			//----------------------计算G----------------------------------
			int g;
			g = Hex2Int(istr_KnownName.Substring(4,2));

			//----------------------计算B----------------------------------
			int b;
			b = Hex2Int(istr_KnownName.Substring(6,2));


			return Color.FromArgb(a,r,g,b);
		}

		private static int Hex2Int(string istr_Value)
		{

			int br,bl;
			br=Str2Int(istr_Value.Substring(0,1));
			bl=Str2Int(istr_Value.Substring(1,1));

			// The high digit counts sixteen, so "7f" gives 7*16+15 = 127.
			return br*16+bl;
		}

		private static int Str2Int(string istr_Value)
		{
			int i;
			int res_i=-1;

			string [] str_Char={"a","b","c","d","e","f"};

			int [] int_Value={10,11,12,13,14,15};

			for (i=0;i<6;i++)
			{
				if (str_Char[i].Equals(istr_Value))
				{
					res_i=int_Value[i];
					break;
				}
			}

			// Only lowercase a-f match above; other characters go to Convert.ToInt32, so "A"
			// throws FormatException.
			if (-1==res_i)
			{
				res_i=System.Convert.ToInt32(istr_Value);
			}

			return res_i;
		}
	}
}
