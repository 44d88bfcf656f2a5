#pragma warning disable 1591

namespace CommonLibrary.Database
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	/// <summary>
	/// Rows are read from and written to dbo.Customer. Each property's ColumnAttribute names its
	/// backing field in Storage, so LINQ to SQL fills the fields directly when it builds an object
	/// from a row. Those loads run no setter and raise no events, which means nothing in the
	/// setters acts as validation for data read from the database.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Customer")]
	public class Customer : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance serves every PropertyChanging notification, so a change allocates no
		/// event arguments on this side. The cost is that handlers cannot tell from it which
		/// property is about to change; only the PropertyChanged call that follows carries the
		/// property name.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Backing field for the primary key. It is a plain int because the column is NOT NULL, so
		/// a new Customer starts at 0 until a number is assigned.
		/// </summary>
		private int _CustomerNumber;
		
		/// <summary>
		/// String columns hold null when unset. Each column's maximum length is declared only in
		/// its DbType, and no setter trims or checks length, so an overlong value is passed on to
		/// the database as it is.
		/// </summary>
		private string _FirstName;
		
		private string _LastName;
		
		private string _Address1;
		
		private string _Address2;
		
		private string _Address3;
		
		private string _ZipCodeOverwrite;

		private string _PhoneNumber;
		
		private string _TelexNumber;
		
		private string _FaxNumber;
		
		private string _CompanyForm;
		
		private string _CompanyNumber;
		
		/// <summary>
		/// Money columns map to decimal?, so null means the row has no value, which is distinct
		/// from zero.
		/// </summary>
		private System.Nullable<decimal> _CreditMax;
		
		private System.Nullable<int> _SplitBillNumber;
		
		private System.Nullable<decimal> _Restaurant;
		
		/// <summary>
		/// This and the other VarChar(8) columns are kept as raw strings. The class does no parsing
		/// or checking of their content.
		/// </summary>
		private string _EstablishDate;
		
		/// <summary>
		/// Key column paired with _SEGMENT, which is the reference field declared further down. Its
		/// setter refuses changes once that reference holds a loaded or assigned value.
		/// </summary>
		private System.Nullable<short> _SegmentNumber;
		
		/// <summary>
		/// Key column paired with _POINTOFSALE, with the same rule as _SegmentNumber.
		/// </summary>
		private System.Nullable<short> _PointOfSaleNumber;
		
		private System.Nullable<short> _GuestTypeNumber;
		
		private System.Nullable<int> _PurposeCodeNumber;
		
		private string _ArchiveDate;
		
		private string _IATANumber;
		
		private System.Nullable<short> _MarkAsDeleted;
		
		private string _CellPhoneNumber;
		
		private string _Title;
		
		private string _WWWAddress;
		
		private string _SalesMan;
		
		private string _FlagA;
		
		private string _FlagB;
		
		private string _FlagC;
		
		private string _FlagD;
		
		private string _ROWNER;
		
		private string _ROWNERTITLE;
		
		private System.Nullable<int> _NBDATECARD;
		
		private string _MemberCardNumber;
		
		private System.Nullable<decimal> _ProvisionAccount;
		
		private System.Nullable<short> _NetCash;
		
		private string _NBDATE;
		
		private string _GenderTitle;
		
		private System.Nullable<int> _CountryNumber;
		
		private System.Nullable<int> _CurrencyNumber;
		
		private string _CityOverWrite;
		
		private string _DeletedDate;
		
		private System.Nullable<decimal> _ProvisionBill;
		
		private string _FollowUpDate;
		
		private System.Nullable<int> _CompanyLinkNumber;
		
		private System.Nullable<int> _AgencyLinkNumber;
		
		private System.Nullable<int> _AgentLinkNumber;
		
		private System.Nullable<short> _WhoMadeCustomer;
		
		private System.Nullable<int> _SalesManNumber;
		
		private System.Nullable<int> _HotelNumber;
		
		private System.Nullable<short> _PaymentAfterMonth;
		
		private System.Nullable<short> _PaymentAfterDays;
		
		private System.Nullable<int> _PaymentTypeWareNumber;
		
		/// <summary>
		/// Bit columns that allow NULL map to bool?, giving three states: true, false and null.
		/// </summary>
		private System.Nullable<bool> _LocalHotel;
		
		private System.Nullable<int> _ExternDebitorNumber;
		
		private System.Nullable<int> _BillTypeNumber;
		
		private System.Nullable<int> _InvoiceFee;
		
		private System.Nullable<int> _CustomerStatus;
		
		/// <summary>
		/// Backed by a NOT NULL SmallInt, so this is a plain short that starts at 0 on a new
		/// instance.
		/// </summary>
		private short _CustomerTypeNumber;
		
		private System.Nullable<short> _DeviceType;
		
		private System.Nullable<int> _MappedCustomerNumber;
		
		private string _PassPortNumber;
		
		/// <summary>
		/// TinyInt maps to byte?, so this holds a number from 0 to 255 or null rather than a bool.
		/// For example, 2 is a legal value that a bool could not hold.
		/// </summary>
		private System.Nullable<byte> _IsSmoker;
		
		private string _BonusCardCode;
		
		private System.Nullable<int> _LedgerWareNumber;
		
		private System.Nullable<bool> _NoNews;
		
		private System.Nullable<bool> _EmailAsked;
		
		private System.Nullable<int> _BonusPaymentNumber;
		
		private System.Nullable<short> _OnlineRates;

		private System.Nullable<short> _OnlineAvailability;
		
		/// <summary>
		/// Bit NOT NULL, so this is a plain bool that starts as false and can never be null.
		/// </summary>
		private bool _ProvisionPostOnGuest;
		
		private System.Nullable<int> _ColourSetting;
		
		private string _DebtorAccount;
		
		/// <summary>
		/// Child Transaction rows whose HotelCustomerNumber equals this CustomerNumber, as declared
		/// on the Transactions association.
		/// </summary>
		private EntitySet<Transaction> _Transactions;
		
		private EntitySet<FOLIO> _FOLIOs;
		
		/// <summary>
		/// Holds the parent POINTOFSALE. A default EntityRef has no entity and reports no loaded or
		/// assigned value until the property is set or LINQ to SQL loads it.
		/// </summary>
		private EntityRef<POINTOFSALE> _POINTOFSALE;
		
		private EntityRef<SEGMENT> _SEGMENT;
		
		/// <summary>
		/// Only the association fields need setting up here. Every column field keeps its CLR
		/// default, which is null for strings and nullables and 0 or false for the NOT NULL
		/// columns.
		/// </summary>
		public Customer()
		{
			// Passing the attach and detach callbacks makes each Add or Remove on these sets also
			// update the child's Customer reference, so both sides of the link stay in step.
			this._Transactions = new EntitySet<Transaction>(new Action<Transaction>(this.attach_Transactions), new Action<Transaction>(this.detach_Transactions));
			this._FOLIOs = new EntitySet<FOLIO>(new Action<FOLIO>(this.attach_FOLIOs), new Action<FOLIO>(this.detach_FOLIOs));
			// Starts the reference empty, so HasLoadedOrAssignedValue is false. That leaves
			// PointOfSaleNumber and SegmentNumber freely settable until the references are
			// assigned or loaded.
			this._POINTOFSALE = default(EntityRef<POINTOFSALE>);
			this._SEGMENT = default(EntityRef<SEGMENT>);
		}
		
		/// <summary>
		/// This value identifies the row and is the ThisKey of both child associations, so
		/// Transactions and FOLIOs are matched against it.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CustomerNumber", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int CustomerNumber
		{
			get
			{
				return this._CustomerNumber;
			}
			set
			{
				// The write happens only when the value differs. Assigning the current value
				// therefore raises no events and marks nothing as changed.
				if ((this._CustomerNumber != value))
				{
					// PropertyChanging fires before the field is written so a listener can record
					// the old value. If these two steps were swapped, the listener would only ever
					// see the new value.
					this.SendPropertyChanging();
					this._CustomerNumber = value;
					this.SendPropertyChanged("CustomerNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FirstName", DbType="VarChar(50)")]
		public string FirstName
		{
			get
			{
				return this._FirstName;
			}
			set
			{
				// String != compares contents, and null and the empty string count as unequal.
				// Switching a value between the two therefore raises both events and is recorded
				// as a change.
				if ((this._FirstName != value))
				{
					this.SendPropertyChanging();
					this._FirstName = value;
					this.SendPropertyChanged("FirstName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastName", DbType="VarChar(50)")]
		public string LastName
		{
			get
			{
				return this._LastName;
			}
			set
			{
				if ((this._LastName != value))
				{
					this.SendPropertyChanging();
					this._LastName = value;
					this.SendPropertyChanged("LastName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Address1", DbType="VarChar(50)")]
		public string Address1
		{
			get
			{
				return this._Address1;
			}
			set
			{
				if ((this._Address1 != value))
				{
					this.SendPropertyChanging();
					this._Address1 = value;
					this.SendPropertyChanged("Address1");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Address2", DbType="VarChar(50)")]
		public string Address2
		{
			get
			{
				return this._Address2;
			}
			set
			{
				if ((this._Address2 != value))
				{
					this.SendPropertyChanging();
					this._Address2 = value;
					this.SendPropertyChanged("Address2");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Address3", DbType="VarChar(50)")]
		public string Address3
		{
			get
			{
				return this._Address3;
			}
			set
			{
				if ((this._Address3 != value))
				{
					this.SendPropertyChanging();
					this._Address3 = value;
					this.SendPropertyChanged("Address3");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ZipCodeOverwrite", DbType="VarChar(10)")]
		public string ZipCodeOverwrite
		{
			get
			{
				return this._ZipCodeOverwrite;
			}
			set
			{
				if ((this._ZipCodeOverwrite != value))
				{
					this.SendPropertyChanging();
					this._ZipCodeOverwrite = value;
					this.SendPropertyChanged("ZipCodeOverwrite");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PhoneNumber", DbType="VarChar(30)")]
		public string PhoneNumber
		{
			get
			{
				return this._PhoneNumber;
			}
			set
			{
				if ((this._PhoneNumber != value))
				{
					this.SendPropertyChanging();
					this._PhoneNumber = value;
					this.SendPropertyChanged("PhoneNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TelexNumber", DbType="VarChar(30)")]
		public string TelexNumber
		{
			get
			{
				return this._TelexNumber;
			}
			set
			{
				if ((this._TelexNumber != value))
				{
					this.SendPropertyChanging();
					this._TelexNumber = value;
					this.SendPropertyChanged("TelexNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FaxNumber", DbType="VarChar(30)")]
		public string FaxNumber
		{
			get
			{
				return this._FaxNumber;
			}
			set
			{
				if ((this._FaxNumber != value))
				{
					this.SendPropertyChanging();
					this._FaxNumber = value;
					this.SendPropertyChanged("FaxNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CompanyForm", DbType="VarChar(15)")]
		public string CompanyForm
		{
			get
			{
				return this._CompanyForm;
			}
			set
			{
				if ((this._CompanyForm != value))
				{
					this.SendPropertyChanging();
					this._CompanyForm = value;
					this.SendPropertyChanged("CompanyForm");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CompanyNumber", DbType="VarChar(30)")]
		public string CompanyNumber
		{
			get
			{
				return this._CompanyNumber;
			}
			set
			{
				if ((this._CompanyNumber != value))
				{
					this.SendPropertyChanging();
					this._CompanyNumber = value;
					this.SendPropertyChanged("CompanyNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreditMax", DbType="Money")]
		public System.Nullable<decimal> CreditMax
		{
			get
			{
				return this._CreditMax;
			}
			set
			{
				// This is the lifted != on decimal?. Null against null counts as equal and skips
				// the events, while null against 0 counts as unequal. For example, changing from
				// null to 0m raises both events and stores 0.
				if ((this._CreditMax != value))
				{
					this.SendPropertyChanging();
					this._CreditMax = value;
					this.SendPropertyChanged("CreditMax");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SplitBillNumber", DbType="Int")]
		public System.Nullable<int> SplitBillNumber
		{
			get
			{
				return this._SplitBillNumber;
			}
			set
			{
				if ((this._SplitBillNumber != value))
				{
					this.SendPropertyChanging();
					this._SplitBillNumber = value;
					this.SendPropertyChanged("SplitBillNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Restaurant", DbType="Money")]
		public System.Nullable<decimal> Restaurant
		{
			get
			{
				return this._Restaurant;
			}
			set
			{
				if ((this._Restaurant != value))
				{
					this.SendPropertyChanging();
					this._Restaurant = value;
					this.SendPropertyChanged("Restaurant");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EstablishDate", DbType="VarChar(8)")]
		public string EstablishDate
		{
			get
			{
				return this._EstablishDate;
			}
			set
			{
				if ((this._EstablishDate != value))
				{
					this.SendPropertyChanging();
					this._EstablishDate = value;
					this.SendPropertyChanged("EstablishDate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SegmentNumber", DbType="SmallInt")]
		public System.Nullable<short> SegmentNumber
		{
			get
			{
				return this._SegmentNumber;
			}
			set
			{
				if ((this._SegmentNumber != value))
				{
					// If SEGMENT was already loaded or assigned, changing the raw key here would
					// leave it out of step with the object reference, so the setter throws
					// ForeignKeyReferenceAlreadyHasValueException instead. In that case, change
					// the segment through SEGMENT. Because the check sits inside the inequality
					// test, reassigning the same number never throws.
					if (this._SEGMENT.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._SegmentNumber = value;
					this.SendPropertyChanged("SegmentNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PointOfSaleNumber", DbType="SmallInt")]
		public System.Nullable<short> PointOfSaleNumber
		{
			get
			{
				return this._PointOfSaleNumber;
			}
			set
			{
				if ((this._PointOfSaleNumber != value))
				{
					// Same guard as SegmentNumber, tied to _POINTOFSALE. Once that reference is
					// loaded or assigned, a different number here throws, and the POINTOFSALE
					// property must be used instead.
					if (this._POINTOFSALE.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._PointOfSaleNumber = value;
					this.SendPropertyChanged("PointOfSaleNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GuestTypeNumber", DbType="SmallInt")]
		public System.Nullable<short> GuestTypeNumber
		{
			get
			{
				return this._GuestTypeNumber;
			}
			set
			{
				if ((this._GuestTypeNumber != value))
				{
					this.SendPropertyChanging();
					this._GuestTypeNumber = value;
					this.SendPropertyChanged("GuestTypeNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PurposeCodeNumber", DbType="Int")]
		public System.Nullable<int> PurposeCodeNumber
		{
			get
			{
				return this._PurposeCodeNumber;
			}
			set
			{
				if ((this._PurposeCodeNumber != value))
				{
					this.SendPropertyChanging();
					this._PurposeCodeNumber = value;
					this.SendPropertyChanged("PurposeCodeNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ArchiveDate", DbType="VarChar(8)")]
		public string ArchiveDate
		{
			get
			{
				return this._ArchiveDate;
			}
			set
			{
				if ((this._ArchiveDate != value))
				{
					this.SendPropertyChanging();
					this._ArchiveDate = value;
					this.SendPropertyChanged("ArchiveDate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IATANumber", DbType="VarChar(30)")]
		public string IATANumber
		{
			get
			{
				return this._IATANumber;
			}
			set
			{
				if ((this._IATANumber != value))
				{
					this.SendPropertyChanging();
					this._IATANumber = value;
					this.SendPropertyChanged("IATANumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MarkAsDeleted", DbType="SmallInt")]
		public System.Nullable<short> MarkAsDeleted
		{
			get
			{
				return this._MarkAsDeleted;
			}
			set
			{
				if ((this._MarkAsDeleted != value))
				{
					this.SendPropertyChanging();
					this._MarkAsDeleted = value;
					this.SendPropertyChanged("MarkAsDeleted");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CellPhoneNumber", DbType="VarChar(30)")]
		public string CellPhoneNumber
		{
			get
			{
				return this._CellPhoneNumber;
			}
			set
			{
				if ((this._CellPhoneNumber != value))
				{
					this.SendPropertyChanging();
					this._CellPhoneNumber = value;
					this.SendPropertyChanged("CellPhoneNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Title", DbType="VarChar(100)")]
		public string Title
		{
			get
			{
				return this._Title;
			}
			set
			{
				if ((this._Title != value))
				{
					this.SendPropertyChanging();
					this._Title = value;
					this.SendPropertyChanged("Title");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WWWAddress", DbType="VarChar(100)")]
		public string WWWAddress
		{
			get
			{
				return this._WWWAddress;
			}
			set
			{
				if ((this._WWWAddress != value))
				{
					this.SendPropertyChanging();
					this._WWWAddress = value;
					this.SendPropertyChanged("WWWAddress");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SalesMan", DbType="VarChar(100)")]
		public string SalesMan
		{
			get
			{
				return this._SalesMan;
			}
			set
			{
				if ((this._SalesMan != value))
				{
					this.SendPropertyChanging();
					this._SalesMan = value;
					this.SendPropertyChanged("SalesMan");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FlagA", DbType="VarChar(300)")]
		public string FlagA
		{
			get
			{
				return this._FlagA;
			}
			set
			{
				if ((this._FlagA != value))
				{
					this.SendPropertyChanging();
					this._FlagA = value;
					this.SendPropertyChanged("FlagA");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FlagB", DbType="VarChar(300)")]
		public string FlagB
		{
			get
			{
				return this._FlagB;
			}
			set
			{
				if ((this._FlagB != value))
				{
					this.SendPropertyChanging();
					this._FlagB = value;
					this.SendPropertyChanged("FlagB");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FlagC", DbType="VarChar(300)")]
		public string FlagC
		{
			get
			{
				return this._FlagC;
			}
			set
			{
				if ((this._FlagC != value))
				{
					this.SendPropertyChanging();
					this._FlagC = value;
					this.SendPropertyChanged("FlagC");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FlagD", DbType="VarChar(300)")]
		public string FlagD
		{
			get
			{
				return this._FlagD;
			}
			set
			{
				if ((this._FlagD != value))
				{
					this.SendPropertyChanging();
					this._FlagD = value;
					this.SendPropertyChanged("FlagD");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ROWNER", DbType="VarChar(100)")]
		public string ROWNER
		{
			get
			{
				return this._ROWNER;
			}
			set
			{
				if ((this._ROWNER != value))
				{
					this.SendPropertyChanging();
					this._ROWNER = value;
					this.SendPropertyChanged("ROWNER");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ROWNERTITLE", DbType="VarChar(30)")]
		public string ROWNERTITLE
		{
			get
			{
				return this._ROWNERTITLE;
			}
			set
			{
				if ((this._ROWNERTITLE != value))
				{
					this.SendPropertyChanging();
					this._ROWNERTITLE = value;
					this.SendPropertyChanged("ROWNERTITLE");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NBDATECARD", DbType="Int")]
		public System.Nullable<int> NBDATECARD
		{
			get
			{
				return this._NBDATECARD;
			}
			set
			{
				if ((this._NBDATECARD != value))
				{
					this.SendPropertyChanging();
					this._NBDATECARD = value;
					this.SendPropertyChanged("NBDATECARD");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MemberCardNumber", DbType="VarChar(128)")]
		public string MemberCardNumber
		{
			get
			{
				return this._MemberCardNumber;
			}
			set
			{
				if ((this._MemberCardNumber != value))
				{
					this.SendPropertyChanging();
					this._MemberCardNumber = value;
					this.SendPropertyChanged("MemberCardNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProvisionAccount", DbType="Money")]
		public System.Nullable<decimal> ProvisionAccount
		{
			get
			{
				return this._ProvisionAccount;
			}
			set
			{
				if ((this._ProvisionAccount != value))
				{
					this.SendPropertyChanging();
					this._ProvisionAccount = value;
					this.SendPropertyChanged("ProvisionAccount");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NetCash", DbType="SmallInt")]
		public System.Nullable<short> NetCash
		{
			get
			{
				return this._NetCash;
			}
			set
			{
				if ((this._NetCash != value))
				{
					this.SendPropertyChanging();
					this._NetCash = value;
					this.SendPropertyChanged("NetCash");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NBDATE", DbType="VarChar(8)")]
		public string NBDATE
		{
			get
			{
				return this._NBDATE;
			}
			set
			{
				if ((this._NBDATE != value))
				{
					this.SendPropertyChanging();
					this._NBDATE = value;
					this.SendPropertyChanged("NBDATE");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GenderTitle", DbType="VarChar(50)")]
		public string GenderTitle
		{
			get
			{
				return this._GenderTitle;
			}
			set
			{
				if ((this._GenderTitle != value))
				{
					this.SendPropertyChanging();
					this._GenderTitle = value;
					this.SendPropertyChanged("GenderTitle");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CountryNumber", DbType="Int")]
		public System.Nullable<int> CountryNumber
		{
			get
			{
				return this._CountryNumber;
			}
			set
			{
				if ((this._CountryNumber != value))
				{
					this.SendPropertyChanging();
					this._CountryNumber = value;
					this.SendPropertyChanged("CountryNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CurrencyNumber", DbType="Int")]
		public System.Nullable<int> CurrencyNumber
		{
			get
			{
				return this._CurrencyNumber;
			}
			set
			{
				if ((this._CurrencyNumber != value))
				{
					this.SendPropertyChanging();
					this._CurrencyNumber = value;
					this.SendPropertyChanged("CurrencyNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CityOverWrite", DbType="VarChar(50)")]
		public string CityOverWrite
		{
			get
			{
				return this._CityOverWrite;
			}
			set
			{
				if ((this._CityOverWrite != value))
				{
					this.SendPropertyChanging();
					this._CityOverWrite = value;
					this.SendPropertyChanged("CityOverWrite");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DeletedDate", DbType="VarChar(8)")]
		public string DeletedDate
		{
			get
			{
				return this._DeletedDate;
			}
			set
			{
				if ((this._DeletedDate != value))
				{
					this.SendPropertyChanging();
					this._DeletedDate = value;
					this.SendPropertyChanged("DeletedDate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProvisionBill", DbType="Money")]
		public System.Nullable<decimal> ProvisionBill
		{
			get
			{
				return this._ProvisionBill;
			}
			set
			{
				if ((this._ProvisionBill != value))
				{
					this.SendPropertyChanging();
					this._ProvisionBill = value;
					this.SendPropertyChanged("ProvisionBill");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FollowUpDate", DbType="VarChar(8)")]
		public string FollowUpDate
		{
			get
			{
				return this._FollowUpDate;
			}
			set
			{
				if ((this._FollowUpDate != value))
				{
					this.SendPropertyChanging();
					this._FollowUpDate = value;
					this.SendPropertyChanged("FollowUpDate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CompanyLinkNumber", DbType="Int")]
		public System.Nullable<int> CompanyLinkNumber
		{
			get
			{
				return this._CompanyLinkNumber;
			}
			set
			{
				if ((this._CompanyLinkNumber != value))
				{
					this.SendPropertyChanging();
					this._CompanyLinkNumber = value;
					this.SendPropertyChanged("CompanyLinkNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AgencyLinkNumber", DbType="Int")]
		public System.Nullable<int> AgencyLinkNumber
		{
			get
			{
				return this._AgencyLinkNumber;
			}
			set
			{
				if ((this._AgencyLinkNumber != value))
				{
					this.SendPropertyChanging();
					this._AgencyLinkNumber = value;
					this.SendPropertyChanged("AgencyLinkNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AgentLinkNumber", DbType="Int")]
		public System.Nullable<int> AgentLinkNumber
		{
			get
			{
				return this._AgentLinkNumber;
			}
			set
			{
				if ((this._AgentLinkNumber != value))
				{
					this.SendPropertyChanging();
					this._AgentLinkNumber = value;
					this.SendPropertyChanged("AgentLinkNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WhoMadeCustomer", DbType="SmallInt")]
		public System.Nullable<short> WhoMadeCustomer
		{
			get
			{
				return this._WhoMadeCustomer;
			}
			set
			{
				if ((this._WhoMadeCustomer != value))
				{
					this.SendPropertyChanging();
					this._WhoMadeCustomer = value;
					this.SendPropertyChanged("WhoMadeCustomer");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SalesManNumber", DbType="Int")]
		public System.Nullable<int> SalesManNumber
		{
			get
			{
				return this._SalesManNumber;
			}
			set
			{
				if ((this._SalesManNumber != value))
				{
					this.SendPropertyChanging();
					this._SalesManNumber = value;
					this.SendPropertyChanged("SalesManNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HotelNumber", DbType="Int")]
		public System.Nullable<int> HotelNumber
		{
			get
			{
				return this._HotelNumber;
			}
			set
			{
				if ((this._HotelNumber != value))
				{
					this.SendPropertyChanging();
					this._HotelNumber = value;
					this.SendPropertyChanged("HotelNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PaymentAfterMonth", DbType="SmallInt")]
		public System.Nullable<short> PaymentAfterMonth
		{
			get
			{
				return this._PaymentAfterMonth;
			}
			set
			{
				if ((this._PaymentAfterMonth != value))
				{
					this.SendPropertyChanging();
					this._PaymentAfterMonth = value;
					this.SendPropertyChanged("PaymentAfterMonth");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PaymentAfterDays", DbType="SmallInt")]
		public System.Nullable<short> PaymentAfterDays
		{
			get
			{
				return this._PaymentAfterDays;
			}
			set
			{
				if ((this._PaymentAfterDays != value))
				{
					this.SendPropertyChanging();
					this._PaymentAfterDays = value;
					this.SendPropertyChanged("PaymentAfterDays");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PaymentTypeWareNumber", DbType="Int")]
		public System.Nullable<int> PaymentTypeWareNumber
		{
			get
			{
				return this._PaymentTypeWareNumber;
			}
			set
			{
				if ((this._PaymentTypeWareNumber != value))
				{
					this.SendPropertyChanging();
					this._PaymentTypeWareNumber = value;
					this.SendPropertyChanged("PaymentTypeWareNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LocalHotel", DbType="Bit")]
		public System.Nullable<bool> LocalHotel
		{
			get
			{
				return this._LocalHotel;
			}
			set
			{
				if ((this._LocalHotel != value))
				{
					this.SendPropertyChanging();
					this._LocalHotel = value;
					this.SendPropertyChanged("LocalHotel");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ExternDebitorNumber", DbType="Int")]
		public System.Nullable<int> ExternDebitorNumber
		{
			get
			{
				return this._ExternDebitorNumber;
			}
			set
			{
				if ((this._ExternDebitorNumber != value))
				{
					this.SendPropertyChanging();
					this._ExternDebitorNumber = value;
					this.SendPropertyChanged("ExternDebitorNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BillTypeNumber", DbType="Int")]
		public System.Nullable<int> BillTypeNumber
		{
			get
			{
				return this._BillTypeNumber;
			}
			set
			{
				if ((this._BillTypeNumber != value))
				{
					this.SendPropertyChanging();
					this._BillTypeNumber = value;
					this.SendPropertyChanged("BillTypeNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InvoiceFee", DbType="Int")]
		public System.Nullable<int> InvoiceFee
		{
			get
			{
				return this._InvoiceFee;
			}
			set
			{
				if ((this._InvoiceFee != value))
				{
					this.SendPropertyChanging();
					this._InvoiceFee = value;
					this.SendPropertyChanged("InvoiceFee");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CustomerStatus", DbType="Int")]
		public System.Nullable<int> CustomerStatus
		{
			get
			{
				return this._CustomerStatus;
			}
			set
			{
				if ((this._CustomerStatus != value))
				{
					this.SendPropertyChanging();
					this._CustomerStatus = value;
					this.SendPropertyChanged("CustomerStatus");
				}
			}
		}
		
		/// <summary>
		/// The only NOT NULL column besides the key and ProvisionPostOnGuest. A Customer inserted
		/// without setting it sends 0.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CustomerTypeNumber", DbType="SmallInt NOT NULL")]
		public short CustomerTypeNumber
		{
			get
			{
				return this._CustomerTypeNumber;
			}
			set
			{
				if ((this._CustomerTypeNumber != value))
				{
					this.SendPropertyChanging();
					this._CustomerTypeNumber = value;
					this.SendPropertyChanged("CustomerTypeNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DeviceType", DbType="SmallInt")]
		public System.Nullable<short> DeviceType
		{
			get
			{
				return this._DeviceType;
			}
			set
			{
				if ((this._DeviceType != value))
				{
					this.SendPropertyChanging();
					this._DeviceType = value;
					this.SendPropertyChanged("DeviceType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MappedCustomerNumber", DbType="Int")]
		public System.Nullable<int> MappedCustomerNumber
		{
			get
			{
				return this._MappedCustomerNumber;
			}
			set
			{
				if ((this._MappedCustomerNumber != value))
				{
					this.SendPropertyChanging();
					this._MappedCustomerNumber = value;
					this.SendPropertyChanged("MappedCustomerNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PassPortNumber", DbType="VarChar(25)")]
		public string PassPortNumber
		{
			get
			{
				return this._PassPortNumber;
			}
			set
			{
				if ((this._PassPortNumber != value))
				{
					this.SendPropertyChanging();
					this._PassPortNumber = value;
					this.SendPropertyChanged("PassPortNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsSmoker", DbType="TinyInt")]
		public System.Nullable<byte> IsSmoker
		{
			get
			{
				return this._IsSmoker;
			}
			set
			{
				if ((this._IsSmoker != value))
				{
					this.SendPropertyChanging();
					this._IsSmoker = value;
					this.SendPropertyChanged("IsSmoker");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BonusCardCode", DbType="VarChar(255)")]
		public string BonusCardCode
		{
			get
			{
				return this._BonusCardCode;
			}
			set
			{
				if ((this._BonusCardCode != value))
				{
					this.SendPropertyChanging();
					this._BonusCardCode = value;
					this.SendPropertyChanged("BonusCardCode");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LedgerWareNumber", DbType="Int")]
		public System.Nullable<int> LedgerWareNumber
		{
			get
			{
				return this._LedgerWareNumber;
			}
			set
			{
				if ((this._LedgerWareNumber != value))
				{
					this.SendPropertyChanging();
					this._LedgerWareNumber = value;
					this.SendPropertyChanged("LedgerWareNumber");
				}
			}
		}
		
		/// <summary>
		/// Because null is a possible value, code that needs a plain bool must choose what null
		/// means, for example with GetValueOrDefault, rather than casting.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NoNews", DbType="Bit")]
		public System.Nullable<bool> NoNews
		{
			get
			{
				return this._NoNews;
			}
			set
			{
				if ((this._NoNews != value))
				{
					this.SendPropertyChanging();
					this._NoNews = value;
					this.SendPropertyChanged("NoNews");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EmailAsked", DbType="Bit")]
		public System.Nullable<bool> EmailAsked
		{
			get
			{
				return this._EmailAsked;
			}
			set
			{
				if ((this._EmailAsked != value))
				{
					this.SendPropertyChanging();
					this._EmailAsked = value;
					this.SendPropertyChanged("EmailAsked");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BonusPaymentNumber", DbType="Int")]
		public System.Nullable<int> BonusPaymentNumber
		{
			get
			{
				return this._BonusPaymentNumber;
			}
			set
			{
				if ((this._BonusPaymentNumber != value))
				{
					this.SendPropertyChanging();
					this._BonusPaymentNumber = value;
					this.SendPropertyChanged("BonusPaymentNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OnlineRates", DbType="SmallInt")]
		public System.Nullable<short> OnlineRates
		{
			get
			{
				return this._OnlineRates;
			}
			set
			{
				if ((this._OnlineRates != value))
				{
					this.SendPropertyChanging();
					this._OnlineRates = value;
					this.SendPropertyChanged("OnlineRates");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OnlineAvailability", DbType="SmallInt")]
		public System.Nullable<short> OnlineAvailability
		{
			get
			{
				return this._OnlineAvailability;
			}
			set
			{
				if ((this._OnlineAvailability != value))
				{
					this.SendPropertyChanging();
					this._OnlineAvailability = value;
					this.SendPropertyChanged("OnlineAvailability");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProvisionPostOnGuest", DbType="Bit NOT NULL")]
		public bool ProvisionPostOnGuest
		{
			get
			{
				return this._ProvisionPostOnGuest;
			}
			set
			{
				if ((this._ProvisionPostOnGuest != value))
				{
					this.SendPropertyChanging();
					this._ProvisionPostOnGuest = value;
					this.SendPropertyChanged("ProvisionPostOnGuest");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ColourSetting", DbType="Int")]
		public System.Nullable<int> ColourSetting
		{
			get
			{
				return this._ColourSetting;
			}
			set
			{
				if ((this._ColourSetting != value))
				{
					this.SendPropertyChanging();
					this._ColourSetting = value;
					this.SendPropertyChanged("ColourSetting");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DebtorAccount", DbType="VarChar(200)")]
		public string DebtorAccount
		{
			get
			{
				return this._DebtorAccount;
			}
			set
			{
				if ((this._DebtorAccount != value))
				{
					this.SendPropertyChanging();
					this._DebtorAccount = value;
					this.SendPropertyChanged("DebtorAccount");
				}
			}
		}
		
		/// <summary>
		/// Links each Transaction whose HotelCustomerNumber matches this CustomerNumber. Because
		/// the foreign key sits on the Transaction side, this side has no IsForeignKey flag.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Customer_Transaction", Storage="_Transactions", ThisKey="CustomerNumber", OtherKey="HotelCustomerNumber")]
		public EntitySet<Transaction> Transactions
		{
			get
			{
				return this._Transactions;
			}
			set
			{
				// Assign copies the given entities into the existing set rather than replacing the
				// field. The set therefore keeps its attach and detach callbacks, and each added
				// or removed Transaction has its Customer reference updated.
				this._Transactions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Customer_FOLIO", Storage="_FOLIOs", ThisKey="CustomerNumber", OtherKey="HotelCustomerNumber")]
		public EntitySet<FOLIO> FOLIOs
		{
			get
			{
				return this._FOLIOs;
			}
			set
			{
				// Same as Transactions: the existing set and its callbacks are kept, and the
				// contents are replaced from value.
				this._FOLIOs.Assign(value);
			}
		}
		
		/// <summary>
		/// Many-to-one link where this row's PointOfSaleNumber matches the NUMBER of a POINTOFSALE.
		/// IsForeignKey marks Customer as the side that stores the key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="POINTOFSALE_Customer", Storage="_POINTOFSALE", ThisKey="PointOfSaleNumber", OtherKey="NUMBER", IsForeignKey=true)]
		public POINTOFSALE POINTOFSALE
		{
			get
			{
				return this._POINTOFSALE.Entity;
			}
			set
			{
				// The old parent is captured before anything changes so it can be unlinked after
				// the reference is cleared.
				POINTOFSALE previousValue = this._POINTOFSALE.Entity;
				// The second condition lets the first assignment through even when it matches the
				// current entity, for example null over an untouched reference. That marks the
				// reference as assigned, which from then on blocks direct edits to
				// PointOfSaleNumber.
				if (((previousValue != value) 
							|| (this._POINTOFSALE.HasLoadedOrAssignedValue == false)))
				{
					// One changing notification covers the reference, the key field and the
					// parent's collection, which all change together below.
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before this customer is removed from the old
						// parent's Customers. Any callback from that collection that sets
						// POINTOFSALE to null then finds it already null and assigned, and does
						// nothing.
						this._POINTOFSALE.Entity = null;
						previousValue.Customers.Remove(this);
					}
					// The new entity is stored before the Add below, so a callback from
					// value.Customers that assigns this same POINTOFSALE sees no difference and
					// returns at once instead of recursing.
					this._POINTOFSALE.Entity = value;
					if ((value != null))
					{
						value.Customers.Add(this);
						// The key field is written directly because the PointOfSaleNumber setter
						// would throw now that the reference is assigned. For example, assigning a
						// POINTOFSALE whose NUMBER is 7 leaves PointOfSaleNumber reading 7.
						this._PointOfSaleNumber = value.NUMBER;
					}
					else
					{
						// Clearing the reference also clears the key to null, so the row is saved
						// with no point of sale.
						this._PointOfSaleNumber = default(Nullable<short>);
					}
					// Only POINTOFSALE is named in the event, even though PointOfSaleNumber
					// changed too. Listeners bound to the key property get no separate notice.
					this.SendPropertyChanged("POINTOFSALE");
				}
			}
		}
		
		/// <summary>
		/// Many-to-one link where SegmentNumber matches a SEGMENT's NUMBER. The setter below
		/// follows the same steps as POINTOFSALE.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="SEGMENT_Customer", Storage="_SEGMENT", ThisKey="SegmentNumber", OtherKey="NUMBER", IsForeignKey=true)]
		public SEGMENT SEGMENT
		{
			get
			{
				return this._SEGMENT.Entity;
			}
			set
			{
				SEGMENT previousValue = this._SEGMENT.Entity;
				// Lets the first assignment through even if it matches the current entity, which
				// marks the reference as assigned and locks SegmentNumber against direct edits
				// from then on.
				if (((previousValue != value) 
							|| (this._SEGMENT.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Cleared before the removal so any re-entrant null assignment from the
						// old parent's collection finds nothing left to change.
						this._SEGMENT.Entity = null;
						previousValue.Customers.Remove(this);
					}
					// Stored before value.Customers.Add so that a matching re-entrant assignment
					// from the new parent does nothing.
					this._SEGMENT.Entity = value;
					if ((value != null))
					{
						value.Customers.Add(this);
						// Written to the field, not through the SegmentNumber setter, which would
						// throw at this point. A SEGMENT with NUMBER 3 leaves SegmentNumber at 3.
						this._SegmentNumber = value.NUMBER;
					}
					else
					{
						// Setting SEGMENT to null stores a null SegmentNumber.
						this._SegmentNumber = default(Nullable<short>);
					}
					this.SendPropertyChanged("SEGMENT");
				}
			}
		}
		
		/// <summary>
		/// Raised by every setter, and by each attach and detach callback, before any state
		/// changes.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		
		/// <summary>
		/// Raised after a column or reference setter has stored its new value, with that property's
		/// name.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Virtual, so a derived class can add to or replace the notification. With no handler
		/// subscribed, this does nothing.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				// Passes the shared static arguments rather than a named one, so no object is
				// allocated per change.
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Called only after the field has been written, so handlers reading the property see the
		/// new value.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				// A fresh arguments object is made on each call because it carries the specific
				// property name.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Runs when a Transaction is added to Transactions. It announces the change on this
		/// customer first, then points the Transaction back at it, so the child's reference matches
		/// the collection it was put into.
		/// </summary>
		private void attach_Transactions(Transaction entity)
		{
			this.SendPropertyChanging();
			entity.Customer = this;
		}
		
		/// <summary>
		/// Runs when a Transaction leaves Transactions. It raises the changing event on this
		/// customer, then clears the child's Customer reference.
		/// </summary>
		private void detach_Transactions(Transaction entity)
		{
			this.SendPropertyChanging();
			entity.Customer = null;
		}
		
		/// <summary>
		/// FOLIO counterpart of attach_Transactions. It is called by the FOLIOs set on Add and sets
		/// the folio's Customer to this customer.
		/// </summary>
		private void attach_FOLIOs(FOLIO entity)
		{
			this.SendPropertyChanging();
			entity.Customer = this;
		}
		
		/// <summary>
		/// Called by the FOLIOs set on Remove. It clears the folio's Customer after announcing the
		/// change on this customer.
		/// </summary>
		private void detach_FOLIOs(FOLIO entity)
		{
			this.SendPropertyChanging();
			entity.Customer = null;
		}
	}
}
#pragma warning restore 1591
