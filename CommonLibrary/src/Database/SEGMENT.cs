/*
 * Maps a segment row, keyed by a small-int NUMBER that the caller sets, and its one-to-many link
 * to customers. The Customers collection is built in the constructor with attach and detach
 * callbacks: adding a customer sets that customer's SEGMENT to this row and removing one sets it
 * to null, each after raising PropertyChanging. The association pairs NUMBER with the customer's
 * SegmentNumber.
 */
namespace CommonLibrary.Database
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.ComponentModel;
	using System;

	/// <summary>
	/// Maps dbo.SEGMENTS. Customers holds the customers whose SegmentNumber is this NUMBER.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.SEGMENTS")]
	public class SEGMENT : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private short _NUMBER;

		private EntitySet<Customer> _Customers;

		public SEGMENT()
		{
			// The callbacks must be in place before any customer is added, so the set is created
			// here.
			this._Customers = new EntitySet<Customer>(new Action<Customer>(this.attach_Customers), new Action<Customer>(this.detach_Customers));
		}

		/// <summary>
		/// Not database-generated, so each new row needs its NUMBER set before insert.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NUMBER", DbType="SmallInt NOT NULL", IsPrimaryKey=true)]
		public short NUMBER
		{
			get
			{
				return this._NUMBER;
			}
			set
			{
				if ((this._NUMBER != value))
				{
					this.SendPropertyChanging();
					this._NUMBER = value;
					this.SendPropertyChanged("NUMBER");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="SEGMENT_Customer", Storage="_Customers", ThisKey="NUMBER", OtherKey="SegmentNumber")]
		public EntitySet<Customer> Customers
		{
			get
			{
				return this._Customers;
			}
			set
			{
				// Replaces the set's contents with the given customers instead of swapping the set
				// object.
				this._Customers.Assign(value);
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

		/// <summary>
		/// Runs when a customer is added to Customers and points that customer back at this
		/// segment.
		/// </summary>
		private void attach_Customers(Customer entity)
		{
			this.SendPropertyChanging();
			entity.SEGMENT = this;
		}

		/// <summary>
		/// Runs when a customer is removed and clears its segment.
		/// </summary>
		private void detach_Customers(Customer entity)
		{
			this.SendPropertyChanging();
			entity.SEGMENT = null;
		}
	}
}
