using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Diploma.Model;
using Diploma.ViewModel;
using Xunit;

namespace Diploma.Tests
{
	/// <summary>
	/// Skips a test that opens the database where no native SQLite library is served.
	/// </summary>
	public sealed class DbFactAttribute : FactAttribute
	{
		public DbFactAttribute ( )
		{
			// xUnit builds this attribute while finding tests, so on any other process
			// architecture every marked test is reported as skipped, not run.
			if ( RuntimeInformation.ProcessArchitecture != Architecture.X64 )
				Skip = "SQLite.Interop.dll is served for x64 only";
		}
	}

	/// <summary>
	/// The records through the main view model, as the program joins it, on a new Diplom.db.
	/// </summary>
	public class RecordTests
	{
		static RecordTests ( )
		{
			// This runs once, before the first test of the class, so all tests share one database.
			// Tests therefore use distinct names and never assume it is empty.
			File.Delete ( "Diplom.db" );
		}

		private readonly MainViewModel main = new ViewModelLocator ( ).Main;

		private static Diplom NewDiplom ( string f1 )
		{
			var dpl = new Diplom { D1 = "D1 " + f1, D2 = "D2", D3 = DateTime.Today, F0 = "F0", F1 = f1, F2 = "F2", F3 = DateTime.Today, F4 = DateTime.Today, F5 = "F5" };
			dpl.Grades.Add ( new Grade { Name = "Математика", NbHours = 72, Mark = "отлично" } );
			dpl.Grades.Add ( new Grade { Name = "Физика", NbHours = 36, Mark = "хорошо" } );
			return dpl;
		}

		private Diplom Save ( string f1 )
		{
			Diplom dpl = NewDiplom ( f1 );
			main.Dipl = dpl;
			main.SaveCommand.Execute ( dpl );
			return dpl;
		}

		/// <summary>
		/// A fresh service reads from the database, not from objects the view model holds. Single
		/// throws if the id is absent.
		/// </summary>
		private static Diplom ReadBack ( int id ) => new DataService ( ).GetDiploms ( ).Single ( d => d.Id == id );

		[DbFact]
		public void SaveStoresNewRecordWithGrades ( )
		{
			Diplom dpl = Save ( "Сохранов" );

			Assert.NotEqual ( 0, dpl.Id );
			Assert.Contains ( dpl, main.Diploms );
			Diplom back = ReadBack ( dpl.Id );
			Assert.Equal ( "Сохранов", back.F1 );
			Assert.Equal ( new[] { "Математика", "Физика" }, back.Grades.Select ( g => g.Name ).OrderBy ( n => n ) );
		}

		[DbFact]
		public void SaveNeedsD1AndF1 ( )
		{
			main.Dipl = new Diplom { F1 = "F1" };
			Assert.False ( main.SaveCommand.CanExecute ( main.Dipl ) );
			main.Dipl = new Diplom { D1 = "D1" };
			Assert.False ( main.SaveCommand.CanExecute ( main.Dipl ) );
			main.Dipl.F1 = "F1";
			Assert.True ( main.SaveCommand.CanExecute ( main.Dipl ) );
		}

		[DbFact]
		public void OpenedRecordIsEditedAndSaved ( )
		{
			Save ( "Правкин" );
			main.DiplomFio = "Правкин";
			main.SearchCommand.Execute ( null );
			// Single holds only while no other test saves "Правкин".
			Diplom found = main.Diploms.Single ( );

			main.SendDiplomCommand.Execute ( found );
			Assert.Same ( found, main.Dipl );
			string raised = null;
			// The handler is attached after opening the record, so only the Grad change is caught.
			main.PropertyChanged += ( s, e ) => raised = e.PropertyName;
			main.Grad = main.Dipl.Grades.First ( );
			Assert.Equal ( "Grad", raised );
			main.Dipl.D2 = "изменено";
			main.SaveCommand.Execute ( main.Dipl );

			Assert.Equal ( "изменено", ReadBack ( found.Id ).D2 );
		}

		[DbFact]
		public void SearchMatchesStartOfF1 ( )
		{
			Save ( "Поисков" );
			Save ( "Поискова" );
			Save ( "Непоисков" );

			main.DiplomFio = "Поиск";
			main.SearchCommand.Execute ( null );
			// "Непоисков" contains the text but does not start with it, so it is left out.
			// Descending order puts "Поискова" before "Поисков".
			Assert.Equal ( new[] { "Поискова", "Поисков" }, main.Diploms.Select ( d => d.F1 ).OrderByDescending ( f => f ) );

			main.DiplomFio = null;
			main.SearchCommand.Execute ( null );
			// A null filter lists every stored record; the count comes from the database because
			// other tests add rows too.
			Assert.Equal ( new DataService ( ).GetDiploms ( ).Count, main.Diploms.Count );
		}

		[DbFact]
		public void NewKeepsSharedFieldsOfStoredRecord ( )
		{
			main.Dipl = NewDiplom ( "Новиков" );
			// New is refused while Dipl is unsaved, and allowed once a stored record is opened.
			Assert.False ( main.NewCommand.CanExecute ( null ) );
			main.SaveCommand.Execute ( main.Dipl );
			Diplom stored = main.Diploms.Single ( d => d.F1 == "Новиков" );

			main.SendDiplomCommand.Execute ( stored );
			Assert.True ( main.NewCommand.CanExecute ( null ) );
			main.NewCommand.Execute ( null );

			Diplom dpl = main.Dipl;
			Assert.NotSame ( stored, dpl );
			Assert.Equal ( 0, dpl.Id );
			Assert.Null ( dpl.D1 );
			Assert.Null ( dpl.F0 );
			Assert.Null ( dpl.F1 );
			Assert.Equal ( new object[] { stored.D2, stored.D3, stored.F2, stored.F3, stored.F4, stored.F5 }, new object[] { dpl.D2, dpl.D3, dpl.F2, dpl.F3, dpl.F4, dpl.F5 } );
			Assert.Equal ( stored.Grades.Select ( g => g.Name + g.NbHours + g.Mark ), dpl.Grades.Select ( g => g.Name + g.NbHours + g.Mark ) );
			Assert.All ( dpl.Grades, g => Assert.Equal ( 0, g.Id ) );
		}

		[DbFact]
		public void DeleteRemovesRecordAndItsGrades ( )
		{
			var service = new DataService ( );
			Diplom kept = NewDiplom ( "Оставлен" );
			Diplom gone = NewDiplom ( "Удалён" );
			// A name no other record uses lets the last query prove that these grade rows were
			// removed.
			gone.Grades.First ( ).Name = "Удаляемый предмет";
			service.CreateDiplom ( kept );
			service.CreateDiplom ( gone );
			Assert.Subset ( new DataService ( ).GetDiploms ( ).Select ( d => d.Id ).ToHashSet ( ), new[] { kept.Id, gone.Id }.ToHashSet ( ) );

			service.DeleteDiplom ( gone );

			var ids = new DataService ( ).GetDiploms ( ).Select ( d => d.Id ).ToList ( );
			Assert.Contains ( kept.Id, ids );
			Assert.DoesNotContain ( gone.Id, ids );
			Assert.Equal ( 2, ReadBack ( kept.Id ).Grades.Count );
			// The context is queried directly, since grades of a deleted record cannot be reached
			// through GetDiploms.
			using ( var context = new DiplomContext ( ) )
				Assert.False ( context.Grades.Any ( g => g.Name == "Удаляемый предмет" ) );
		}
	}
}
