/*
 * Holds the application's layout and font settings in memory and moves them to and from the
 * Properties.Settings store. Loading happens in the constructor through Reload, which copies every
 * stored value in through the property setters. Each setter marks the model Modified only when the
 * value actually changes. Save writes back only when Modified is true and then clears the flag, so
 * an unchanged model is never persisted. Callers such as a settings view model read Modified to
 * decide whether saving is allowed.
 */
namespace Diploma.Model
{
	using System.Windows.Media;

	internal interface ISettingsModel
	{
		string Caption { get; set; }
		int FTop { get; set; }
		int FLeft { get; set; }
		int BTop { get; set; }
		int BLeft { get; set; }

		FontFamily FntTitle { get; set; }
		double FntTitleSize { get; set; }
		FontFamily FntData { get; set; }
		double FntDataSize { get; set; }
		FontFamily FntText { get; set; }
		double FntTextSize { get; set; }

		int NbWd { get; set; }
		int NameWd { get; set; }
		int HoursWd { get; set; }
		int MarkWd { get; set; }
		int LengthName { get; set; }

		/// <summary>
		/// True once any setter changes a value since the last load or save.
		/// </summary>
		bool Modified { get; }

		void Reload ( );

		void Save ( );
	}

	internal class SettingsModel : ISettingsModel
	{
		private string _Caption;
		private int _FTop;
		private int _FLeft;
		private int _BTop;
		private int _BLeft;

		private FontFamily _FntTitle;
		private FontFamily _FntText;
		private FontFamily _FntData;

		private double _FntTitleSize;
		private double _FntTextSize;
		private double _FntDataSize;

		private int _NbWd;
		private int _NameWd;
		private int _HoursWd;
		private int _MarkWd;
		private int _LengthName;

		/// <summary>
		/// Settings are available as soon as the object exists, because Reload runs here.
		/// </summary>
		public SettingsModel ( )
		{
			Reload ( );
		}

		#region StampPar

		public string Caption
		{
			get { return _Caption; }
			// Same pattern in every setter: an equal value returns early, so assigning the current
			// value does not set Modified.
			set
			{
				if ( _Caption == value )
					return;
				_Caption = value;
				Modified = true;
			}
		}

		public int FTop
		{
			get { return _FTop; }
			set
			{
				if ( _FTop == value )
					return;
				_FTop = value;
				Modified = true;
			}
		}

		public int FLeft
		{
			get { return _FLeft; }
			set
			{
				if ( _FLeft == value )
					return;
				_FLeft = value;
				Modified = true;
			}
		}

		public int BTop
		{
			get { return _BTop; }
			set
			{
				if ( _BTop == value )
					return;
				_BTop = value;
				Modified = true;
			}
		}

		public int BLeft
		{
			get { return _BLeft; }
			set
			{
				if ( _BLeft == value )
					return;
				_BLeft = value;
				Modified = true;
			}
		}

		public FontFamily FntTitle
		{
			get { return _FntTitle; }
			set
			{
				if ( _FntTitle == value )
					return;
				_FntTitle = value;
				Modified = true;
			}
		}

		public FontFamily FntText
		{
			get { return _FntText; }

			set
			{
				if ( _FntText == value )
					return;
				_FntText = value;
				Modified = true;
			}
		}

		public FontFamily FntData
		{
			get { return _FntData; }

			set
			{
				if ( _FntData == value )
					return;
				_FntData = value;
				Modified = true;
			}
		}

		/// <summary>
		/// Exact double comparison, so 12.0 to 12.0 is ignored but 12.0 to 12.000001 counts as a
		/// change.
		/// </summary>
		public double FntTitleSize
		{
			get { return _FntTitleSize; }
			set
			{
				if ( _FntTitleSize == value )
					return;
				_FntTitleSize = value;
				Modified = true;
			}
		}

		public double FntTextSize
		{
			get { return _FntTextSize; }
			set
			{
				if ( _FntTextSize == value )
					return;
				_FntTextSize = value;
				Modified = true;
			}
		}

		public double FntDataSize
		{
			get { return _FntDataSize; }
			set
			{
				if ( _FntDataSize == value )
					return;
				_FntDataSize = value;
				Modified = true;
			}
		}

