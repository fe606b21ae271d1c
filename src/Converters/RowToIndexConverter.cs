/*
 * A one-way WPF value converter that turns a DataGridRow into a 1-based row number for display.
 * Any other input yields -1. A single shared instance serves XAML as a markup extension, so no
 * resource declaration is needed.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;

namespace Diploma.Converters
{
	public class RowToIndexConverter : MarkupExtension, IValueConverter
	{
		private static RowToIndexConverter converter;

		public object Convert ( object value, Type targetType, object parameter, CultureInfo culture )
		{
			// Any value that is not a DataGridRow, including null, becomes null here and falls
			// through to the -1 result.
			DataGridRow item = value as DataGridRow;

			if ( item != null )
			{
				// GetIndex is zero-based, so the first row shows 1, the second 2, and so on.
				return item.GetIndex ( ) + 1;
			}
			return -1;
		}

		public object ConvertBack ( object value, Type targetType, object parameter, CultureInfo culture )
		{
			// Row numbers are display-only, so a binding that writes back gets this exception.
			throw new NotSupportedException ( );
		}

		/// <summary>
		/// XAML calls this for each use of the extension. The static field makes every use after
		/// the first reuse one converter object.
		/// </summary>
		public override object ProvideValue ( IServiceProvider serviceProvider )
		{
			if ( converter == null )
			{
				converter = new RowToIndexConverter ( );
			}
			return converter;
		}
	}
}
