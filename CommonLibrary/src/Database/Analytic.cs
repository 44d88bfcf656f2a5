/*
 * Maps one row of the dbo.Analytic table to an object for LINQ to SQL, with one property per
 * column. Each setter follows the same steps: compare with the stored value, call a partial
 * Changing hook, raise PropertyChanging, write the field, raise PropertyChanged with the property
 * name, then call a partial Changed hook. Handlers therefore see the old value during
 * PropertyChanging and the new one during PropertyChanged. Rows loaded by LINQ to SQL fill the
 * private fields named in each Storage setting, so loading raises none of these notifications.
 */
namespace CommonLibrary.Database
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Analytic")]
	public partial class Analytic : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One shared instance is reused for every PropertyChanging notification, so a set does not
		/// allocate event arguments. Unlike PropertyChanged, it does not name the property, so a
		/// PropertyChanging handler cannot tell which column is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Each underscored field is the Storage target named by its column attribute. LINQ to SQL
		/// writes query results here directly, so the setters, hooks and events only run on
		/// assignments made by application code.
		/// </summary>
		private int _AnalyticNumber;
		
		private System.DateTime _DateForValue;
		
		private System.Nullable<int> _CustomerNumber;
		
		private System.Nullable<int> _ContactpersonCustomerNumber;
		
		private int _SegmentNumber;
		
		private short _ReservationStatus;
		
		private System.Nullable<int> _ReferenceNumber;
		
		private System.Nullable<short> _GuestNumber;
		
		private System.Nullable<int> _FolioNumber;
		
		private System.Nullable<int> _InvoiceNumber;
		
		private int _RoomsNumberOfCXL;
		
		private int _RoomsNumberOfNoShow;
		
		private int _NumberOfRooms;
		
		private int _NumberOfPax;
		
		private int _NumberOfStays;
		
		private decimal _Turnover;
		
		private decimal _TurnoverVatOf;
		
		private decimal _Package;
		
		private decimal _PackageVatOf;
		
		private decimal _Addon;
		
		private decimal _AddonVatOf;
		
		private int _HotelCustomerNumber;
		
		private System.Nullable<short> _WarePayment;
		
		private System.Nullable<int> _WareType;
		
		private System.Nullable<bool> _Correction;
		
		private short _PointOfSaleNumber;
		
		private int _RoomTypeNumber;
		
		private byte _ValueType;
		
		private System.Nullable<char> _ReadOnly;
		
		private System.Nullable<int> _AccountNumber;
		
		private System.Nullable<int> _DepartmentNumber;
		
		private short _Destination;
		
		private byte _Source;
		
		private short _CampaignCode;
		
		private short _ProjectCode;
		
		private int _StaffID;
		#region Extensibility Method Definitions
		/// <summary>
		/// Runs at the end of the constructor. Like every partial method declared in this region,
		/// it has no body here, and the language drops calls to a partial method that nothing
		/// implements.
		/// </summary>
		partial void OnCreated();
		/// <summary>
		/// Each column has a Changing hook, which receives the incoming value while the field still
		/// holds the old one, and a Changed hook, which runs after the field and PropertyChanged
		/// are updated. Both run only when the value actually differs.
		/// </summary>
		partial void AnalyticNumberChanging(int value);
		partial void AnalyticNumberChanged();
		partial void DateForValueChanging(System.DateTime value);
		partial void DateForValueChanged();
		partial void CustomerNumberChanging(System.Nullable<int> value);
		partial void CustomerNumberChanged();
		partial void ContactpersonCustomerNumberChanging(System.Nullable<int> value);
		partial void ContactpersonCustomerNumberChanged();
		partial void SegmentNumberChanging(int value);
		partial void SegmentNumberChanged();
		partial void ReservationStatusChanging(short value);
		partial void ReservationStatusChanged();
		partial void ReferenceNumberChanging(System.Nullable<int> value);
		partial void ReferenceNumberChanged();
		partial void GuestNumberChanging(System.Nullable<short> value);
		partial void GuestNumberChanged();
		partial void FolioNumberChanging(System.Nullable<int> value);
		partial void FolioNumberChanged();
		partial void InvoiceNumberChanging(System.Nullable<int> value);
		partial void InvoiceNumberChanged();
		partial void RoomsNumberOfCXLChanging(int value);
		partial void RoomsNumberOfCXLChanged();
		partial void RoomsNumberOfNoShowChanging(int value);
		partial void RoomsNumberOfNoShowChanged();
		partial void NumberOfRoomsChanging(int value);
		partial void NumberOfRoomsChanged();
		partial void NumberOfPaxChanging(int value);
		partial void NumberOfPaxChanged();
		partial void NumberOfStaysChanging(int value);
		partial void NumberOfStaysChanged();
		partial void TurnoverChanging(decimal value);
		partial void TurnoverChanged();
		partial void TurnoverVatOfChanging(decimal value);
		partial void TurnoverVatOfChanged();
		partial void PackageChanging(decimal value);
		partial void PackageChanged();
		partial void PackageVatOfChanging(decimal value);
		partial void PackageVatOfChanged();
		partial void AddonChanging(decimal value);
		partial void AddonChanged();
		partial void AddonVatOfChanging(decimal value);
		partial void AddonVatOfChanged();
		partial void HotelCustomerNumberChanging(int value);
		partial void HotelCustomerNumberChanged();
		partial void WarePaymentChanging(System.Nullable<short> value);
		partial void WarePaymentChanged();
		partial void WareTypeChanging(System.Nullable<int> value);
		partial void WareTypeChanged();
		partial void CorrectionChanging(System.Nullable<bool> value);
		partial void CorrectionChanged();
		partial void PointOfSaleNumberChanging(short value);
		partial void PointOfSaleNumberChanged();
		partial void RoomTypeNumberChanging(int value);
		partial void RoomTypeNumberChanged();
		partial void ValueTypeChanging(byte value);
		partial void ValueTypeChanged();
		partial void ReadOnlyChanging(System.Nullable<char> value);
		partial void ReadOnlyChanged();
		partial void AccountNumberChanging(System.Nullable<int> value);
		partial void AccountNumberChanged();
		partial void DepartmentNumberChanging(System.Nullable<int> value);
		partial void DepartmentNumberChanged();
		partial void DestinationChanging(short value);
		partial void DestinationChanged();
		partial void SourceChanging(byte value);
		partial void SourceChanged();
		partial void CampaignCodeChanging(short value);
		partial void CampaignCodeChanged();
		partial void ProjectCodeChanging(short value);
		partial void ProjectCodeChanged();
		partial void StaffIDChanging(int value);
		partial void StaffIDChanged();
		#endregion

		/// <summary>
		/// The constructor leaves every field at its CLR default: 0 for numbers, null for the
		/// nullable columns and DateTime.MinValue for DateForValue. It then runs OnCreated.
		/// </summary>
		public Analytic()
		{
			OnCreated();
		}

		/// <summary>
		/// Identity primary key. IsDbGenerated leaves the value to the database on insert, and
		/// AutoSync.OnInsert copies the new identity back into _AnalyticNumber after the insert.
		/// Until then a new object holds 0.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AnalyticNumber", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int AnalyticNumber
		{
			get
			{
				return this._AnalyticNumber;
			}
			set
			{
				// The equality guard means that assigning the current value is a no-op: no hooks
				// run, no events fire and LINQ to SQL records no change. Every setter in this
				// class has this guard.
				if ((this._AnalyticNumber != value))
				{
					// The order matters: the Changing hook and PropertyChanging must run before
					// the write so observers can capture the old value, and PropertyChanged must
					// run after it so bound readers get the new one.
					this.AnalyticNumberChanging(value);
					this.SendPropertyChanging();
					this._AnalyticNumber = value;
					this.SendPropertyChanged("AnalyticNumber");
					this.AnalyticNumberChanged();
				}
			}
		}

		/// <summary>
		/// Non-nullable and NOT NULL, so it must be set before insert. The default
		/// DateTime.MinValue (year 1) is below the SQL Server datetime lower bound of 1753, and the
		/// server would reject it.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DateForValue", DbType="DateTime NOT NULL")]
		public System.DateTime DateForValue
		{
			get
			{
				return this._DateForValue;
			}
			set
			{
				if ((this._DateForValue != value))
				{
					this.DateForValueChanging(value);
					this.SendPropertyChanging();
					this._DateForValue = value;
					this.SendPropertyChanged("DateForValue");
					this.DateForValueChanged();
				}
			}
		}

		/// <summary>
		/// Nullable column. The lifted != treats two nulls as equal, so setting null over null does
		/// nothing. Null to 5, or 5 to null, counts as a change and runs the full notification
		/// sequence.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CustomerNumber", DbType="Int")]
		public System.Nullable<int> CustomerNumber
		{
			get
			{
				return this._CustomerNumber;
			}
			set
			{
				// Comparison on Nullable<int>: for example, 7 against 7 is equal and skipped,
				// while null against 0 differs, so clearing a value is always reported.
				if ((this._CustomerNumber != value))
				{
					this.CustomerNumberChanging(value);
					this.SendPropertyChanging();
					this._CustomerNumber = value;
					this.SendPropertyChanged("CustomerNumber");
					this.CustomerNumberChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ContactpersonCustomerNumber", DbType="Int")]
		public System.Nullable<int> ContactpersonCustomerNumber
		{
			get
			{
				return this._ContactpersonCustomerNumber;
			}
			set
			{
				if ((this._ContactpersonCustomerNumber != value))
				{
					this.ContactpersonCustomerNumberChanging(value);
					this.SendPropertyChanging();
					this._ContactpersonCustomerNumber = value;
					this.SendPropertyChanged("ContactpersonCustomerNumber");
					this.ContactpersonCustomerNumberChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SegmentNumber", DbType="Int NOT NULL")]
		public int SegmentNumber
		{
			get
			{
				return this._SegmentNumber;
			}
			set
			{
				if ((this._SegmentNumber != value))
				{
					this.SegmentNumberChanging(value);
					this.SendPropertyChanging();
					this._SegmentNumber = value;
					this.SendPropertyChanged("SegmentNumber");
					this.SegmentNumberChanged();
				}
			}
		}

		/// <summary>
		/// SmallInt maps to short, so only values from -32768 to 32767 fit. Wider values have to be
		/// cast by the caller before assignment.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ReservationStatus", DbType="SmallInt NOT NULL")]
		public short ReservationStatus
		{
			get
			{
				return this._ReservationStatus;
			}
			set
			{
				if ((this._ReservationStatus != value))
				{
					this.ReservationStatusChanging(value);
					this.SendPropertyChanging();
					this._ReservationStatus = value;
					this.SendPropertyChanged("ReservationStatus");
					this.ReservationStatusChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ReferenceNumber", DbType="Int")]
		public System.Nullable<int> ReferenceNumber
		{
			get
			{
				return this._ReferenceNumber;
			}
			set
			{
				if ((this._ReferenceNumber != value))
				{
					this.ReferenceNumberChanging(value);
					this.SendPropertyChanging();
					this._ReferenceNumber = value;
					this.SendPropertyChanged("ReferenceNumber");
					this.ReferenceNumberChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GuestNumber", DbType="SmallInt")]
		public System.Nullable<short> GuestNumber
		{
			get
			{
				return this._GuestNumber;
			}
			set
			{
				if ((this._GuestNumber != value))
				{
					this.GuestNumberChanging(value);
					this.SendPropertyChanging();
					this._GuestNumber = value;
					this.SendPropertyChanged("GuestNumber");
					this.GuestNumberChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FolioNumber", DbType="Int")]
		public System.Nullable<int> FolioNumber
		{
			get
			{
				return this._FolioNumber;
			}
			set
			{
				if ((this._FolioNumber != value))
				{
					this.FolioNumberChanging(value);
					this.SendPropertyChanging();
					this._FolioNumber = value;
					this.SendPropertyChanged("FolioNumber");
					this.FolioNumberChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InvoiceNumber", DbType="Int")]
		public System.Nullable<int> InvoiceNumber
		{
			get
			{
				return this._InvoiceNumber;
			}
			set
			{
				if ((this._InvoiceNumber != value))
				{
					this.InvoiceNumberChanging(value);
					this.SendPropertyChanging();
					this._InvoiceNumber = value;
					this.SendPropertyChanged("InvoiceNumber");
					this.InvoiceNumberChanged();
				}
			}
		}

		/// <summary>
		/// NOT NULL int with no nullable wrapper, so an unset count is stored as 0 rather than
		/// NULL.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RoomsNumberOfCXL", DbType="Int NOT NULL")]
		public int RoomsNumberOfCXL
		{
			get
			{
				return this._RoomsNumberOfCXL;
			}
			set
			{
				if ((this._RoomsNumberOfCXL != value))
				{
					this.RoomsNumberOfCXLChanging(value);
					this.SendPropertyChanging();
					this._RoomsNumberOfCXL = value;
					this.SendPropertyChanged("RoomsNumberOfCXL");
					this.RoomsNumberOfCXLChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RoomsNumberOfNoShow", DbType="Int NOT NULL")]
		public int RoomsNumberOfNoShow
		{
			get
			{
				return this._RoomsNumberOfNoShow;
			}
			set
			{
				if ((this._RoomsNumberOfNoShow != value))
				{
					this.RoomsNumberOfNoShowChanging(value);
					this.SendPropertyChanging();
					this._RoomsNumberOfNoShow = value;
					this.SendPropertyChanged("RoomsNumberOfNoShow");
					this.RoomsNumberOfNoShowChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NumberOfRooms", DbType="Int NOT NULL")]
		public int NumberOfRooms
		{
			get
			{
				return this._NumberOfRooms;
			}
			set
			{
				if ((this._NumberOfRooms != value))
				{
					this.NumberOfRoomsChanging(value);
					this.SendPropertyChanging();
					this._NumberOfRooms = value;
					this.SendPropertyChanged("NumberOfRooms");
					this.NumberOfRoomsChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NumberOfPax", DbType="Int NOT NULL")]
		public int NumberOfPax
		{
			get
			{
				return this._NumberOfPax;
			}
			set
			{
				if ((this._NumberOfPax != value))
				{
					this.NumberOfPaxChanging(value);
					this.SendPropertyChanging();
					this._NumberOfPax = value;
					this.SendPropertyChanged("NumberOfPax");
					this.NumberOfPaxChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NumberOfStays", DbType="Int NOT NULL")]
		public int NumberOfStays
		{
			get
			{
				return this._NumberOfStays;
			}
			set
			{
				if ((this._NumberOfStays != value))
				{
					this.NumberOfStaysChanging(value);
					this.SendPropertyChanging();
					this._NumberOfStays = value;
					this.SendPropertyChanged("NumberOfStays");
					this.NumberOfStaysChanged();
				}
			}
		}

		/// <summary>
		/// Money column held as decimal. SQL Server money keeps four decimal places, so a value
		/// such as 10.12345m is stored rounded to four places and reads back as 10.1235 (to
		/// nearest) after a round trip.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Turnover", DbType="Money NOT NULL")]
		public decimal Turnover
		{
			get
			{
				return this._Turnover;
			}
			set
			{
				if ((this._Turnover != value))
				{
					this.TurnoverChanging(value);
					this.SendPropertyChanging();
					this._Turnover = value;
					this.SendPropertyChanged("Turnover");
					this.TurnoverChanged();
				}
			}
		}

		/// <summary>
		/// Stored as its own column. Nothing in this class derives it from Turnover or checks the
		/// two against each other, so keeping them consistent is up to the caller. The same holds
		/// for the Package and Addon pairs.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TurnoverVatOf", DbType="Money NOT NULL")]
		public decimal TurnoverVatOf
		{
			get
			{
				return this._TurnoverVatOf;
			}
			set
			{
				if ((this._TurnoverVatOf != value))
				{
					this.TurnoverVatOfChanging(value);
					this.SendPropertyChanging();
					this._TurnoverVatOf = value;
					this.SendPropertyChanged("TurnoverVatOf");
					this.TurnoverVatOfChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Package", DbType="Money NOT NULL")]
		public decimal Package
		{
			get
			{
				return this._Package;
			}
			set
			{
				if ((this._Package != value))
				{
					this.PackageChanging(value);
					this.SendPropertyChanging();
					this._Package = value;
					this.SendPropertyChanged("Package");
					this.PackageChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PackageVatOf", DbType="Money NOT NULL")]
		public decimal PackageVatOf
		{
			get
			{
				return this._PackageVatOf;
			}
			set
			{
				if ((this._PackageVatOf != value))
				{
					this.PackageVatOfChanging(value);
					this.SendPropertyChanging();
					this._PackageVatOf = value;
					this.SendPropertyChanged("PackageVatOf");
					this.PackageVatOfChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Addon", DbType="Money NOT NULL")]
		public decimal Addon
		{
			get
			{
				return this._Addon;
			}
			set
			{
				if ((this._Addon != value))
				{
					this.AddonChanging(value);
					this.SendPropertyChanging();
					this._Addon = value;
					this.SendPropertyChanged("Addon");
					this.AddonChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AddonVatOf", DbType="Money NOT NULL")]
		public decimal AddonVatOf
		{
			get
			{
				return this._AddonVatOf;
			}
			set
			{
				if ((this._AddonVatOf != value))
				{
					this.AddonVatOfChanging(value);
					this.SendPropertyChanging();
					this._AddonVatOf = value;
					this.SendPropertyChanged("AddonVatOf");
					this.AddonVatOfChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HotelCustomerNumber", DbType="Int NOT NULL")]
		public int HotelCustomerNumber
		{
			get
			{
				return this._HotelCustomerNumber;
			}
			set
			{
				if ((this._HotelCustomerNumber != value))
				{
					this.HotelCustomerNumberChanging(value);
					this.SendPropertyChanging();
					this._HotelCustomerNumber = value;
					this.SendPropertyChanged("HotelCustomerNumber");
					this.HotelCustomerNumberChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WarePayment", DbType="SmallInt")]
		public System.Nullable<short> WarePayment
		{
			get
			{
				return this._WarePayment;
			}
			set
			{
				if ((this._WarePayment != value))
				{
					this.WarePaymentChanging(value);
					this.SendPropertyChanging();
					this._WarePayment = value;
					this.SendPropertyChanged("WarePayment");
					this.WarePaymentChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WareType", DbType="Int")]
		public System.Nullable<int> WareType
		{
			get
			{
				return this._WareType;
			}
			set
			{
				if ((this._WareType != value))
				{
					this.WareTypeChanging(value);
					this.SendPropertyChanging();
					this._WareType = value;
					this.SendPropertyChanged("WareType");
					this.WareTypeChanged();
				}
			}
		}

		/// <summary>
		/// Nullable Bit, so it has three states: true, false and null. The guard treats null and
		/// false as different, so switching between them raises notifications.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Correction", DbType="Bit")]
		public System.Nullable<bool> Correction
		{
			get
			{
				return this._Correction;
			}
			set
			{
				if ((this._Correction != value))
				{
					this.CorrectionChanging(value);
					this.SendPropertyChanging();
					this._Correction = value;
					this.SendPropertyChanged("Correction");
					this.CorrectionChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PointOfSaleNumber", DbType="SmallInt NOT NULL")]
		public short PointOfSaleNumber
		{
			get
			{
				return this._PointOfSaleNumber;
			}
			set
			{
				if ((this._PointOfSaleNumber != value))
				{
					this.PointOfSaleNumberChanging(value);
					this.SendPropertyChanging();
					this._PointOfSaleNumber = value;
					this.SendPropertyChanged("PointOfSaleNumber");
					this.PointOfSaleNumberChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RoomTypeNumber", DbType="Int NOT NULL")]
		public int RoomTypeNumber
		{
			get
			{
				return this._RoomTypeNumber;
			}
			set
			{
				if ((this._RoomTypeNumber != value))
				{
					this.RoomTypeNumberChanging(value);
					this.SendPropertyChanging();
					this._RoomTypeNumber = value;
					this.SendPropertyChanged("RoomTypeNumber");
					this.RoomTypeNumberChanged();
				}
			}
		}

		/// <summary>
		/// TinyInt maps to byte, so the range is 0 to 255 and negative values cannot be
		/// represented.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ValueType", DbType="TinyInt NOT NULL")]
		public byte ValueType
		{
			get
			{
				return this._ValueType;
			}
			set
			{
				if ((this._ValueType != value))
				{
					this.ValueTypeChanging(value);
					this.SendPropertyChanging();
					this._ValueType = value;
					this.SendPropertyChanged("ValueType");
					this.ValueTypeChanged();
				}
			}
		}

		/// <summary>
		/// Char(1) column exposed as a nullable char. Nothing in this class reads it, and every
		/// setter stays writable whatever it holds.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ReadOnly", DbType="Char(1)")]
		public System.Nullable<char> ReadOnly
		{
			get
			{
				return this._ReadOnly;
			}
			set
			{
				// A null and a char compare as different, so going from null to any character, or
				// back, triggers the hooks and events.
				if ((this._ReadOnly != value))
				{
					this.ReadOnlyChanging(value);
					this.SendPropertyChanging();
					this._ReadOnly = value;
					this.SendPropertyChanged("ReadOnly");
					this.ReadOnlyChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AccountNumber", DbType="Int")]
		public System.Nullable<int> AccountNumber
		{
			get
			{
				return this._AccountNumber;
			}
			set
			{
				if ((this._AccountNumber != value))
				{
					this.AccountNumberChanging(value);
					this.SendPropertyChanging();
					this._AccountNumber = value;
					this.SendPropertyChanged("AccountNumber");
					this.AccountNumberChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DepartmentNumber", DbType="Int")]
		public System.Nullable<int> DepartmentNumber
		{
			get
			{
				return this._DepartmentNumber;
			}
			set
			{
				if ((this._DepartmentNumber != value))
				{
					this.DepartmentNumberChanging(value);
					this.SendPropertyChanging();
					this._DepartmentNumber = value;
					this.SendPropertyChanged("DepartmentNumber");
					this.DepartmentNumberChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Destination", DbType="SmallInt NOT NULL")]
		public short Destination
		{
			get
			{
				return this._Destination;
			}
			set
			{
				if ((this._Destination != value))
				{
					this.DestinationChanging(value);
					this.SendPropertyChanging();
					this._Destination = value;
					this.SendPropertyChanged("Destination");
					this.DestinationChanged();
				}
			}
		}

		/// <summary>
		/// TinyInt NOT NULL as byte, so an unset value is stored as 0.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Source", DbType="TinyInt NOT NULL")]
		public byte Source
		{
			get
			{
				return this._Source;
			}
			set
			{
				if ((this._Source != value))
				{
					this.SourceChanging(value);
					this.SendPropertyChanging();
					this._Source = value;
					this.SendPropertyChanged("Source");
					this.SourceChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CampaignCode", DbType="SmallInt NOT NULL")]
		public short CampaignCode
		{
			get
			{
				return this._CampaignCode;
			}
			set
			{
				if ((this._CampaignCode != value))
				{
					this.CampaignCodeChanging(value);
					this.SendPropertyChanging();
					this._CampaignCode = value;
					this.SendPropertyChanged("CampaignCode");
					this.CampaignCodeChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProjectCode", DbType="SmallInt NOT NULL")]
		public short ProjectCode
		{
			get
			{
				return this._ProjectCode;
			}
			set
			{
				if ((this._ProjectCode != value))
				{
					this.ProjectCodeChanging(value);
					this.SendPropertyChanging();
					this._ProjectCode = value;
					this.SendPropertyChanged("ProjectCode");
					this.ProjectCodeChanged();
				}
			}
		}

		/// <summary>
		/// Last mapped column. Like the other NOT NULL ints, it defaults to 0 when a caller never
		/// assigns it.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StaffID", DbType="Int NOT NULL")]
		public int StaffID
		{
			get
			{
				return this._StaffID;
			}
			set
			{
				if ((this._StaffID != value))
				{
					this.StaffIDChanging(value);
					this.SendPropertyChanging();
					this._StaffID = value;
					this.SendPropertyChanged("StaffID");
					this.StaffIDChanged();
				}
			}
		}

		/// <summary>
		/// LINQ to SQL change tracking listens to PropertyChanging through the
		/// INotifyPropertyChanging interface to learn that an attached entity is about to be
		/// modified.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;

		/// <summary>
		/// Raised after each stored value actually changes, with the property name as written in
		/// the setter. Renaming a property without changing that string would leave data bindings
		/// listening for the old name.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Virtual, so a derived class can intercept every pre-change notification in one place.
		/// When nothing is subscribed, the null check makes it a no-op.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((( this.PropertyChanging != null)))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		/// <summary>
		/// Called by every setter after the field write. The name passed must match the public
		/// property name exactly for binding consumers to react.
		/// </summary>
		protected virtual void SendPropertyChanged(string propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				// Unlike the changing notification, each call allocates new arguments, because
				// each one carries a different property name.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