		public int NbWd
		{
			get { return _NbWd; }
			set
			{
				if ( _NbWd == value )
					return;
				_NbWd = value;
				Modified = true;
			}
		}

		public int NameWd
		{
			get { return _NameWd; }
			set
			{
				if ( _NameWd == value )
					return;
				_NameWd = value;
				Modified = true;
			}
		}

		public int HoursWd
		{
			get { return _HoursWd; }
			set
			{
				if ( _HoursWd == value )
					return;
				_HoursWd = value;
				Modified = true;
			}
		}

		public int MarkWd
		{
			get { return _MarkWd; }
			set
			{
				if ( _MarkWd == value )
					return;
				_MarkWd = value;
				Modified = true;
			}
		}

		public int LengthName
		{
			get { return _LengthName; }
			set
			{
				if ( _LengthName == value )
					return;
				_LengthName = value;
				Modified = true;
			}
		}

		#endregion StampPar

		#region Private Methods

		/// <summary>
		/// Copies every in-memory value into the store, then persists it with one Save call.
		/// </summary>
		private void SaveSettings ( )
		{
			Properties.Settings.Default.Caption = Caption;
			Properties.Settings.Default.FTop = FTop;
			Properties.Settings.Default.FLeft = FLeft;
			Properties.Settings.Default.BTop = BTop;
			Properties.Settings.Default.BLeft = BLeft;

			// Fonts are stored by their Source string and rebuilt from it in LoadSettings.
			Properties.Settings.Default.FntTitle = FntTitle.Source;
			Properties.Settings.Default.FntText = FntText.Source;
			Properties.Settings.Default.FntData = FntData.Source;

			Properties.Settings.Default.FntTitleSize = FntTitleSize;
			Properties.Settings.Default.FntTextSize = FntTextSize;
			Properties.Settings.Default.FntDataSize = FntDataSize;

			Properties.Settings.Default.NbWd = NbWd;
			Properties.Settings.Default.NameWd = NameWd;
			Properties.Settings.Default.HoursWd = HoursWd;
			Properties.Settings.Default.MarkWd = MarkWd;
			Properties.Settings.Default.LengthName = LengthName;

			Properties.Settings.Default.Save ( );
			// Cleared only after the store save, so if Save throws, the model still reports
			// unsaved changes.
			Modified = false;
		}

		/// <summary>
		/// Assigns through the public setters, which sets Modified whenever a stored value differs
		/// from the current field. Reload resets it afterwards.
		/// </summary>
		private void LoadSettings ( )
		{
			Caption = Properties.Settings.Default.Caption;
			FTop = Properties.Settings.Default.FTop;
			FLeft = Properties.Settings.Default.FLeft;
			BTop = Properties.Settings.Default.BTop;
			BLeft = Properties.Settings.Default.BLeft;

			// A new FontFamily is built from the stored name on each load.
			FntTitle = new FontFamily ( Properties.Settings.Default.FntTitle );
			FntText = new FontFamily ( Properties.Settings.Default.FntText );
			FntData = new FontFamily ( Properties.Settings.Default.FntData );

			FntTitleSize = Properties.Settings.Default.FntTitleSize;
			FntTextSize = Properties.Settings.Default.FntTextSize;
			FntDataSize = Properties.Settings.Default.FntDataSize;

			NbWd = Properties.Settings.Default.NbWd;
			NameWd = Properties.Settings.Default.NameWd;
			HoursWd = Properties.Settings.Default.HoursWd;
			MarkWd = Properties.Settings.Default.MarkWd;
			LengthName = Properties.Settings.Default.LengthName;
		}

		#endregion Private Methods

		#region ISettingsModel Members

		public bool Modified { get; private set; }

		public void Reload ( )
		{
			LoadSettings ( );
			// Must follow LoadSettings, because the loading assignments themselves mark the model
			// modified. Without this a freshly loaded model would look changed.
			Modified = false;
		}

		public void Save ( )
		{
			// Nothing is written when no setter changed a value.
			if ( !Modified ) return;

			SaveSettings ( );
		}

		#endregion ISettingsModel Members
	}
}
