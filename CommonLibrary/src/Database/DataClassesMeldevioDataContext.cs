/*
 * Gives typed access to the Meldevio database tables through one LINQ to SQL context. Both
 * constructors hand the base class the same static mapping source, so the table and column
 * mappings come from the attributes on the entity classes. Each table property returns the
 * context's table for that entity type; reading the property runs no query, which happens only
 * when a query built on it is enumerated or changes are submitted.
 */
namespace CommonLibrary.Database
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;

	/// <summary>
	/// The LINQ to SQL context over the hotel database, for both mapping sets of this library.
	/// </summary>
	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="Meldevio")]
	public partial class DataClassesMeldevioDataContext : System.Data.Linq.DataContext
	{
		/// <summary>
		/// Static, so every context instance shares the mappings built from the attributes instead
		/// of building its own.
		/// </summary>
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();

		/// <summary>
		/// Takes a connection string or database file name, as the DataContext base accepts.
		/// </summary>
		public DataClassesMeldevioDataContext(string connection) :
				base(connection, mappingSource)
		{
		}

		/// <summary>
		/// Runs on a connection the caller has already created.
		/// </summary>
		public DataClassesMeldevioDataContext(System.Data.IDbConnection connection) :
				base(connection, mappingSource)
		{
		}

		/// <summary>
		/// GetTable gives the table for Template as mapped by its attributes; the properties that
		/// follow work the same way for their own entity types.
		/// </summary>
		public System.Data.Linq.Table<Template> Templates
		{
			get
			{
				return this.GetTable<Template>();
			}
		}

		public System.Data.Linq.Table<AnalyticMISBudget> AnalyticMISBudgets
		{
			get
			{
				return this.GetTable<AnalyticMISBudget>();
			}
		}

		public System.Data.Linq.Table<AnalyticBudget> AnalyticBudgets
		{
			get
			{
				return this.GetTable<AnalyticBudget>();
			}
		}

		public System.Data.Linq.Table<CampaignCode> CampaignCodes
		{
			get
			{
				return this.GetTable<CampaignCode>();
			}
		}

		public System.Data.Linq.Table<CONFERENCEROOMTYPE> CONFERENCEROOMTYPEs
		{
			get
			{
				return this.GetTable<CONFERENCEROOMTYPE>();
			}
		}

		public System.Data.Linq.Table<Customer> Customers
		{
			get
			{
				return this.GetTable<Customer>();
			}
		}

		public System.Data.Linq.Table<PERSONEL> PERSONELs
		{
			get
			{
				return this.GetTable<PERSONEL>();
			}
		}

		public System.Data.Linq.Table<POINTOFSALE> POINTOFSALEs
		{
			get
			{
				return this.GetTable<POINTOFSALE>();
			}
		}

		public System.Data.Linq.Table<Product> Products
		{
			get
			{
				return this.GetTable<Product>();
			}
		}

		public System.Data.Linq.Table<ProjectCode> ProjectCodes
		{
			get
			{
				return this.GetTable<ProjectCode>();
			}
		}

		public System.Data.Linq.Table<ROOMTYPE> ROOMTYPEs
		{
			get
			{
				return this.GetTable<ROOMTYPE>();
			}
		}

		public System.Data.Linq.Table<SEGMENT> SEGMENTs
		{
			get
			{
				return this.GetTable<SEGMENT>();
			}
		}

		public System.Data.Linq.Table<HOTELSETUP> HOTELSETUPs
		{
			get
			{
				return this.GetTable<HOTELSETUP>();
			}
		}

		public System.Data.Linq.Table<HotelSetup_DefaultValue> HotelSetup_DefaultValues
		{
			get
			{
				return this.GetTable<HotelSetup_DefaultValue>();
			}
		}

		public System.Data.Linq.Table<Account> Accounts
		{
			get
			{
				return this.GetTable<Account>();
			}
		}
	}
}
