using System;
using System.Windows;
using Diploma.MessageInfrastructure;
using Diploma.ViewModel;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;

namespace Diploma
{
	/// <summary>
	/// Creates a view model of the given type and shows it in the view that Dialog.xaml gives that
	/// type. Closes when a SwitchToMain message arrives, and then cleans the view model up.
	/// </summary>
	public partial class Dialog : Window
	{
		public Dialog ( Type viewModelType )
		{
			InitializeComponent ( );

			ViewModelBase vm = ( ViewModelBase ) Activator.CreateInstance ( viewModelType );
			Title = vm.DisplayName ( );
			Content = vm;

			Messenger.Default.Register<SimpleMessage> ( this, msg =>
			{
				if ( msg.Type == SimpleMessage.MessageType.SwitchToMain )
					Close ( );
			} );
			Closed += ( s, e ) =>
			{
				Messenger.Default.Unregister ( this );
				vm.Cleanup ( );
			};
		}
	}
}
