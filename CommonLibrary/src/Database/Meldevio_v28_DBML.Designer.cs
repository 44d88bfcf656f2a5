#pragma warning disable 1591

namespace CommonLibrary.Database
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Accounts")]
	public partial class Account : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _AccountNumber;
		
		private string _AccountText;
		
		private System.Nullable<int> _AccountGroupNumber;
		
		private string _Code;
		
		private System.Nullable<int> _TurnOverGroupNumber;
		
		private System.Nullable<bool> _DFRB;
		
		private System.Nullable<int> _VATValueNumber;
		
		private System.Nullable<short> _AccountType;
		
		private System.Nullable<short> _Balance;
		
		private System.Nullable<short> _VAT;
		
		private System.Nullable<int> _VatAccountNumber;
		
		private System.Nullable<int> _AccountArt;
		
		private string _MarkAsDeleted;
		
		private string _ExportAccountNumber;
		
		private System.Nullable<int> _ExportDepartmentNumber;
		
		private System.Nullable<int> _ExportProjectCodeNumber;
		
		private System.Nullable<bool> _ExportAccountSummarized;
		
    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnAccountNumberChanging(int value);
    partial void OnAccountNumberChanged();
    partial void OnAccountTextChanging(string value);
    partial void OnAccountTextChanged();
    partial void OnAccountGroupNumberChanging(System.Nullable<int> value);
    partial void OnAccountGroupNumberChanged();
    partial void OnCodeChanging(string value);
    partial void OnCodeChanged();
    partial void OnTurnOverGroupNumberChanging(System.Nullable<int> value);
    partial void OnTurnOverGroupNumberChanged();
    partial void OnDFRBChanging(System.Nullable<bool> value);
    partial void OnDFRBChanged();
    partial void OnVATValueNumberChanging(System.Nullable<int> value);
    partial void OnVATValueNumberChanged();
    partial void OnAccountTypeChanging(System.Nullable<short> value);
    partial void OnAccountTypeChanged();
    partial void OnBalanceChanging(System.Nullable<short> value);
    partial void OnBalanceChanged();
    partial void OnVATChanging(System.Nullable<short> value);
    partial void OnVATChanged();
    partial void OnVatAccountNumberChanging(System.Nullable<int> value);
    partial void OnVatAccountNumberChanged();
    partial void OnAccountArtChanging(System.Nullable<int> value);
    partial void OnAccountArtChanged();
    partial void OnMarkAsDeletedChanging(string value);
    partial void OnMarkAsDeletedChanged();
    partial void OnExportAccountNumberChanging(string value);
    partial void OnExportAccountNumberChanged();
    partial void OnExportDepartmentNumberChanging(System.Nullable<int> value);
    partial void OnExportDepartmentNumberChanged();
    partial void OnExportProjectCodeNumberChanging(System.Nullable<int> value);
    partial void OnExportProjectCodeNumberChanged();
    partial void OnExportAccountSummarizedChanging(System.Nullable<bool> value);
    partial void OnExportAccountSummarizedChanged();
    #endregion
		
		public Account()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AccountNumber", DbType="Int NOT NULL", IsPrimaryKey=true)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AccountText", DbType="VarChar(50)")]
		public string AccountText
		{
			get
			{
				return this._AccountText;
			}
			set
			{
				if ((this._AccountText != value))
				{
					this.OnAccountTextChanging(value);
					this.SendPropertyChanging();
					this._AccountText = value;
					this.SendPropertyChanged("AccountText");
					this.OnAccountTextChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AccountGroupNumber", DbType="Int")]
		public System.Nullable<int> AccountGroupNumber
		{
			get
			{
				return this._AccountGroupNumber;
			}
			set
			{
				if ((this._AccountGroupNumber != value))
				{
					this.OnAccountGroupNumberChanging(value);
					this.SendPropertyChanging();
					this._AccountGroupNumber = value;
					this.SendPropertyChanged("AccountGroupNumber");
					this.OnAccountGroupNumberChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Code", DbType="VarChar(10)")]
		public string Code
		{
			get
			{
				return this._Code;
			}
			set
			{
				if ((this._Code != value))
				{
					this.OnCodeChanging(value);
					this.SendPropertyChanging();
					this._Code = value;
					this.SendPropertyChanged("Code");
					this.OnCodeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TurnOverGroupNumber", DbType="Int")]
		public System.Nullable<int> TurnOverGroupNumber
		{
			get
			{
				return this._TurnOverGroupNumber;
			}
			set
			{
				if ((this._TurnOverGroupNumber != value))
				{
					this.OnTurnOverGroupNumberChanging(value);
					this.SendPropertyChanging();
					this._TurnOverGroupNumber = value;
					this.SendPropertyChanged("TurnOverGroupNumber");
					this.OnTurnOverGroupNumberChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DFRB", DbType="Bit")]
		public System.Nullable<bool> DFRB
		{
			get
			{
				return this._DFRB;
			}
			set
			{
				if ((this._DFRB != value))
				{
					this.OnDFRBChanging(value);
					this.SendPropertyChanging();
					this._DFRB = value;
					this.SendPropertyChanged("DFRB");
					this.OnDFRBChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VATValueNumber", DbType="Int")]
		public System.Nullable<int> VATValueNumber
		{
			get
			{
				return this._VATValueNumber;
			}
			set
			{
				if ((this._VATValueNumber != value))
				{
					this.OnVATValueNumberChanging(value);
					this.SendPropertyChanging();
					this._VATValueNumber = value;
					this.SendPropertyChanged("VATValueNumber");
					this.OnVATValueNumberChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AccountType", DbType="SmallInt")]
		public System.Nullable<short> AccountType
		{
			get
			{
				return this._AccountType;
			}
			set
			{
				if ((this._AccountType != value))
				{
					this.OnAccountTypeChanging(value);
					this.SendPropertyChanging();
					this._AccountType = value;
					this.SendPropertyChanged("AccountType");
					this.OnAccountTypeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Balance", DbType="SmallInt")]
		public System.Nullable<short> Balance
		{
			get
			{
				return this._Balance;
			}
			set
			{
				if ((this._Balance != value))
				{
					this.OnBalanceChanging(value);
					this.SendPropertyChanging();
					this._Balance = value;
					this.SendPropertyChanged("Balance");
					this.OnBalanceChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VAT", DbType="SmallInt")]
		public System.Nullable<short> VAT
		{
			get
			{
				return this._VAT;
			}
			set
			{
				if ((this._VAT != value))
				{
					this.OnVATChanging(value);
					this.SendPropertyChanging();
					this._VAT = value;
					this.SendPropertyChanged("VAT");
					this.OnVATChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VatAccountNumber", DbType="Int")]
		public System.Nullable<int> VatAccountNumber
		{
			get
			{
				return this._VatAccountNumber;
			}
			set
			{
				if ((this._VatAccountNumber != value))
				{
					this.OnVatAccountNumberChanging(value);
					this.SendPropertyChanging();
					this._VatAccountNumber = value;
					this.SendPropertyChanged("VatAccountNumber");
					this.OnVatAccountNumberChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AccountArt", DbType="Int")]
		public System.Nullable<int> AccountArt
		{
			get
			{
				return this._AccountArt;
			}
			set
			{
				if ((this._AccountArt != value))
				{
					this.OnAccountArtChanging(value);
					this.SendPropertyChanging();
					this._AccountArt = value;
					this.SendPropertyChanged("AccountArt");
					this.OnAccountArtChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MarkAsDeleted", DbType="VarChar(10)")]
		public string MarkAsDeleted
		{
			get
			{
				return this._MarkAsDeleted;
			}
			set
			{
				if ((this._MarkAsDeleted != value))
				{
					this.OnMarkAsDeletedChanging(value);
					this.SendPropertyChanging();
					this._MarkAsDeleted = value;
					this.SendPropertyChanged("MarkAsDeleted");
					this.OnMarkAsDeletedChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ExportAccountNumber", DbType="VarChar(20)")]
		public string ExportAccountNumber
		{
			get
			{
				return this._ExportAccountNumber;
			}
			set
			{
				if ((this._ExportAccountNumber != value))
				{
					this.OnExportAccountNumberChanging(value);
					this.SendPropertyChanging();
					this._ExportAccountNumber = value;
					this.SendPropertyChanged("ExportAccountNumber");
					this.OnExportAccountNumberChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ExportDepartmentNumber", DbType="Int")]
		public System.Nullable<int> ExportDepartmentNumber
		{
			get
			{
				return this._ExportDepartmentNumber;
			}
			set
			{
				if ((this._ExportDepartmentNumber != value))
				{
					this.OnExportDepartmentNumberChanging(value);
					this.SendPropertyChanging();
					this._ExportDepartmentNumber = value;
					this.SendPropertyChanged("ExportDepartmentNumber");
					this.OnExportDepartmentNumberChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ExportProjectCodeNumber", DbType="Int")]
		public System.Nullable<int> ExportProjectCodeNumber
		{
			get
			{
				return this._ExportProjectCodeNumber;
			}
			set
			{
				if ((this._ExportProjectCodeNumber != value))
				{
					this.OnExportProjectCodeNumberChanging(value);
					this.SendPropertyChanging();
					this._ExportProjectCodeNumber = value;
					this.SendPropertyChanged("ExportProjectCodeNumber");
					this.OnExportProjectCodeNumberChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ExportAccountSummarized", DbType="Bit")]
		public System.Nullable<bool> ExportAccountSummarized
		{
			get
			{
				return this._ExportAccountSummarized;
			}
			set
			{
				if ((this._ExportAccountSummarized != value))
				{
					this.OnExportAccountSummarizedChanging(value);
					this.SendPropertyChanging();
					this._ExportAccountSummarized = value;
					this.SendPropertyChanged("ExportAccountSummarized");
					this.OnExportAccountSummarizedChanged();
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.HOTELSETUP")]
	public partial class HOTELSETUP : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _HotelSetUpNumber;
		
		private string _SEARCHKEY;
		
		private string _LabelName;
		
		private System.Nullable<short> _UserGroup;
		
		private string _KeyValue;
		
		private string _TextValue;
		
    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnHotelSetUpNumberChanging(int value);
    partial void OnHotelSetUpNumberChanged();
    partial void OnSEARCHKEYChanging(string value);
    partial void OnSEARCHKEYChanged();
    partial void OnLabelNameChanging(string value);
    partial void OnLabelNameChanged();
    partial void OnUserGroupChanging(System.Nullable<short> value);
    partial void OnUserGroupChanged();
    partial void OnKeyValueChanging(string value);
    partial void OnKeyValueChanged();
    partial void OnTextValueChanging(string value);
    partial void OnTextValueChanged();
    #endregion
		
		public HOTELSETUP()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HotelSetUpNumber", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int HotelSetUpNumber
		{
			get
			{
				return this._HotelSetUpNumber;
			}
			set
			{
				if ((this._HotelSetUpNumber != value))
				{
					this.OnHotelSetUpNumberChanging(value);
					this.SendPropertyChanging();
					this._HotelSetUpNumber = value;
					this.SendPropertyChanged("HotelSetUpNumber");
					this.OnHotelSetUpNumberChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SEARCHKEY", DbType="VarChar(60) NOT NULL", CanBeNull=false)]
		public string SEARCHKEY
		{
			get
			{
				return this._SEARCHKEY;
			}
			set
			{
				if ((this._SEARCHKEY != value))
				{
					this.OnSEARCHKEYChanging(value);
					this.SendPropertyChanging();
					this._SEARCHKEY = value;
					this.SendPropertyChanged("SEARCHKEY");
					this.OnSEARCHKEYChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LabelName", DbType="VarChar(100)")]
		public string LabelName
		{
			get
			{
				return this._LabelName;
			}
			set
			{
				if ((this._LabelName != value))
				{
					this.OnLabelNameChanging(value);
					this.SendPropertyChanging();
					this._LabelName = value;
					this.SendPropertyChanged("LabelName");
					this.OnLabelNameChanged();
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
					this.OnUserGroupChanging(value);
					this.SendPropertyChanging();
					this._UserGroup = value;
					this.SendPropertyChanged("UserGroup");
					this.OnUserGroupChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_KeyValue", DbType="VarChar(2000)")]
		public string KeyValue
		{
			get
			{
				return this._KeyValue;
			}
			set
			{
				if ((this._KeyValue != value))
				{
					this.OnKeyValueChanging(value);
					this.SendPropertyChanging();
					this._KeyValue = value;
					this.SendPropertyChanged("KeyValue");
					this.OnKeyValueChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TextValue", DbType="VarChar(2000)")]
		public string TextValue
		{
			get
			{
				return this._TextValue;
			}
			set
			{
				if ((this._TextValue != value))
				{
					this.OnTextValueChanging(value);
					this.SendPropertyChanging();
					this._TextValue = value;
					this.SendPropertyChanged("TextValue");
					this.OnTextValueChanged();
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.HotelSetup_DefaultValues")]
	public partial class HotelSetup_DefaultValue : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private short _Number;
		
		private string _SearchKey;
		
		private string _DefaultValue;
		
    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnNumberChanging(short value);
    partial void OnNumberChanged();
    partial void OnSearchKeyChanging(string value);
    partial void OnSearchKeyChanged();
    partial void OnDefaultValueChanging(string value);
    partial void OnDefaultValueChanged();
    #endregion
		
		public HotelSetup_DefaultValue()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Number", DbType="SmallInt NOT NULL", IsPrimaryKey=true)]
		public short Number
		{
			get
			{
				return this._Number;
			}
			set
			{
				if ((this._Number != value))
				{
					this.OnNumberChanging(value);
					this.SendPropertyChanging();
					this._Number = value;
					this.SendPropertyChanged("Number");
					this.OnNumberChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SearchKey", DbType="VarChar(60) NOT NULL", CanBeNull=false)]
		public string SearchKey
		{
			get
			{
				return this._SearchKey;
			}
			set
			{
				if ((this._SearchKey != value))
				{
					this.OnSearchKeyChanging(value);
					this.SendPropertyChanging();
					this._SearchKey = value;
					this.SendPropertyChanged("SearchKey");
					this.OnSearchKeyChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DefaultValue", DbType="VarChar(2000)")]
		public string DefaultValue
		{
			get
			{
				return this._DefaultValue;
			}
			set
			{
				if ((this._DefaultValue != value))
				{
					this.OnDefaultValueChanging(value);
					this.SendPropertyChanging();
					this._DefaultValue = value;
					this.SendPropertyChanged("DefaultValue");
					this.OnDefaultValueChanged();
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
