namespace Diploma.ViewModel
{
	public static class IntegerExtend
	{
		/// <summary>
		/// Picks the Russian word form for n: one for 1, 21, 101; few for 2–4, 22–24; many for 0,
		/// 5–20, 25–30 and 111–114.
		/// </summary>
		public static string Decline ( int n, string one, string few, string many )
		{
			int n100 = n % 100;
			int n10 = n % 10;
			if ( n100 >= 11 && n100 <= 14 )
				return many;
			if ( n10 == 1 )
				return one;
			if ( n10 >= 2 && n10 <= 4 )
				return few;
			return many;
		}
	}
}
