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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Transactions")]
	public partial class Transaction : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One shared instance serves every PropertyChanging notification, so setters allocate
		/// nothing for it. Because the property name it carries is empty, handlers of
		/// PropertyChanging cannot tell which property is about to change; PropertyChanged does
		/// carry the name.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Backing field of the identity primary key; the database assigns the value on insert.
		/// </summary>
		private int _TransactionNumber;
		
		private System.DateTime _DateStamp;
		
		private int _UserIDNumber;
		
		private int _FolioNumber;
		
		private int _Pieces;
		
		private double _PriceOverwrite;
		
		private int _CurrencyNumber;
		
		private bool _ShowOnBillFlag;
		
		private System.Nullable<short> _PAXadult;
		
		private System.Nullable<short> _PAXchild1;
		
		private System.Nullable<short> _PAXchild2;
		
		/// <summary>
		/// Backing field for a column declared NOT NULL; the constructor leaves it null, so callers
		/// assign it.
		/// </summary>
		private string _TextOverwrite;
		
		private System.Nullable<double> _ExchangeRateOverwrite;
		
		private bool _Debit;
		
		private System.Nullable<decimal> _VATValue;
		
		private bool _MovedDeleted;
		
		private System.Nullable<int> _MovedFolioNr;
		
		private int _WareNumber;
		
		private byte _Payment;
		
		private System.Nullable<int> _InvoiceBillNumber;
		
		private int _AccountNumber;
		
		private int _GlobalTransactionNumber;
		
		private System.Nullable<int> _ProductNumber;
		
		private System.Nullable<int> _PackageNumber;
		
		private System.DateTime _RealDateTimeforTransaction;
		
		private System.Nullable<short> _GuestNumber;
		
		private System.Nullable<System.DateTime> _OriginalDate;
		
		private System.Nullable<int> _ProductWareLinkNumber;
		
		private System.Nullable<int> _DepositfollowupNumber;
		
		private System.Nullable<bool> _AutoReceivedPayment;
		
		private short _FK_DepartmentNumber;
		
		private int _HotelCustomerNumber;
		
		private bool _ChargedWithCard;
		
		private int _OriginalGlobalTransactionNumber;
		
		private string _Note;
		
    /// <summary>
    /// Holds the associated Customer, either loaded from the database or assigned in code; its
    /// HasLoadedOrAssignedValue flag decides whether HotelCustomerNumber may still be set directly.
    /// </summary>
    private EntityRef<Customer> _Customer;
		
    /// <summary>
    /// Optional extension hooks. If no other part of this partial class implements one, calls to it
    /// do nothing and their arguments are not evaluated. Each Changing hook receives the proposed
    /// value while the field still holds the old one; each Changed hook runs after the field is
    /// updated and PropertyChanged has been raised.
    /// </summary>
    partial void OnCreated();
    partial void OnTransactionNumberChanging(int value);
    partial void OnTransactionNumberChanged();
    partial void OnDateStampChanging(System.DateTime value);
    partial void OnDateStampChanged();
    partial void OnUserIDNumberChanging(int value);
    partial void OnUserIDNumberChanged();
    partial void OnFolioNumberChanging(int value);
    partial void OnFolioNumberChanged();
    partial void OnPiecesChanging(int value);
    partial void OnPiecesChanged();
    partial void OnPriceOverwriteChanging(double value);
    partial void OnPriceOverwriteChanged();
    partial void OnCurrencyNumberChanging(int value);
    partial void OnCurrencyNumberChanged();
    partial void OnShowOnBillFlagChanging(bool value);
    partial void OnShowOnBillFlagChanged();
    partial void OnPAXadultChanging(System.Nullable<short> value);
    partial void OnPAXadultChanged();
    partial void OnPAXchild1Changing(System.Nullable<short> value);
    partial void OnPAXchild1Changed();
    partial void OnPAXchild2Changing(System.Nullable<short> value);
    partial void OnPAXchild2Changed();
    partial void OnTextOverwriteChanging(string value);
    partial void OnTextOverwriteChanged();
    partial void OnExchangeRateOverwriteChanging(System.Nullable<double> value);
    partial void OnExchangeRateOverwriteChanged();
    partial void OnDebitChanging(bool value);
    partial void OnDebitChanged();
    partial void OnVATValueChanging(System.Nullable<decimal> value);
    partial void OnVATValueChanged();
    partial void OnMovedDeletedChanging(bool value);
    partial void OnMovedDeletedChanged();
    partial void OnMovedFolioNrChanging(System.Nullable<int> value);
    partial void OnMovedFolioNrChanged();
    partial void OnWareNumberChanging(int value);
    partial void OnWareNumberChanged();
    partial void OnPaymentChanging(byte value);
    partial void OnPaymentChanged();
    partial void OnInvoiceBillNumberChanging(System.Nullable<int> value);
    partial void OnInvoiceBillNumberChanged();
    partial void OnAccountNumberChanging(int value);
    partial void OnAccountNumberChanged();
    partial void OnGlobalTransactionNumberChanging(int value);
    partial void OnGlobalTransactionNumberChanged();
    partial void OnProductNumberChanging(System.Nullable<int> value);
    partial void OnProductNumberChanged();
    partial void OnPackageNumberChanging(System.Nullable<int> value);
    partial void OnPackageNumberChanged();
    partial void OnRealDateTimeforTransactionChanging(System.DateTime value);
    partial void OnRealDateTimeforTransactionChanged();
    partial void OnGuestNumberChanging(System.Nullable<short> value);
    partial void OnGuestNumberChanged();
    partial void OnOriginalDateChanging(System.Nullable<System.DateTime> value);
    partial void OnOriginalDateChanged();
    partial void OnProductWareLinkNumberChanging(System.Nullable<int> value);
    partial void OnProductWareLinkNumberChanged();
    partial void OnDepositfollowupNumberChanging(System.Nullable<int> value);
    partial void OnDepositfollowupNumberChanged();
    partial void OnAutoReceivedPaymentChanging(System.Nullable<bool> value);
    partial void OnAutoReceivedPaymentChanged();
    partial void OnFK_DepartmentNumberChanging(short value);
    partial void OnFK_DepartmentNumberChanged();
    partial void OnHotelCustomerNumberChanging(int value);
    partial void OnHotelCustomerNumberChanged();
    partial void OnChargedWithCardChanging(bool value);
    partial void OnChargedWithCardChanged();
    partial void OnOriginalGlobalTransactionNumberChanging(int value);
    partial void OnOriginalGlobalTransactionNumberChanged();
    partial void OnNoteChanging(string value);
    partial void OnNoteChanged();
		
    /// <summary>
    /// Starts with an empty Customer reference (nothing loaded or assigned), so HotelCustomerNumber
    /// can be set freely until Customer is used, and then runs the OnCreated hook.
    /// </summary>
    public Transaction()
		{
			this._Customer = default(EntityRef<Customer>);
			OnCreated();
		}
		
		/// <summary>
		/// Storage names the field LINQ to SQL reads and writes directly, so loading a row does not
		/// run this setter or raise events. AutoSync.OnInsert copies the identity value the
		/// database generates back into the field after an insert.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TransactionNumber", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int TransactionNumber
		{
			get
			{
				return this._TransactionNumber;
			}
			set
			{
				// The equality guard keeps a no-op assignment silent: setting 7 over 7 raises no
				// events and calls no hooks, so the entity is not reported as changed.
				if ((this._TransactionNumber != value))
				{
					this.OnTransactionNumberChanging(value);
					// Raised before the assignment so that a listener, such as a change tracker,
					// can still see the old value; moving it after the store would hand listeners
					// the new value only.
					this.SendPropertyChanging();
					this._TransactionNumber = value;
					// The name passed here must match the property name exactly, since listeners
					// match on this string.
					this.SendPropertyChanged("TransactionNumber");
					this.OnTransactionNumberChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DateStamp", DbType="DateTime NOT NULL")]
		public System.DateTime DateStamp
		{
			get
			{
				return this._DateStamp;
			}
			set
			{
				if ((this._DateStamp != value))
				{
					this.OnDateStampChanging(value);
					this.SendPropertyChanging();
					this._DateStamp = value;
					this.SendPropertyChanged("DateStamp");
					this.OnDateStampChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserIDNumber", DbType="Int NOT NULL")]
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
					this.OnUserIDNumberChanging(value);
					this.SendPropertyChanging();
					this._UserIDNumber = value;
					this.SendPropertyChanged("UserIDNumber");
					this.OnUserIDNumberChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FolioNumber", DbType="Int NOT NULL")]
		public int FolioNumber
		{
			get
			{
				return this._FolioNumber;
			}
			set
			{
				if ((this._FolioNumber != value))
				{
					this.OnFolioNumberChanging(value);
					this.SendPropertyChanging();
					this._FolioNumber = value;
					this.SendPropertyChanged("FolioNumber");
					this.OnFolioNumberChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Pieces", DbType="Int NOT NULL")]
		public int Pieces
		{
			get
			{
				return this._Pieces;
			}
			set
			{
				if ((this._Pieces != value))
				{
					this.OnPiecesChanging(value);
					this.SendPropertyChanging();
					this._Pieces = value;
					this.SendPropertyChanged("Pieces");
					this.OnPiecesChanged();
				}
			}
		}
		
		/// <summary>
		/// SQL Float maps to double; the guard compares with double !=, so assigning NaN over NaN
		/// still counts as a change.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PriceOverwrite", DbType="Float NOT NULL")]
		public double PriceOverwrite
		{
			get
			{
				return this._PriceOverwrite;
			}
			set
			{
				if ((this._PriceOverwrite != value))
				{
					this.OnPriceOverwriteChanging(value);
					this.SendPropertyChanging();
					this._PriceOverwrite = value;
					this.SendPropertyChanged("PriceOverwrite");
					this.OnPriceOverwriteChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CurrencyNumber", DbType="Int NOT NULL")]
		public int CurrencyNumber
		{
			get
			{
				return this._CurrencyNumber;
			}
			set
			{
				if ((this._CurrencyNumber != value))
				{
					this.OnCurrencyNumberChanging(value);
					this.SendPropertyChanging();
					this._CurrencyNumber = value;
					this.SendPropertyChanged("CurrencyNumber");
					this.OnCurrencyNumberChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ShowOnBillFlag", DbType="Bit NOT NULL")]
		public bool ShowOnBillFlag
		{
			get
			{
				return this._ShowOnBillFlag;
			}
			set
			{
				if ((this._ShowOnBillFlag != value))
				{
					this.OnShowOnBillFlagChanging(value);
					this.SendPropertyChanging();
					this._ShowOnBillFlag = value;
					this.SendPropertyChanged("ShowOnBillFlag");
					this.OnShowOnBillFlagChanged();
				}
			}
		}
		
		/// <summary>
		/// A nullable SmallInt column; null stands for database NULL.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PAXadult", DbType="SmallInt")]
		public System.Nullable<short> PAXadult
		{
			get
			{
				return this._PAXadult;
			}
			set
			{
				// Lifted != on nullable shorts treats null and null as equal but null and 0 as
				// different, so changing null to 0 raises events, while null to null does not.
				if ((this._PAXadult != value))
				{
					this.OnPAXadultChanging(value);
					this.SendPropertyChanging();
					this._PAXadult = value;
					this.SendPropertyChanged("PAXadult");
					this.OnPAXadultChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PAXchild1", DbType="SmallInt")]
		public System.Nullable<short> PAXchild1
		{
			get
			{
				return this._PAXchild1;
			}
			set
			{
				if ((this._PAXchild1 != value))
				{
					this.OnPAXchild1Changing(value);
					this.SendPropertyChanging();
					this._PAXchild1 = value;
					this.SendPropertyChanged("PAXchild1");
					this.OnPAXchild1Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PAXchild2", DbType="SmallInt")]
		public System.Nullable<short> PAXchild2
		{
			get
			{
				return this._PAXchild2;
			}
			set
			{
				if ((this._PAXchild2 != value))
				{
					this.OnPAXchild2Changing(value);
					this.SendPropertyChanging();
					this._PAXchild2 = value;
					this.SendPropertyChanged("PAXchild2");
					this.OnPAXchild2Changed();
				}
			}
		}
		
		/// <summary>
		/// Declared NOT NULL with a maximum length of 100; this setter checks neither null nor
		/// length.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TextOverwrite", DbType="VarChar(100) NOT NULL", CanBeNull=false)]
		public string TextOverwrite
		{
			get
			{
				return this._TextOverwrite;
			}
			set
			{
				// String != compares contents, so assigning a different instance holding the same
				// text raises no events.
				if ((this._TextOverwrite != value))
				{
					this.OnTextOverwriteChanging(value);
					this.SendPropertyChanging();
					this._TextOverwrite = value;
					this.SendPropertyChanged("TextOverwrite");
					this.OnTextOverwriteChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ExchangeRateOverwrite", DbType="Float")]
		public System.Nullable<double> ExchangeRateOverwrite
		{
			get
			{
				return this._ExchangeRateOverwrite;
			}
			set
			{
				if ((this._ExchangeRateOverwrite != value))
				{
					this.OnExchangeRateOverwriteChanging(value);
					this.SendPropertyChanging();
					this._ExchangeRateOverwrite = value;
					this.SendPropertyChanged("ExchangeRateOverwrite");
					this.OnExchangeRateOverwriteChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Debit", DbType="Bit NOT NULL")]
		public bool Debit
		{
			get
			{
				return this._Debit;
			}
			set
			{
				if ((this._Debit != value))
				{
					this.OnDebitChanging(value);
					this.SendPropertyChanging();
					this._Debit = value;
					this.SendPropertyChanged("Debit");
					this.OnDebitChanged();
				}
			}
		}
		
		/// <summary>
		/// SQL Money maps to nullable decimal, which keeps exact decimal amounts.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VATValue", DbType="Money")]
		public System.Nullable<decimal> VATValue
		{
			get
			{
				return this._VATValue;
			}
			set
			{
				if ((this._VATValue != value))
				{
					this.OnVATValueChanging(value);
					this.SendPropertyChanging();
					this._VATValue = value;
					this.SendPropertyChanged("VATValue");
					this.OnVATValueChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MovedDeleted", DbType="Bit NOT NULL")]
		public bool MovedDeleted
		{
			get
			{
				return this._MovedDeleted;
			}
			set
			{
				if ((this._MovedDeleted != value))
				{
					this.OnMovedDeletedChanging(value);
					this.SendPropertyChanging();
					this._MovedDeleted = value;
					this.SendPropertyChanged("MovedDeleted");
					this.OnMovedDeletedChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MovedFolioNr", DbType="Int")]
		public System.Nullable<int> MovedFolioNr
		{
			get
			{
				return this._MovedFolioNr;
			}
			set
			{
				if ((this._MovedFolioNr != value))
				{
					this.OnMovedFolioNrChanging(value);
					this.SendPropertyChanging();
					this._MovedFolioNr = value;
					this.SendPropertyChanged("MovedFolioNr");
					this.OnMovedFolioNrChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WareNumber", DbType="Int NOT NULL")]
		public int WareNumber
		{
			get
			{
				return this._WareNumber;
			}
			set
			{
				if ((this._WareNumber != value))
				{
					this.OnWareNumberChanging(value);
					this.SendPropertyChanging();
					this._WareNumber = value;
					this.SendPropertyChanged("WareNumber");
					this.OnWareNumberChanged();
				}
			}
		}
		
		/// <summary>
		/// TinyInt maps to byte, so only values 0 to 255 fit.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Payment", DbType="TinyInt NOT NULL")]
		public byte Payment
		{
			get
			{
				return this._Payment;
			}
			set
			{
				if ((this._Payment != value))
				{
					this.OnPaymentChanging(value);
					this.SendPropertyChanging();
					this._Payment = value;
					this.SendPropertyChanged("Payment");
					this.OnPaymentChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InvoiceBillNumber", DbType="Int")]
		public System.Nullable<int> InvoiceBillNumber
		{
			get
			{
				return this._InvoiceBillNumber;
			}
			set
			{
				if ((this._InvoiceBillNumber != value))
				{
					this.OnInvoiceBillNumberChanging(value);
					this.SendPropertyChanging();
					this._InvoiceBillNumber = value;
					this.SendPropertyChanged("InvoiceBillNumber");
					this.OnInvoiceBillNumberChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AccountNumber", DbType="Int NOT NULL")]
		public int AccountNumber
		{
			get
			{
				return this._AccountNumber;
			}
			set
			{
				if ((this._AccountNumber != value))
				{
					this.OnAccountNumberChanging(value);
					this.SendPropertyChanging();
					this._AccountNumber = value;
					this.SendPropertyChanged("AccountNumber");
					this.OnAccountNumberChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GlobalTransactionNumber", DbType="Int NOT NULL")]
		public int GlobalTransactionNumber
		{
			get
			{
				return this._GlobalTransactionNumber;
			}
			set
			{
				if ((this._GlobalTransactionNumber != value))
				{
					this.OnGlobalTransactionNumberChanging(value);
					this.SendPropertyChanging();
					this._GlobalTransactionNumber = value;
					this.SendPropertyChanged("GlobalTransactionNumber");
					this.OnGlobalTransactionNumberChanged();
				}
			}
		}
		
		/// <summary>
		/// The nullable integer columns use lifted comparison, so null and 0 count as different
		/// values.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProductNumber", DbType="Int")]
		public System.Nullable<int> ProductNumber
		{
			get
			{
				return this._ProductNumber;
			}
			set
			{
				if ((this._ProductNumber != value))
				{
					this.OnProductNumberChanging(value);
					this.SendPropertyChanging();
					this._ProductNumber = value;
					this.SendPropertyChanged("ProductNumber");
					this.OnProductNumberChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PackageNumber", DbType="Int")]
		public System.Nullable<int> PackageNumber
		{
			get
			{
				return this._PackageNumber;
			}
			set
			{
				if ((this._PackageNumber != value))
				{
					this.OnPackageNumberChanging(value);
					this.SendPropertyChanging();
					this._PackageNumber = value;
					this.SendPropertyChanged("PackageNumber");
					this.OnPackageNumberChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RealDateTimeforTransaction", DbType="DateTime NOT NULL")]
		public System.DateTime RealDateTimeforTransaction
		{
			get
			{
				return this._RealDateTimeforTransaction;
			}
			set
			{
				if ((this._RealDateTimeforTransaction != value))
				{
					this.OnRealDateTimeforTransactionChanging(value);
					this.SendPropertyChanging();
					this._RealDateTimeforTransaction = value;
					this.SendPropertyChanged("RealDateTimeforTransaction");
					this.OnRealDateTimeforTransactionChanged();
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
					this.OnGuestNumberChanging(value);
					this.SendPropertyChanging();
					this._GuestNumber = value;
					this.SendPropertyChanged("GuestNumber");
					this.OnGuestNumberChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OriginalDate", DbType="DateTime")]
		public System.Nullable<System.DateTime> OriginalDate
		{
			get
			{
				return this._OriginalDate;
			}
			set
			{
				if ((this._OriginalDate != value))
				{
					this.OnOriginalDateChanging(value);
					this.SendPropertyChanging();
					this._OriginalDate = value;
					this.SendPropertyChanged("OriginalDate");
					this.OnOriginalDateChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProductWareLinkNumber", DbType="Int")]
		public System.Nullable<int> ProductWareLinkNumber
		{
			get
			{
				return this._ProductWareLinkNumber;
			}
			set
			{
				if ((this._ProductWareLinkNumber != value))
				{
					this.OnProductWareLinkNumberChanging(value);
					this.SendPropertyChanging();
					this._ProductWareLinkNumber = value;
					this.SendPropertyChanged("ProductWareLinkNumber");
					this.OnProductWareLinkNumberChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DepositfollowupNumber", DbType="Int")]
		public System.Nullable<int> DepositfollowupNumber
		{
			get
			{
				return this._DepositfollowupNumber;
			}
			set
			{
				if ((this._DepositfollowupNumber != value))
				{
					this.OnDepositfollowupNumberChanging(value);
					this.SendPropertyChanging();
					this._DepositfollowupNumber = value;
					this.SendPropertyChanged("DepositfollowupNumber");
					this.OnDepositfollowupNumberChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AutoReceivedPayment", DbType="Bit")]
		public System.Nullable<bool> AutoReceivedPayment
		{
			get
			{
				return this._AutoReceivedPayment;
			}
			set
			{
				if ((this._AutoReceivedPayment != value))
				{
					this.OnAutoReceivedPaymentChanging(value);
					this.SendPropertyChanging();
					this._AutoReceivedPayment = value;
					this.SendPropertyChanged("AutoReceivedPayment");
					this.OnAutoReceivedPaymentChanged();
				}
			}
		}
		
		/// <summary>
		/// A SmallInt foreign-key column; this class exposes no association object for it, so the
		/// setter has no guard.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FK_DepartmentNumber", DbType="SmallInt NOT NULL")]
		public short FK_DepartmentNumber
		{
			get
			{
				return this._FK_DepartmentNumber;
			}
			set
			{
				if ((this._FK_DepartmentNumber != value))
				{
					this.OnFK_DepartmentNumberChanging(value);
					this.SendPropertyChanging();
					this._FK_DepartmentNumber = value;
					this.SendPropertyChanged("FK_DepartmentNumber");
					this.OnFK_DepartmentNumberChanged();
				}
			}
		}
		
		/// <summary>
		/// The foreign key behind the Customer association; it is also written directly by the
		/// Customer setter.
		/// </summary>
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
					// Once Customer has been loaded or assigned, changing the key directly would
					// leave it disagreeing with the referenced entity, so the setter throws;
					// reassign Customer instead. The check sits inside the equality guard, so
					// assigning the current value again never throws.
					if (this._Customer.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnHotelCustomerNumberChanging(value);
					this.SendPropertyChanging();
					this._HotelCustomerNumber = value;
					this.SendPropertyChanged("HotelCustomerNumber");
					this.OnHotelCustomerNumberChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ChargedWithCard", DbType="Bit NOT NULL")]
		public bool ChargedWithCard
		{
			get
			{
				return this._ChargedWithCard;
			}
			set
			{
				if ((this._ChargedWithCard != value))
				{
					this.OnChargedWithCardChanging(value);
					this.SendPropertyChanging();
					this._ChargedWithCard = value;
					this.SendPropertyChanged("ChargedWithCard");
					this.OnChargedWithCardChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OriginalGlobalTransactionNumber", DbType="Int NOT NULL")]
		public int OriginalGlobalTransactionNumber
		{
			get
			{
				return this._OriginalGlobalTransactionNumber;
			}
			set
			{
				if ((this._OriginalGlobalTransactionNumber != value))
				{
					this.OnOriginalGlobalTransactionNumberChanging(value);
					this.SendPropertyChanging();
					this._OriginalGlobalTransactionNumber = value;
					this.SendPropertyChanged("OriginalGlobalTransactionNumber");
					this.OnOriginalGlobalTransactionNumberChanged();
				}
			}
		}
		
		/// <summary>
		/// A nullable VarChar(50) column; null is allowed and the length is not checked here.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Note", DbType="VarChar(50)")]
		public string Note
		{
			get
			{
				return this._Note;
			}
			set
			{
				if ((this._Note != value))
				{
					this.OnNoteChanging(value);
					this.SendPropertyChanging();
					this._Note = value;
					this.SendPropertyChanged("Note");
					this.OnNoteChanged();
				}
			}
		}
		
		/// <summary>
		/// ThisKey and OtherKey pair this object's HotelCustomerNumber with the customer's
		/// CustomerNumber; IsForeignKey marks this side as holding the key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Customer_Transaction", Storage="_Customer", ThisKey="HotelCustomerNumber", OtherKey="CustomerNumber", IsForeignKey=true)]
		public Customer Customer
		{
			get
			{
				// Reading Entity can load the customer on first access, after which
				// HasLoadedOrAssignedValue is true and HotelCustomerNumber becomes read-only in
				// effect.
				return this._Customer.Entity;
			}
			set
			{
				Customer previousValue = this._Customer.Entity;
				// The second condition lets the first assignment run even when it equals the
				// current entity, for example null over null on a new object, so the reference is
				// marked assigned and the key is written.
				if (((previousValue != value) 
							|| (this._Customer.HasLoadedOrAssignedValue == false)))
				{
					// Raised once, before either side of the relationship is touched, so listeners
					// see the state before the whole swap.
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before Remove runs, so this object no longer
						// points at the old customer while that customer's collection is updated.
						this._Customer.Entity = null;
						previousValue.Transactions.Remove(this);
					}
					this._Customer.Entity = value;
					if ((value != null))
					{
						// Adding to the new customer's collection keeps both directions of the
						// relationship consistent.
						value.Transactions.Add(this);
						// Writes the field directly instead of using the HotelCustomerNumber
						// setter, whose guard would throw now that Customer is assigned. Example:
						// assigning a customer whose CustomerNumber is 42 sets the key to 42 and
						// raises only the Customer notification.
						this._HotelCustomerNumber = value.CustomerNumber;
					}
					else
					{
						// With no customer the key falls back to 0, because the column is NOT NULL
						// and the field is a plain int.
						this._HotelCustomerNumber = default(int);
					}
					this.SendPropertyChanged("Customer");
				}
			}
		}
		
		/// <summary>
		/// Raised with the shared empty-name arguments before any mapped field changes.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		
		/// <summary>
		/// Raised after a field changes, with the name of the property that changed.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Virtual, so a subclass can intercept change notifications. When no handler is attached
		/// the call does nothing, so setters work without listeners.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Creates fresh arguments on each call, because each one carries a different property
		/// name; this is skipped when nothing is subscribed.
		/// </summary>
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
