using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;

namespace Diploma.Model
{
	/// <summary>
	/// Found by Entity Framework in the assembly of DiplomContext. The served System.Data.SQLite
	/// gives no provider factory for its connection, so this resolver names it.
	/// </summary>
	public class SQLiteConfiguration : DbConfiguration
	{
		public SQLiteConfiguration ( )
		{
			SetProviderFactoryResolver ( new FactoryResolver ( ) );
		}

		private class FactoryResolver : IDbProviderFactoryResolver
		{
			public DbProviderFactory ResolveProviderFactory ( DbConnection connection )
			{
				if ( connection is SQLiteConnection )
					return SQLiteFactory.Instance;
				return DbProviderFactories.GetFactory ( connection );
			}
		}
	}
}
