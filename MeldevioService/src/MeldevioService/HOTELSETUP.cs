/*
 * Maps each row of dbo.HOTELSETUP to a HOTELSETUP object for LINQ to SQL, with one property per
 * column and a database-generated identity key. Every column setter runs in the same order: it
 * skips an unchanged value, then calls the partial Changing hook, raises PropertyChanging, stores
 * the field, raises PropertyChanged with the property name, and finally calls the partial Changed
 * hook. The two events let a DataContext see an edit before and after it happens. The partial
 * hooks let another part of the class validate or react without editing these setters.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Linq.Expressions;
using System.ComponentModel;
using System;

namespace MeldevioService
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.HOTELSETUP")]
    public partial class HOTELSETUP : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// A single shared args instance is reused for every PropertyChanging this class raises, so
		/// the changing event names no specific property and allocates nothing per call.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _HotelSetUpNumber;
		
		private string _SEARCHKEY;
		
		private string _LabelName;
		
		private System.Nullable<short> _UserGroup;
		
		private string _KeyValue;
		
		private string _TextValue;
		
		#region Extensibility Method Definitions
		/// <summary>
		/// If no other part of the class gives these partial methods a body, the language drops
		/// them and every call to them, so they cost nothing.
		/// </summary>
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
		
		/// <summary>
		/// Construction only calls OnCreated, and every field starts at its type default, so
		/// SEARCHKEY stays null until assigned even though its column is declared NOT NULL with
		/// CanBeNull=false.
		/// </summary>
		public HOTELSETUP()
		{
			OnCreated();
		}
	
		/// <summary>
		/// The database generates this identity key, and AutoSync.OnInsert makes LINQ to SQL read
		/// it back into this property after an insert, so a new object holds 0 until then.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HotelSetUpNumber", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int HotelSetUpNumber
		{
			get
			{
				return this._HotelSetUpNumber;
			}
			set
			{
				// Comparing first means that assigning the same value raises no events and marks
				// nothing as changed.
				if ((this._HotelSetUpNumber != value))
				{
					this.OnHotelSetUpNumberChanging(value);
					// PropertyChanging is raised before the field is overwritten, so a listener
					// can still read the old value.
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
				// This is a lifted comparison on Nullable<short>: null against null counts as
				// equal and skips the update, but null against 0 does not.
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
		
		/// <summary>
		/// It checks for subscribers first because invoking an event with no handlers would throw.
		/// </summary>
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
