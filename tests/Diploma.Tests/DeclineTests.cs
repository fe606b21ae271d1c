using Diploma.ViewModel;
using Xunit;

namespace Diploma.Tests
{
	public class DeclineTests
	{
		/// <summary>
		/// The cases 11 and 111 check the teen rule: endings 11 to 14 take the many-form even when
		/// the last digit is 1 or 2.
		/// </summary>
		[Theory]
		[InlineData ( 1, "час" )]
		[InlineData ( 2, "часа" )]
		[InlineData ( 5, "часов" )]
		[InlineData ( 11, "часов" )]
		[InlineData ( 21, "час" )]
		[InlineData ( 22, "часа" )]
		[InlineData ( 111, "часов" )]
		public void DeclinePicksRussianWordForm ( int n, string expected )
		{
			Assert.Equal ( expected, IntegerExtend.Decline ( n, "час", "часа", "часов" ) );
		}
	}
}
