using GalaSoft.MvvmLight.Ioc;
using CommonServiceLocator;

namespace Diploma.ViewModel
{
	/// <summary>
	/// This class contains static references to all the view models in the
	/// application and provides an entry point for the bindings.
	/// </summary>
	public class ViewModelLocator
	{
		/// <summary>
		/// Runs once before first use. The provider must be set before any GetInstance call through
		/// ServiceLocator.Current.
		/// </summary>
		static ViewModelLocator ( )
		{
			ServiceLocator.SetLocatorProvider ( ( ) => SimpleIoc.Default );

			//Register the view model with the ServiceLocator
			SimpleIoc.Default.Register<Model.IDataService, Model.DataService> ( );
			// MainViewModel is built by SimpleIoc, which can supply the registered IDataService to
			// its constructor.
			SimpleIoc.Default.Register<MainViewModel> ( );
		}

		#region View models

		/// <summary>
		/// SimpleIoc returns the same default instance on every call.
		/// </summary>
		public MainViewModel Main => ServiceLocator.Current.GetInstance<MainViewModel> ( );

		#endregion View models

		/// <summary>
		/// Initializes a new instance of the ViewModelLocator class.
		/// </summary>
		public ViewModelLocator ( )
		{
		}

		/// <summary>
		/// Cleans up all the resources.
		/// </summary>
		public static void Cleanup ( )
		{
		}
	}
}
