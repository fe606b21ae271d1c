/*
 * Implements IDataService over one DiplomContext that lives as long as this service. Diploms
 * returned by GetDiploms stay tracked by that context. Update and delete therefore work on those
 * same instances, and SaveChanges writes whatever edits were made to them.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Diploma.Model
{
	public class DataService : IDataService
	{
		/// <summary>
		/// Created once per service and shared by all methods, so entity tracking carries over
		/// between calls.
		/// </summary>
		private DiplomContext context;

		public DataService ( )
		{
			context = new DiplomContext ( );
		}

		public ObservableCollection<Diplom> GetDiploms ( )
		{
			// Copies the current table contents into a new collection each call. Later database
			// changes do not appear in it.
			ObservableCollection<Diplom> coll = new ObservableCollection<Diplom> ( );
			foreach ( Diplom item in context.Diploms )
				coll.Add ( item );
			return coll;
		}

		public int CreateDiplom ( Diplom dpl )
		{
			context.Diploms.Add ( dpl );
			context.SaveChanges ( );
			// After SaveChanges the database-generated key has been written back into dpl, so a
			// new record returns its assigned Id.
			return dpl.Id;
		}

		public int UpdateDiplom ( Diplom dpl )
		{
			// Adds nothing to the context. dpl must already be tracked, for example an item from
			// GetDiploms, or its edits are not saved.
			context.SaveChanges ( );
			return dpl.Id;
		}

		public int DeleteDiplom ( Diplom dpl )
		{
			// Child grades are removed before the parent, so the Grades rows that reference
			// Diploms(Id) are deleted in the same save.
			context.Grades.RemoveRange ( dpl.Grades );

			context.Diploms.Remove ( dpl );
			context.SaveChanges ( );

			// Returns 0 regardless of how many rows were removed.
			return 0;
		}
	}
}
