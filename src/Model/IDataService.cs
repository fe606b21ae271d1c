/*
 * Contract for listing, creating, updating and deleting Diplom records. Each change returns an
 * int.
 */
using System.Collections.ObjectModel;

namespace Diploma.Model
{
	public interface IDataService
	{
		ObservableCollection<Diplom> GetDiploms ( );

		int CreateDiplom ( Diplom dpl );

		int UpdateDiplom ( Diplom dpl );

		int DeleteDiplom ( Diplom dpl );
	}
}
