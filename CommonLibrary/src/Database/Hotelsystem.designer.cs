namespace CommonLibrary.Database
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.RESERVATIONMAIN")]
	public class RESERVATIONMAIN : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _REFERENCENUMBER;
		
		private System.Nullable<int> _HOTELNUMBER;
		
		private System.Nullable<byte> _ReservationType;
		
		private System.Nullable<int> _AllotmentNumber;
		
		private System.Nullable<int> _CancellationNumber;
		
		private System.Nullable<byte> _OriginType;
		
		private System.Nullable<int> _StaffID;
		
		public RESERVATIONMAIN()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_REFERENCENUMBER", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int REFERENCENUMBER
		{
			get
			{
				return this._REFERENCENUMBER;
			}
			set
			{
				if ((this._REFERENCENUMBER != value))
				{
					this.SendPropertyChanging();
					this._REFERENCENUMBER = value;
					this.SendPropertyChanged("REFERENCENUMBER");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HOTELNUMBER", DbType="Int")]
		public System.Nullable<int> HOTELNUMBER
		{
			get
			{
				return this._HOTELNUMBER;
			}
			set
			{
				if ((this._HOTELNUMBER != value))
				{
					this.SendPropertyChanging();
					this._HOTELNUMBER = value;
					this.SendPropertyChanged("HOTELNUMBER");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ReservationType", DbType="TinyInt")]
		public System.Nullable<byte> ReservationType
		{
			get
			{
				return this._ReservationType;
			}
			set
			{
				if ((this._ReservationType != value))
				{
					this.SendPropertyChanging();
					this._ReservationType = value;
					this.SendPropertyChanged("ReservationType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AllotmentNumber", DbType="Int")]
		public System.Nullable<int> AllotmentNumber
		{
			get
			{
				return this._AllotmentNumber;
			}
			set
			{
				if ((this._AllotmentNumber != value))
				{
					this.SendPropertyChanging();
					this._AllotmentNumber = value;
					this.SendPropertyChanged("AllotmentNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CancellationNumber", DbType="Int")]
		public System.Nullable<int> CancellationNumber
		{
			get
			{
				return this._CancellationNumber;
			}
			set
			{
				if ((this._CancellationNumber != value))
				{
					this.SendPropertyChanging();
					this._CancellationNumber = value;
					this.SendPropertyChanged("CancellationNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OriginType", DbType="TinyInt")]
		public System.Nullable<byte> OriginType
		{
			get
			{
				return this._OriginType;
			}
			set
			{
				if ((this._OriginType != value))
				{
					this.SendPropertyChanging();
					this._OriginType = value;
					this.SendPropertyChanged("OriginType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StaffID", DbType="Int")]
		public System.Nullable<int> StaffID
		{
			get
			{
				return this._StaffID;
			}
			set
			{
				if ((this._StaffID != value))
				{
					this.SendPropertyChanging();
					this._StaffID = value;
					this.SendPropertyChanged("StaffID");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.PERSONEL")]
	public class PERSONEL : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _UserIDNumber;
		
		private string _UserIDCode;
		
		private string _FirstName;
		
		private string _LastName;
		
		private string _SocialSecurityNumber;
		
		private string _PASSWD;
		
		private string _DateOfBirth;
		
		private string _Address1;
		
		private string _Address2;
		
		private string _Address3;
		
		private System.Nullable<int> _ZipCodeNumber;
		
		private string _EmploymentDate;
		
		private System.Nullable<int> _LinkUserIDNumber;
		
		private string _BankAccountNumber;
		
		private string _BankName;
		
		private string _EMailHotel;
		
		private string _EMailPrivate;
		
		private string _MobilePhoneNumber;
		
		private string _HomepageURL;
		
		private string _FaxNumberHotel;
		
		private string _FaxNumberPrivate;
		
		private string _PhonePrivate;
		
		private string _PhoneHotel;
		
		private System.Nullable<short> _ActivePerson;
		
		private System.Nullable<byte> _MarkAsDeleted;
		
		private System.Nullable<short> _UserGroup;
		
		private System.Nullable<int> _Hotels;
		
		private int _PasswordExpireAfter;
		
		private System.DateTime _DateOfPassword;
		
		private System.Nullable<bool> _EnableTimeRegistration;
		
		private string _WorkDayStart;
		
		private string _WorkDayEnd;
		
		private string _CardCode;
		
		private System.Nullable<short> _PlanID;
		
		private System.Nullable<bool> _InPlannerSystem;
		
		private short _UserTypeNumber;
		
		private System.Nullable<short> _LastWareGroupNumber;
		
		private System.Nullable<short> _LanguageIDPrefered;
		
		private System.Nullable<int> _FK_HallNumber;
		
		public PERSONEL()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserIDNumber", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int UserIDNumber
		{
			get
			{
				return this._UserIDNumber;
			}
			set
			{
				if ((this._UserIDNumber != value))
				{
					this.SendPropertyChanging();
					this._UserIDNumber = value;
					this.SendPropertyChanged("UserIDNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserIDCode", DbType="VarChar(20) NOT NULL", CanBeNull=false)]
		public string UserIDCode
		{
			get
			{
				return this._UserIDCode;
			}
			set
			{
				if ((this._UserIDCode != value))
				{
					this.SendPropertyChanging();
					this._UserIDCode = value;
					this.SendPropertyChanged("UserIDCode");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FirstName", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string FirstName
		{
			get
			{
				return this._FirstName;
			}
			set
			{
				if ((this._FirstName != value))
				{
					this.SendPropertyChanging();
					this._FirstName = value;
					this.SendPropertyChanged("FirstName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastName", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SocialSecurityNumber", DbType="VarChar(16)")]
		public string SocialSecurityNumber
		{
			get
			{
				return this._SocialSecurityNumber;
			}
			set
			{
				if ((this._SocialSecurityNumber != value))
				{
					this.SendPropertyChanging();
					this._SocialSecurityNumber = value;
					this.SendPropertyChanged("SocialSecurityNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PASSWD", DbType="VarChar(10) NOT NULL", CanBeNull=false)]
		public string PASSWD
		{
			get
			{
				return this._PASSWD;
			}
			set
			{
				if ((this._PASSWD != value))
				{
					this.SendPropertyChanging();
					this._PASSWD = value;
					this.SendPropertyChanged("PASSWD");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DateOfBirth", DbType="VarChar(8)")]
		public string DateOfBirth
		{
			get
			{
				return this._DateOfBirth;
			}
			set
			{
				if ((this._DateOfBirth != value))
				{
					this.SendPropertyChanging();
					this._DateOfBirth = value;
					this.SendPropertyChanged("DateOfBirth");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ZipCodeNumber", DbType="Int")]
		public System.Nullable<int> ZipCodeNumber
		{
			get
			{
				return this._ZipCodeNumber;
			}
			set
			{
				if ((this._ZipCodeNumber != value))
				{
					this.SendPropertyChanging();
					this._ZipCodeNumber = value;
					this.SendPropertyChanged("ZipCodeNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EmploymentDate", DbType="VarChar(8)")]
		public string EmploymentDate
		{
			get
			{
				return this._EmploymentDate;
			}
			set
			{
				if ((this._EmploymentDate != value))
				{
					this.SendPropertyChanging();
					this._EmploymentDate = value;
					this.SendPropertyChanged("EmploymentDate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LinkUserIDNumber", DbType="Int")]
		public System.Nullable<int> LinkUserIDNumber
		{
			get
			{
				return this._LinkUserIDNumber;
			}
			set
			{
				if ((this._LinkUserIDNumber != value))
				{
					this.SendPropertyChanging();
					this._LinkUserIDNumber = value;
					this.SendPropertyChanged("LinkUserIDNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BankAccountNumber", DbType="VarChar(50)")]
		public string BankAccountNumber
		{
			get
			{
				return this._BankAccountNumber;
			}
			set
			{
				if ((this._BankAccountNumber != value))
				{
					this.SendPropertyChanging();
					this._BankAccountNumber = value;
					this.SendPropertyChanged("BankAccountNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BankName", DbType="VarChar(30)")]
		public string BankName
		{
			get
			{
				return this._BankName;
			}
			set
			{
				if ((this._BankName != value))
				{
					this.SendPropertyChanging();
					this._BankName = value;
					this.SendPropertyChanged("BankName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EMailHotel", DbType="VarChar(255)")]
		public string EMailHotel
		{
			get
			{
				return this._EMailHotel;
			}
			set
			{
				if ((this._EMailHotel != value))
				{
					this.SendPropertyChanging();
					this._EMailHotel = value;
					this.SendPropertyChanged("EMailHotel");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EMailPrivate", DbType="VarChar(255)")]
		public string EMailPrivate
		{
			get
			{
				return this._EMailPrivate;
			}
			set
			{
				if ((this._EMailPrivate != value))
				{
					this.SendPropertyChanging();
					this._EMailPrivate = value;
					this.SendPropertyChanged("EMailPrivate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MobilePhoneNumber", DbType="VarChar(50)")]
		public string MobilePhoneNumber
		{
			get
			{
				return this._MobilePhoneNumber;
			}
			set
			{
				if ((this._MobilePhoneNumber != value))
				{
					this.SendPropertyChanging();
					this._MobilePhoneNumber = value;
					this.SendPropertyChanged("MobilePhoneNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HomepageURL", DbType="VarChar(255)")]
		public string HomepageURL
		{
			get
			{
				return this._HomepageURL;
			}
			set
			{
				if ((this._HomepageURL != value))
				{
					this.SendPropertyChanging();
					this._HomepageURL = value;
					this.SendPropertyChanged("HomepageURL");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FaxNumberHotel", DbType="VarChar(30)")]
		public string FaxNumberHotel
		{
			get
			{
				return this._FaxNumberHotel;
			}
			set
			{
				if ((this._FaxNumberHotel != value))
				{
					this.SendPropertyChanging();
					this._FaxNumberHotel = value;
					this.SendPropertyChanged("FaxNumberHotel");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FaxNumberPrivate", DbType="VarChar(30)")]
		public string FaxNumberPrivate
		{
			get
			{
				return this._FaxNumberPrivate;
			}
			set
			{
				if ((this._FaxNumberPrivate != value))
				{
					this.SendPropertyChanging();
					this._FaxNumberPrivate = value;
					this.SendPropertyChanged("FaxNumberPrivate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PhonePrivate", DbType="VarChar(30)")]
		public string PhonePrivate
		{
			get
			{
				return this._PhonePrivate;
			}
			set
			{
				if ((this._PhonePrivate != value))
				{
					this.SendPropertyChanging();
					this._PhonePrivate = value;
					this.SendPropertyChanged("PhonePrivate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PhoneHotel", DbType="VarChar(30)")]
		public string PhoneHotel
		{
			get
			{
				return this._PhoneHotel;
			}
			set
			{
				if ((this._PhoneHotel != value))
				{
					this.SendPropertyChanging();
					this._PhoneHotel = value;
					this.SendPropertyChanged("PhoneHotel");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ActivePerson", DbType="SmallInt")]
		public System.Nullable<short> ActivePerson
		{
			get
			{
				return this._ActivePerson;
			}
			set
			{
				if ((this._ActivePerson != value))
				{
					this.SendPropertyChanging();
					this._ActivePerson = value;
					this.SendPropertyChanged("ActivePerson");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MarkAsDeleted", DbType="TinyInt")]
		public System.Nullable<byte> MarkAsDeleted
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserGroup", DbType="SmallInt")]
		public System.Nullable<short> UserGroup
		{
			get
			{
				return this._UserGroup;
			}
			set
			{
				if ((this._UserGroup != value))
				{
					this.SendPropertyChanging();
					this._UserGroup = value;
					this.SendPropertyChanged("UserGroup");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Hotels", DbType="Int")]
		public System.Nullable<int> Hotels
		{
			get
			{
				return this._Hotels;
			}
			set
			{
				if ((this._Hotels != value))
				{
					this.SendPropertyChanging();
					this._Hotels = value;
					this.SendPropertyChanged("Hotels");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PasswordExpireAfter", DbType="Int NOT NULL")]
		public int PasswordExpireAfter
		{
			get
			{
				return this._PasswordExpireAfter;
			}
			set
			{
				if ((this._PasswordExpireAfter != value))
				{
					this.SendPropertyChanging();
					this._PasswordExpireAfter = value;
					this.SendPropertyChanged("PasswordExpireAfter");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DateOfPassword", DbType="SmallDateTime NOT NULL")]
		public System.DateTime DateOfPassword
		{
			get
			{
				return this._DateOfPassword;
			}
			set
			{
				if ((this._DateOfPassword != value))
				{
					this.SendPropertyChanging();
					this._DateOfPassword = value;
					this.SendPropertyChanged("DateOfPassword");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EnableTimeRegistration", DbType="Bit")]
		public System.Nullable<bool> EnableTimeRegistration
		{
			get
			{
				return this._EnableTimeRegistration;
			}
			set
			{
				if ((this._EnableTimeRegistration != value))
				{
					this.SendPropertyChanging();
					this._EnableTimeRegistration = value;
					this.SendPropertyChanged("EnableTimeRegistration");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WorkDayStart", DbType="VarChar(5)")]
		public string WorkDayStart
		{
			get
			{
				return this._WorkDayStart;
			}
			set
			{
				if ((this._WorkDayStart != value))
				{
					this.SendPropertyChanging();
					this._WorkDayStart = value;
					this.SendPropertyChanged("WorkDayStart");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WorkDayEnd", DbType="VarChar(5)")]
		public string WorkDayEnd
		{
			get
			{
				return this._WorkDayEnd;
			}
			set
			{
				if ((this._WorkDayEnd != value))
				{
					this.SendPropertyChanging();
					this._WorkDayEnd = value;
					this.SendPropertyChanged("WorkDayEnd");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CardCode", DbType="VarChar(1000)")]
		public string CardCode
		{
			get
			{
				return this._CardCode;
			}
			set
			{
				if ((this._CardCode != value))
				{
					this.SendPropertyChanging();
					this._CardCode = value;
					this.SendPropertyChanged("CardCode");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PlanID", DbType="SmallInt")]
		public System.Nullable<short> PlanID
		{
			get
			{
				return this._PlanID;
			}
			set
			{
				if ((this._PlanID != value))
				{
					this.SendPropertyChanging();
					this._PlanID = value;
					this.SendPropertyChanged("PlanID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InPlannerSystem", DbType="Bit")]
		public System.Nullable<bool> InPlannerSystem
		{
			get
			{
				return this._InPlannerSystem;
			}
			set
			{
				if ((this._InPlannerSystem != value))
				{
					this.SendPropertyChanging();
					this._InPlannerSystem = value;
					this.SendPropertyChanged("InPlannerSystem");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserTypeNumber", DbType="SmallInt NOT NULL")]
		public short UserTypeNumber
		{
			get
			{
				return this._UserTypeNumber;
			}
			set
			{
				if ((this._UserTypeNumber != value))
				{
					this.SendPropertyChanging();
					this._UserTypeNumber = value;
					this.SendPropertyChanged("UserTypeNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastWareGroupNumber", DbType="SmallInt")]
		public System.Nullable<short> LastWareGroupNumber
		{
			get
			{
				return this._LastWareGroupNumber;
			}
			set
			{
				if ((this._LastWareGroupNumber != value))
				{
					this.SendPropertyChanging();
					this._LastWareGroupNumber = value;
					this.SendPropertyChanged("LastWareGroupNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LanguageIDPrefered", DbType="SmallInt")]
		public System.Nullable<short> LanguageIDPrefered
		{
			get
			{
				return this._LanguageIDPrefered;
			}
			set
			{
				if ((this._LanguageIDPrefered != value))
				{
					this.SendPropertyChanging();
					this._LanguageIDPrefered = value;
					this.SendPropertyChanged("LanguageIDPrefered");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FK_HallNumber", DbType="Int")]
		public System.Nullable<int> FK_HallNumber
		{
			get
			{
				return this._FK_HallNumber;
			}
			set
			{
				if ((this._FK_HallNumber != value))
				{
					this.SendPropertyChanging();
					this._FK_HallNumber = value;
					this.SendPropertyChanged("FK_HallNumber");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
#pragma warning restore 1591
