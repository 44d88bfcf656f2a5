/*
 * Maps the dbo.AnalyticBudget table for LINQ to SQL: each row holds an Amount for a combination of
 * TurnoverGroupNumber, Type, Year and Month. The setters use the same guarded sequence as the
 * other entities: Changing hook, PropertyChanging, field write, PropertyChanged, Changed hook.
 * Four of the five columns together form the primary key, so this combination identifies the row.
 */
namespace CommonLibrary.Database
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.AnalyticBudget")]
	public partial class AnalyticBudget : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// Shared across all instances and every property, so a PropertyChanging handler cannot
		/// tell which column is changing.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _TurnoverGroupNumber;
		
		private byte _Type;
		
		private short _Year;
		
		private short _Month;
		
		private decimal _Amount;
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void TurnoverGroupNumberChanging(int value);
		partial void TurnoverGroupNumberChanged();
		partial void TypeChanging(byte value);
		partial void TypeChanged();
		partial void YearChanging(short value);
		partial void YearChanged();
		partial void MonthChanging(short value);
		partial void MonthChanged();
		partial void AmountChanging(decimal value);
		partial void AmountChanged();
		#endregion

		public AnalyticBudget()
		{
			OnCreated();
		}

		/// <summary>
		/// First of four primary key columns. TurnoverGroupNumber, Type, Year and Month must be
		/// unique together, and none of them is database-generated, so the caller sets all four
		/// before insert. LINQ to SQL does not allow key members of an attached entity to change.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TurnoverGroupNumber", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int TurnoverGroupNumber
		{
			get
			{
				return this._TurnoverGroupNumber;
			}
			set
			{
				if ((this._TurnoverGroupNumber != value))
				{
					this.TurnoverGroupNumberChanging(value);
					this.SendPropertyChanging();
					this._TurnoverGroupNumber = value;
					this.SendPropertyChanged("TurnoverGroupNumber");
					this.TurnoverGroupNumberChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Type", DbType="TinyInt NOT NULL", IsPrimaryKey=true)]
		public byte Type
		{
			get
			{
				return this._Type;
			}
			set
			{
				if ((this._Type != value))
				{
					this.TypeChanging(value);
					this.SendPropertyChanging();
					this._Type = value;
					this.SendPropertyChanged("Type");
					this.TypeChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Year", DbType="SmallInt NOT NULL", IsPrimaryKey=true)]
		public short Year
		{
			get
			{
				return this._Year;
			}
			set
			{
				if ((this._Year != value))
				{
					this.YearChanging(value);
					this.SendPropertyChanging();
					this._Year = value;
					this.SendPropertyChanged("Year");
					this.YearChanged();
				}
			}
		}

		/// <summary>
		/// SmallInt key part. Nothing here restricts it to 1 to 12, so any short value from -32768
		/// to 32767 is accepted and left to the database.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Month", DbType="SmallInt NOT NULL", IsPrimaryKey=true)]
		public short Month
		{
			get
			{
				return this._Month;
			}
			set
			{
				if ((this._Month != value))
				{
					this.MonthChanging(value);
					this.SendPropertyChanging();
					this._Month = value;
					this.SendPropertyChanged("Month");
					this.MonthChanged();
				}
			}
		}

		/// <summary>
		/// The only non-key column. It is money, so it is stored with four decimal places.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Amount", DbType="Money NOT NULL")]
		public decimal Amount
		{
			get
			{
				return this._Amount;
			}
			set
			{
				if ((this._Amount != value))
				{
					this.AmountChanging(value);
					this.SendPropertyChanging();
					this._Amount = value;
					this.SendPropertyChanged("Amount");
					this.AmountChanged();
				}
			}
		}

		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Runs before each field write, so a listener still reads the old value. It does nothing
		/// when there are no subscribers.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((( this.PropertyChanging != null)))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		protected virtual void SendPropertyChanged(string propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
