/*
 * View models for the settings screen and the help screen, plus an extension that records a
 * display name. ParamsViewModel wraps its own settings model, created and loaded from storage at
 * construction. Each bound property forwards to that model and raises a change notification when
 * the value differs. The OK command is enabled only while the model reports changes. OK saves and
 * then sends a SwitchToMain message through the default messenger. Cancel sends the same message
 * without saving. SubHelpViewModel opens an XPS help file for display and closes it in Cleanup.
 * The name extension keeps one static string shared by all view models.
 */
using Diploma.MessageInfrastructure;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media;

namespace Diploma.ViewModel
{
	public class ParamsViewModel : ViewModelBase
	{
		/// <summary>
		/// Each ParamsViewModel gets its own settings object with values freshly loaded from
		/// storage.
		/// </summary>
		private readonly Model.ISettingsModel _settings = Model.SettingsModelBuilder.GetNewSettings ( );

		#region Commands

		public ICommand OK { get; private set; }
		public ICommand Cancel { get; private set; }
		public ICommand SelectFontCommand { get; private set; }
		public ICommand Settings { get; private set; }
		public ICommand ComboSelectionChangedCommand { get; private set; }

		private void OkExecute ( )
		{
			// Save does nothing when nothing changed. The button is already disabled in that case
			// by CanOkExecute.
			_settings.Save ( );

			// Saving happens before the message is sent, so whatever reacts to SwitchToMain sees
			// the persisted values.
			Messenger.Default.Send ( new SimpleMessage ( ) { Type = SimpleMessage.MessageType.SwitchToMain } );
			return;
		}

		/// <summary>
		/// Ties the OK button's enabled state to the settings model's change flag.
		/// </summary>
		private bool CanOkExecute ( ) => _settings.Modified;

		private void CancelExecute ( )
		{
			// Edits made before Cancel stay in this instance's settings object but are not written
			// to storage.
			Messenger.Default.Send ( new SimpleMessage ( ) { Type = SimpleMessage.MessageType.SwitchToMain } );
			return;
		}

		#endregion Commands

		#region Shell's data

		#region StampPar

		public string Caption
		{
			get { return _settings.Caption; }
			// The equality check comes before writing, so no notification is raised and the model
			// is not touched for an unchanged value.
			set
			{
				if ( _settings.Caption == value )
					return;
				_settings.Caption = value;

				// Raised after the model is updated, so bound readers see the new value. The same
				// order applies to every property below.
				RaisePropertyChanged ( "Caption" );
			}
		}

		public int FTop
		{
			get { return _settings.FTop; }
			set
			{
				if ( _settings.FTop == value )
					return;
				_settings.FTop = value;

				RaisePropertyChanged ( "FTop" );
			}
		}

		public int FLeft
		{
			get { return _settings.FLeft; }
			set
			{
				if ( _settings.FLeft == value )
					return;
				_settings.FLeft = value;

				RaisePropertyChanged ( "FLeft" );
			}
		}

		public int BTop
		{
			get { return _settings.BTop; }
			set
			{
				if ( _settings.BTop == value )
					return;
				_settings.BTop = value;

				RaisePropertyChanged ( "BTop" );
			}
		}

		public int BLeft
		{
			get { return _settings.BLeft; }
			set
			{
				if ( _settings.BLeft == value )
					return;
				_settings.BLeft = value;

				RaisePropertyChanged ( "BLeft" );
			}
		}

		public double FntTitleSize
		{
			get { return _settings.FntTitleSize; }
			set
			{
				if ( _settings.FntTitleSize == value )
					return;
				_settings.FntTitleSize = value;

				RaisePropertyChanged ( "FntTitleSize" );
			}
		}

		public double FntTextSize
		{
			get { return _settings.FntTextSize; }
			set
			{
				if ( _settings.FntTextSize == value )
					return;
				_settings.FntTextSize = value;

				RaisePropertyChanged ( "FntTextSize" );
			}
		}

		public double FntDataSize
		{
			get { return _settings.FntDataSize; }
			set
			{
				if ( _settings.FntDataSize == value )
					return;
				_settings.FntDataSize = value;

				RaisePropertyChanged ( "FntDataSize" );
			}
		}

		public FontFamily FntTitle
		{
			get { return _settings.FntTitle; }
			set
			{
				if ( _settings.FntTitle == value )
					return;
				_settings.FntTitle = value;

				RaisePropertyChanged ( "FntTitle" );
			}
		}

		public FontFamily FntText
		{
			get { return _settings.FntText; }

			set
			{
				if ( _settings.FntText == value )
					return;
				_settings.FntText = value;

				RaisePropertyChanged ( "FntText" );
			}
		}

