/*
 * A WPF validation rule that accepts text parsing as an integer within the inclusive range [Min,
 * Max]. Parse failures and out-of-range values both return an invalid result with a message.
 */
using System;
using System.Windows.Controls;

namespace Diploma.ValidationRules
{
	/// <summary>
	/// Min and Max both default to 0, so without setting them only 0, or empty text, passes.
	/// </summary>
	public class CalibrationRangeRule : ValidationRule
	{
		private int _min;
		private int _max;

		#region Constructors

		public CalibrationRangeRule ( )
		{
		}

		#endregion Constructors

		#region Properties

		public int Min
		{
			get
			{
				return _min;
			}
			set
			{
				_min = value;
			}
		}

		public int Max
		{
			get
			{
				return _max;
			}
			set
			{
				_max = value;
			}
		}

		#endregion Properties

		#region Methods

		public override ValidationResult Validate ( object value, System.Globalization.CultureInfo cultureInfo )
		{
			int val = 0;
			try
			{
				// Empty text skips parsing and leaves val at 0. With Min=1 and Max=100, an empty
				// box is therefore reported as out of range.
				if ( ( ( string ) value ).Length > 0 )
					val = int.Parse ( ( string ) value );
			}
			catch ( Exception e )
			{
				return new ValidationResult ( false, "Нечисловые символы " + e.Message );
			}

			// Both bounds are inclusive: with Min=1 and Max=100, 1 and 100 pass, while 0 and 101
			// fail.
			if ( ( val < Min ) || ( val > Max ) )
			{
				return new ValidationResult ( false, "Введите число в диапозоне: " + Min.ToString ( ) + " - " + Max.ToString ( ) + "." );
			}
			return new ValidationResult ( true, null );
		}

		#endregion Methods
	}
}
