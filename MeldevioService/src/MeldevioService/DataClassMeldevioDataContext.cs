using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Linq;
using ConnectionPool = Meldevio.ConnectionPool;

namespace MeldevioService
{
	/// <summary>
	/// The service's LINQ to SQL context over the hotel database: hotel setup, the schedule tables
	/// and the terminals.
	/// </summary>
	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="Meldevio")]
	public partial class DataClassMeldevioDataContext : System.Data.Linq.DataContext
	{
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();

		public DataClassMeldevioDataContext(System.Data.IDbConnection connection) :
				base(connection, mappingSource)
		{
		}

		public System.Data.Linq.Table<HOTELSETUP> HOTELSETUPs
		{
			get
			{
				return this.GetTable<HOTELSETUP>();
			}
		}

		public System.Data.Linq.Table<RecurringPattern> RecurringPatterns
		{
			get
			{
				return this.GetTable<RecurringPattern>();
			}
		}

		public System.Data.Linq.Table<TerminalDB.Terminal> Terminals
		{
			get
			{
				return this.GetTable<TerminalDB.Terminal>();
			}
		}

		/// <summary>
		/// The hotel's workstations. A terminal running the night audit has NightAuditRunning set
		/// until the audit ends.
		/// </summary>
		public static class TerminalDB
		{
			[Table(Name = "dbo.Terminal")]
			public class Terminal
			{
				[Column(IsPrimaryKey = true)]
				public int TerminalNumber { get; set; }

				[Column]
				public string TerminalName { get; set; }

				[Column]
				public bool NightAuditRunning { get; set; }
			}

			public static bool IsNightAuditRunning()
			{
				ConnectionPool.ConnectionPool.CreateDatabaseConnection();
				DataClassMeldevioDataContext db = new DataClassMeldevioDataContext(ConnectionPool.ConnectionPool.dbConnection);
				return db.Terminals.Where(t => t.NightAuditRunning).Count() > 0;
			}
		}
	}
}