		public FontFamily FntData
		{
			get { return _settings.FntData; }

			set
			{
				if ( _settings.FntData == value )
					return;
				_settings.FntData = value;

				RaisePropertyChanged ( "FntData" );
			}
		}

		/// <summary>
		/// The fonts offered for selection. Filled once in the constructor and not watched for
		/// changes.
		/// </summary>
		public List<FontFamily> TTFnames
		{
			get { return _TTFnames; }
			set { _TTFnames = value; }
		}

		public int NbWd
		{
			get { return _settings.NbWd; }
			set
			{
				if ( _settings.NbWd == value )
					return;
				_settings.NbWd = value;

				RaisePropertyChanged ( "NbWd" );
			}
		}

		public int NameWd
		{
			get { return _settings.NameWd; }
			set
			{
				if ( _settings.NameWd == value )
					return;
				_settings.NameWd = value;

				RaisePropertyChanged ( "NameWd" );
			}
		}

		public int HoursWd
		{
			get { return _settings.HoursWd; }
			set
			{
				if ( _settings.HoursWd == value )
					return;
				_settings.HoursWd = value;

				RaisePropertyChanged ( "HoursWd" );
			}
		}

		public int MarkWd
		{
			get { return _settings.MarkWd; }
			set
			{
				if ( _settings.MarkWd == value )
					return;
				_settings.MarkWd = value;

				RaisePropertyChanged ( "MarkWd" );
			}
		}

		public int LengthName
		{
			get { return _settings.LengthName; }
			set
			{
				if ( _settings.LengthName == value )
					return;
				_settings.LengthName = value;

				RaisePropertyChanged ( "LengthName" );
			}
		}

		private List<FontFamily> _TTFnames;

		#endregion StampPar

		#endregion Shell's data

		/// <summary>
		/// The font list is built before the commands, and the settings were already loaded by the
		/// field initializer.
		/// </summary>
		public ParamsViewModel ( ) : base ( )
		{
			TTFnames = new List<FontFamily> ( );
			TTFnames.Add ( new FontFamily ( "Times New Roman" ) );
			TTFnames.Add ( new FontFamily ( "Arial" ) );
			TTFnames.Add ( new FontFamily ( "Courier New" ) );

			// Writes the shared static name, replacing whatever any other view model set before.
			this.SetName ( "Параметры" );

			#region Commands

			// The second lambda is the can-execute check that enables or disables OK.
			OK = new RelayCommand ( ( ) => OkExecute ( ), ( ) => CanOkExecute ( ) );
			// Cancel has no can-execute check, so it is always enabled.
			Cancel = new RelayCommand ( ( ) => CancelExecute ( ) );

			#endregion Commands
		}
	}

	/// <summary>
	/// Exposes the help XPS document for a document viewer and owns the open package behind it.
	/// </summary>
	public class SubHelpViewModel : ViewModelBase
	{
		private System.Windows.Documents.IDocumentPaginatorSource _xpsDoc;
		/// <summary>
		/// Kept so Cleanup can close the file opened in the constructor.
		/// </summary>
		private System.Windows.Xps.Packaging.XpsDocument _package;

		public System.Windows.Documents.IDocumentPaginatorSource XpsDoc
		{
			get { return _xpsDoc; }
			set
			{
				// Raises a change notification on every assignment, even when the same document is
				// set again.
				_xpsDoc = value;
				RaisePropertyChanged ( "XpsDoc" );
			}
		}

		/// <summary>
		/// Opens HelpDiplom.xps by relative path, resolved against the working directory. If the
		/// file is missing, the constructor throws. The file stays open until Cleanup.
		/// </summary>
		public SubHelpViewModel ( ) : base ( )
		{
			this.SetName ( "Help" );

			_package = new System.Windows.Xps.Packaging.XpsDocument ( "HelpDiplom.xps", System.IO.FileAccess.Read );
			// The fixed document sequence from the package is what the viewer binds to through
			// XpsDoc.
			XpsDoc = _package.GetFixedDocumentSequence ( );
		}

		public override void Cleanup ( )
		{
			// The package is closed before base cleanup, releasing the help file.
			_package.Close ( );
			base.Cleanup ( );
		}
	}

	public static class ViewModelBaseExtension
	{
		/// <summary>
		/// One static field for every view model: after SetName("Параметры") and then
		/// SetName("Help"), DisplayName returns "Help" on any instance.
		/// </summary>
		public static string _Name;

		/// <summary>
		/// The instance argument is ignored; only the shared field changes.
		/// </summary>
		public static void SetName ( this GalaSoft.MvvmLight.ViewModelBase vmb, string str ) => _Name = str;

		public static string DisplayName ( this ViewModelBase vmb ) => _Name;
	}
}
