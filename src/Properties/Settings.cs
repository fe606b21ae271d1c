using System.Configuration;

namespace Diploma.Properties
{
	/// <summary>
	/// Print layout and fonts, kept per user. Offsets and widths are in points; the defaults fit
	/// the templates in Templates/.
	/// </summary>
	internal sealed class Settings : ApplicationSettingsBase
	{
		/// <summary>
		/// One shared instance for the whole program; Synchronized makes its indexer lock, so
		/// threads can read and write settings.
		/// </summary>
		public static Settings Default { get; } = ( Settings ) Synchronized ( new Settings ( ) );

		[UserScopedSetting, DefaultSettingValue ( "ДИПЛОМ" )]
		public string Caption
		{
			// The indexer key must match the property name, because the settings store looks
			// values up by that name. Renaming one without the other throws at first access.
			get { return ( string ) this [ "Caption" ]; }
			// A set changes only the in-memory value. It is kept for the user only after Save is
			// called.
			set { this [ "Caption" ] = value; }
		}

		[UserScopedSetting, DefaultSettingValue ( "0" )]
		public int FTop
		{
			get { return ( int ) this [ "FTop" ]; }
			set { this [ "FTop" ] = value; }
		}

		[UserScopedSetting, DefaultSettingValue ( "0" )]
		public int FLeft
		{
			get { return ( int ) this [ "FLeft" ]; }
			set { this [ "FLeft" ] = value; }
		}

		[UserScopedSetting, DefaultSettingValue ( "0" )]
		public int BTop
		{
			get { return ( int ) this [ "BTop" ]; }
			set { this [ "BTop" ] = value; }
		}

		[UserScopedSetting, DefaultSettingValue ( "0" )]
		public int BLeft
		{
			get { return ( int ) this [ "BLeft" ]; }
			set { this [ "BLeft" ] = value; }
		}

		[UserScopedSetting, DefaultSettingValue ( "Times New Roman" )]
		public string FntTitle
		{
			get { return ( string ) this [ "FntTitle" ]; }
			set { this [ "FntTitle" ] = value; }
		}

		[UserScopedSetting, DefaultSettingValue ( "Times New Roman" )]
		public string FntText
		{
			get { return ( string ) this [ "FntText" ]; }
			set { this [ "FntText" ] = value; }
		}

		[UserScopedSetting, DefaultSettingValue ( "Times New Roman" )]
		public string FntData
		{
			get { return ( string ) this [ "FntData" ]; }
			set { this [ "FntData" ] = value; }
		}

		/// <summary>
		/// Defaults are text and are parsed into the property type on first read, so "20" becomes
		/// 20.0.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue ( "20" )]
		public double FntTitleSize
		{
			get { return ( double ) this [ "FntTitleSize" ]; }
			set { this [ "FntTitleSize" ] = value; }
		}

		[UserScopedSetting, DefaultSettingValue ( "12" )]
		public double FntTextSize
		{
			get { return ( double ) this [ "FntTextSize" ]; }
			set { this [ "FntTextSize" ] = value; }
		}

		[UserScopedSetting, DefaultSettingValue ( "10" )]
		public double FntDataSize
		{
			get { return ( double ) this [ "FntDataSize" ]; }
			set { this [ "FntDataSize" ] = value; }
		}

		[UserScopedSetting, DefaultSettingValue ( "5" )]
		public int NbWd
		{
			get { return ( int ) this [ "NbWd" ]; }
			set { this [ "NbWd" ] = value; }
		}

		[UserScopedSetting, DefaultSettingValue ( "30" )]
		public int NameWd
		{
			get { return ( int ) this [ "NameWd" ]; }
			set { this [ "NameWd" ] = value; }
		}

		[UserScopedSetting, DefaultSettingValue ( "345" )]
		public int HoursWd
		{
			get { return ( int ) this [ "HoursWd" ]; }
			set { this [ "HoursWd" ] = value; }
		}

		[UserScopedSetting, DefaultSettingValue ( "390" )]
		public int MarkWd
		{
			get { return ( int ) this [ "MarkWd" ]; }
			set { this [ "MarkWd" ] = value; }
		}

		[UserScopedSetting, DefaultSettingValue ( "300" )]
		public int LengthName
		{
			get { return ( int ) this [ "LengthName" ]; }
			set { this [ "LengthName" ] = value; }
		}
	}
}
