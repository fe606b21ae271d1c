/*
 * Defines the stored entities and the Entity Framework context that maps them. A Diplom owns a
 * collection of Grade rows, and each Grade points back to one Diplom. The context's initializer
 * creates the database if needed and then runs its own CREATE TABLE statements. Those statements
 * define the columns, lengths and NOT NULL rules the entities must satisfy when saved. The
 * Diplom_Id column in Grades follows the default naming convention for the Grade.Diplom
 * association, so the two sides match without extra mapping.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;

namespace Diploma.Model
{
	public class Diplom
	{
		public Diplom ( )
		{
			// A new Diplom starts with an empty, non-null Grades collection. Code that iterates
			// it, such as a delete that removes all grades, needs no null check.
			Grades = new ObservableCollection<Grade> ( );
		}

		//Основные параметры
		[Key]
		public int Id { get; set; }

		/// <summary>
		/// Stored in a NOT NULL nvarchar(30) column. A null or longer value fails when the row is
		/// saved.
		/// </summary>
		public string D1 { get; set; }
		public string D2 { get; set; }
		public DateTime D3 { get; set; }
		public string D4 { get; set; }
		public string D5 { get; set; }
		public string D6 { get; set; }

		public string F0 { get; set; }
		public string F1 { get; set; }
		public string F2 { get; set; }
		public DateTime F3 { get; set; }
		public DateTime F4 { get; set; }
		public string F5 { get; set; }
		public string F6 { get; set; }
		public string F7 { get; set; }
		public string F8 { get; set; }

		//навигационное свойство
		public virtual ObservableCollection < Grade > Grades { get; set; }
	}

	/// <summary>
	/// Reads its connection from the configuration entry named BlankDBContext.
	/// </summary>
	public class DiplomContext : DbContext
	{
		public DbSet<Diplom> Diploms { get; set; }
		public DbSet<Grade> Grades { get; set; }

        public DiplomContext() : base("name=BlankDBContext")
        {
            // Registers the custom initializer so that the table-creation SQL below runs when the
            // context initializes the database.
            Database.SetInitializer<DiplomContext>(new DiplomContextInitializer());
        }


        /// <summary>
        /// Inherits the create-if-missing behaviour but overrides the whole initialization step, so
        /// table creation is done by explicit SQL.
        /// </summary>
        class DiplomContextInitializer : CreateDatabaseIfNotExists<DiplomContext>
        {
            public override void InitializeDatabase(DiplomContext context)
            {
                context.Database.CreateIfNotExists();
                // Both statements use IF NOT EXISTS, so rerunning them against an existing
                // database leaves its tables and data as they are.
                context.Database.ExecuteSqlCommand(_createSql1);
                // Grades is created after Diploms because its foreign key references Diploms(Id).
                context.Database.ExecuteSqlCommand(_createSql2);
            }

            /// <summary>
            /// Only D1, D3, F1, F3 and F4 are NOT NULL. The other text columns accept null, with
            /// lengths from 25 to 640 characters.
            /// </summary>
            readonly string _createSql1 = @"CREATE TABLE IF NOT EXISTS [Diploms] (
                      [Id] integer  NOT NULL PRIMARY KEY AUTOINCREMENT
                    , [D1] nvarchar(30) NOT NULL
                    , [D2] nvarchar(50) DEFAULT NULL
                    , [D3] datetime  NOT NULL
                    , [D4] nvarchar(600)  DEFAULT NULL
                    , [D5] nvarchar(25)  DEFAULT NULL
                    , [D6] nvarchar(25)  DEFAULT NULL
                   , [F0] nvarchar(50) DEFAULT NULL
                   , [F1] nvarchar(80) NOT NULL
                   , [F2] nvarchar(160) DEFAULT NULL
                    ,[F3] datetime  NOT NULL
                    ,[F4] datetime  NOT NULL
                   , [F5] nvarchar(640) DEFAULT NULL
                   , [F6] nvarchar(640) DEFAULT NULL
                   , [F7] nvarchar(640) DEFAULT NULL
                   , [F8] nvarchar(640) DEFAULT NULL
                            );";

            /// <summary>
            /// NbHours is NOT NULL, matching the non-nullable int property, while Diplom_Id may be
            /// null for a grade with no parent.
            /// </summary>
            readonly string _createSql2 = @"CREATE TABLE IF NOT EXISTS[Grades] (
                              [Id] integer   NOT NULL PRIMARY KEY AUTOINCREMENT
                              ,[Name] nvarchar(340) DEFAULT NULL 
                              ,[NbHours] integer NOT NULL
                              ,[Mark] nvarchar(20)  DEFAULT NULL
                              ,[Diplom_Id] integer DEFAULT NULL
                              ,FOREIGN KEY(Diplom_Id) REFERENCES Diploms(Id)
                              );";
        }
	}

	public class Grade
	{
		[Key]
		public int Id { get; set; }

		public string Name { get; set; }
		public int NbHours { get; set; }
		public string Mark { get; set; }

		/// <summary>
		/// Maps to the Diplom_Id column, which links each grade to one Diplom row.
		/// </summary>
		public virtual Diplom Diplom { get; set; }
	}
}
