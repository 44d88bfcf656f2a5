/*
 * Maps the dbo.ProjectCodes table for LINQ to SQL, with PK_ProjectCode as its primary key. Every
 * setter skips equal values, and otherwise calls the Changing hook, raises PropertyChanging,
 * writes the field, raises PropertyChanged and calls the Changed hook, in that order. Rows read
 * from the database fill the fields directly through the Storage names, so loading triggers none
 * of these steps.
 */
namespace CommonLibrary.Database
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ProjectCodes")]
	public partial class ProjectCode : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// Reused for all PropertyChanging notifications. It does not identify the property, unlike
		/// the per-call PropertyChanged arguments.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Backing field LINQ to SQL fills directly when loading a row.
		/// </summary>
		private short _PK_ProjectCode;
		
		private string _Name;
		
		private string _Number;
		
		private int _Color;
		
		private int _Period;
		
		private System.Nullable<System.DateTime> _FromDate;
		
		private System.Nullable<System.DateTime> _ToDate;
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void PK_ProjectCodeChanging(short value);
		partial void PK_ProjectCodeChanged();
		partial void NameChanging(string value);
		partial void NameChanged();
		partial void NumberChanging(string value);
		partial void NumberChanged();
		partial void ColorChanging(int value);
		partial void ColorChanged();
		partial void PeriodChanging(int value);
		partial void PeriodChanged();
		partial void FromDateChanging(System.Nullable<System.DateTime> value);
		partial void FromDateChanged();
		partial void ToDateChanging(System.Nullable<System.DateTime> value);
		partial void ToDateChanged();
		#endregion

		public ProjectCode()
		{
			OnCreated();
		}

		/// <summary>
		/// SmallInt primary key that is not database-generated, so the caller must assign a value
		/// from -32768 to 32767 that is unique before insert. A new object that is never assigned
		/// keeps 0.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PK_ProjectCode", DbType="SmallInt NOT NULL", IsPrimaryKey=true)]
		public short PK_ProjectCode
		{
			get
			{
				return this._PK_ProjectCode;
			}
			set
			{
				if ((this._PK_ProjectCode != value))
				{
					this.PK_ProjectCodeChanging(value);
					this.SendPropertyChanging();
					this._PK_ProjectCode = value;
					this.SendPropertyChanged("PK_ProjectCode");
					this.PK_ProjectCodeChanged();
				}
			}
		}

		/// <summary>
		/// VarChar(50) NOT NULL with CanBeNull=false, so the mapping expects a non-null string. A
		/// new object starts with null here until a value is assigned.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				// String != compares contents, not references, so assigning an equal string built
				// elsewhere raises no events. Changing only the letter case, such as "abc" to
				// "ABC", does count as a change.
				if ((this._Name != value))
				{
					this.NameChanging(value);
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
					this.NameChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Number", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string Number
		{
			get
			{
				return this._Number;
			}
			set
			{
				if ((this._Number != value))
				{
					this.NumberChanging(value);
					this.SendPropertyChanging();
					this._Number = value;
					this.SendPropertyChanged("Number");
					this.NumberChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Color", DbType="Int NOT NULL")]
		public int Color
		{
			get
			{
				return this._Color;
			}
			set
			{
				if ((this._Color != value))
				{
					this.ColorChanging(value);
					this.SendPropertyChanging();
					this._Color = value;
					this.SendPropertyChanged("Color");
					this.ColorChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Period", DbType="Int NOT NULL")]
		public int Period
		{
			get
			{
				return this._Period;
			}
			set
			{
				if ((this._Period != value))
				{
					this.PeriodChanging(value);
					this.SendPropertyChanging();
					this._Period = value;
					this.SendPropertyChanged("Period");
					this.PeriodChanged();
				}
			}
		}

		/// <summary>
		/// FromDate and ToDate are independent nullable datetimes. Nothing in this class requires
		/// FromDate to come before ToDate or requires both to be set together.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FromDate", DbType="DateTime")]
		public System.Nullable<System.DateTime> FromDate
		{
			get
			{
				return this._FromDate;
			}
			set
			{
				// Lifted comparison: null to null is skipped, while null to a date counts as a
				// change.
				if ((this._FromDate != value))
				{
					this.FromDateChanging(value);
					this.SendPropertyChanging();
					this._FromDate = value;
					this.SendPropertyChanged("FromDate");
					this.FromDateChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ToDate", DbType="DateTime")]
		public System.Nullable<System.DateTime> ToDate
		{
			get
			{
				return this._ToDate;
			}
			set
			{
				if ((this._ToDate != value))
				{
					this.ToDateChanging(value);
					this.SendPropertyChanging();
					this._ToDate = value;
					this.SendPropertyChanged("ToDate");
					this.ToDateChanged();
				}
			}
		}

		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Fires before each write with the shared arguments, so LINQ to SQL or other listeners
		/// observe the pre-change state.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((( this.PropertyChanging != null)))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		/// <summary>
		/// Fires after each write with the property name as written in the setter. The null check
		/// makes it a no-op when nobody has subscribed.
		/// </summary>
		protected virtual void SendPropertyChanged(string propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
