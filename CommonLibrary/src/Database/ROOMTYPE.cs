/*
 * Maps each row of the dbo.ROOMTYPES table to a ROOMTYPE object for LINQ to SQL, with one property
 * per column and a link from room type to room type. Each column setter does nothing when the
 * value is unchanged; otherwise it raises PropertyChanging, writes the backing field, then raises
 * PropertyChanged with the property name. The link is held from both ends: ROOMTYPEs collects the
 * rows whose UpgradeTypeNumber equals this row's RoomTypeNumber, and ROOMTYPE1 is the row that
 * this one's UpgradeTypeNumber points to. Setting ROOMTYPE1, or adding to or removing from
 * ROOMTYPEs, keeps both ends and the UpgradeTypeNumber key in step through the attach and detach
 * callbacks.
 */
namespace CommonLibrary.Database
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ROOMTYPES")]
	public class ROOMTYPE : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty property name is passed with every PropertyChanging
		/// event, so nothing is allocated per change and listeners learn only that something on
		/// this object is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _RoomTypeNumber;
		
		private string _Type;
		
		private string _Text;
		
		private System.Nullable<byte> _MaxPax;
		
		private System.Nullable<byte> _DefaultPax;
		
		private System.Nullable<int> _UpgradeTypeNumber;
		
		private System.Nullable<byte> _SortNumber;
		
		private System.Nullable<int> _OnlineRoomTypeNumber;
		
		private System.Nullable<byte> _OnlinePriority;
		
		private System.Nullable<int> _HotelNumber;
		
		private System.Nullable<int> _ChainRoomTypeNumber;
		
		private System.Nullable<byte> _ExtraBedNoteLimit;
		
		private string _ExtraBedNote;
		
		private System.Nullable<byte> _ResourceTypeNumber;
		
		private System.Nullable<int> _FK_Owner_WareGroupNumber;
		
		private System.Nullable<int> _FK_Owner_WareNumber;
		
		/// <summary>
		/// Rows that point here through their UpgradeTypeNumber; each Add or Remove on this set
		/// runs attach_ROOMTYPEs or detach_ROOMTYPEs.
		/// </summary>
		private EntitySet<ROOMTYPE> _ROOMTYPEs;
		
		/// <summary>
		/// The row named by UpgradeTypeNumber; once it holds a loaded or assigned value, the key
		/// can only change through ROOMTYPE1.
		/// </summary>
		private EntityRef<ROOMTYPE> _ROOMTYPE1;
		/// <summary>
		/// The callbacks wire ROOMTYPEs to the other end of the link, and the empty reference
		/// leaves UpgradeTypeNumber writable until ROOMTYPE1 is set or loaded.
		/// </summary>
		public ROOMTYPE()
		{
			this._ROOMTYPEs = new EntitySet<ROOMTYPE>(new Action<ROOMTYPE>(this.attach_ROOMTYPEs), new Action<ROOMTYPE>(this.detach_ROOMTYPEs));
			this._ROOMTYPE1 = default(EntityRef<ROOMTYPE>);
		}
		
		/// <summary>
		/// The database assigns this identity key on insert and AutoSync reads it back, so a new
		/// unsubmitted object holds 0 here.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RoomTypeNumber", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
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
					// Raising PropertyChanging before the write lets a listener still read the old
					// value.
					this.SendPropertyChanging();
					this._RoomTypeNumber = value;
					this.SendPropertyChanged("RoomTypeNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Type", DbType="VarChar(10)")]
		public string Type
		{
			get
			{
				return this._Type;
			}
			set
			{
				if ((this._Type != value))
				{
					this.SendPropertyChanging();
					this._Type = value;
					this.SendPropertyChanged("Type");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Text", DbType="VarChar(50)")]
		public string Text
		{
			get
			{
				return this._Text;
			}
			set
			{
				if ((this._Text != value))
				{
					this.SendPropertyChanging();
					this._Text = value;
					this.SendPropertyChanged("Text");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MaxPax", DbType="TinyInt")]
		public System.Nullable<byte> MaxPax
		{
			get
			{
				return this._MaxPax;
			}
			set
			{
				// With nullable comparison null equals null and differs from any number, so
				// clearing an already empty value raises no events.
				if ((this._MaxPax != value))
				{
					this.SendPropertyChanging();
					this._MaxPax = value;
					this.SendPropertyChanged("MaxPax");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DefaultPax", DbType="TinyInt")]
		public System.Nullable<byte> DefaultPax
		{
			get
			{
				return this._DefaultPax;
			}
			set
			{
				if ((this._DefaultPax != value))
				{
					this.SendPropertyChanging();
					this._DefaultPax = value;
					this.SendPropertyChanged("DefaultPax");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UpgradeTypeNumber", DbType="Int")]
		public System.Nullable<int> UpgradeTypeNumber
		{
			get
			{
				return this._UpgradeTypeNumber;
			}
			set
			{
				if ((this._UpgradeTypeNumber != value))
				{
					// Once the related row is loaded or assigned the key must follow it, so a
					// direct write throws; change the link by setting ROOMTYPE1, which writes the
					// field itself.
					if (this._ROOMTYPE1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._UpgradeTypeNumber = value;
					this.SendPropertyChanged("UpgradeTypeNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SortNumber", DbType="TinyInt")]
		public System.Nullable<byte> SortNumber
		{
			get
			{
				return this._SortNumber;
			}
			set
			{
				if ((this._SortNumber != value))
				{
					this.SendPropertyChanging();
					this._SortNumber = value;
					this.SendPropertyChanged("SortNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OnlineRoomTypeNumber", DbType="Int")]
		public System.Nullable<int> OnlineRoomTypeNumber
		{
			get
			{
				return this._OnlineRoomTypeNumber;
			}
			set
			{
				if ((this._OnlineRoomTypeNumber != value))
				{
					this.SendPropertyChanging();
					this._OnlineRoomTypeNumber = value;
					this.SendPropertyChanged("OnlineRoomTypeNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OnlinePriority", DbType="TinyInt")]
		public System.Nullable<byte> OnlinePriority
		{
			get
			{
				return this._OnlinePriority;
			}
			set
			{
				if ((this._OnlinePriority != value))
				{
					this.SendPropertyChanging();
					this._OnlinePriority = value;
					this.SendPropertyChanged("OnlinePriority");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ChainRoomTypeNumber", DbType="Int")]
		public System.Nullable<int> ChainRoomTypeNumber
		{
			get
			{
				return this._ChainRoomTypeNumber;
			}
			set
			{
				if ((this._ChainRoomTypeNumber != value))
				{
					this.SendPropertyChanging();
					this._ChainRoomTypeNumber = value;
					this.SendPropertyChanged("ChainRoomTypeNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ExtraBedNoteLimit", DbType="TinyInt")]
		public System.Nullable<byte> ExtraBedNoteLimit
		{
			get
			{
				return this._ExtraBedNoteLimit;
			}
			set
			{
				if ((this._ExtraBedNoteLimit != value))
				{
					this.SendPropertyChanging();
					this._ExtraBedNoteLimit = value;
					this.SendPropertyChanged("ExtraBedNoteLimit");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ExtraBedNote", DbType="VarChar(100)")]
		public string ExtraBedNote
		{
			get
			{
				return this._ExtraBedNote;
			}
			set
			{
				if ((this._ExtraBedNote != value))
				{
					this.SendPropertyChanging();
					this._ExtraBedNote = value;
					this.SendPropertyChanged("ExtraBedNote");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ResourceTypeNumber", DbType="TinyInt")]
		public System.Nullable<byte> ResourceTypeNumber
		{
			get
			{
				return this._ResourceTypeNumber;
			}
			set
			{
				if ((this._ResourceTypeNumber != value))
				{
					this.SendPropertyChanging();
					this._ResourceTypeNumber = value;
					this.SendPropertyChanged("ResourceTypeNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FK_Owner_WareGroupNumber", DbType="Int")]
		public System.Nullable<int> FK_Owner_WareGroupNumber
		{
			get
			{
				return this._FK_Owner_WareGroupNumber;
			}
			set
			{
				if ((this._FK_Owner_WareGroupNumber != value))
				{
					this.SendPropertyChanging();
					this._FK_Owner_WareGroupNumber = value;
					this.SendPropertyChanged("FK_Owner_WareGroupNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FK_Owner_WareNumber", DbType="Int")]
		public System.Nullable<int> FK_Owner_WareNumber
		{
			get
			{
				return this._FK_Owner_WareNumber;
			}
			set
			{
				if ((this._FK_Owner_WareNumber != value))
				{
					this.SendPropertyChanging();
					this._FK_Owner_WareNumber = value;
					this.SendPropertyChanged("FK_Owner_WareNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ROOMTYPE_ROOMTYPE", Storage="_ROOMTYPEs", ThisKey="RoomTypeNumber", OtherKey="UpgradeTypeNumber")]
		public EntitySet<ROOMTYPE> ROOMTYPEs
		{
			get
			{
				return this._ROOMTYPEs;
			}
			set
			{
				// Assign keeps this same EntitySet, and with it the callbacks wired in the
				// constructor, rather than swapping in the passed set.
				this._ROOMTYPEs.Assign(value);
			}
		}
		
		/// <summary>
		/// The room type whose RoomTypeNumber this row's UpgradeTypeNumber holds.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ROOMTYPE_ROOMTYPE", Storage="_ROOMTYPE1", ThisKey="UpgradeTypeNumber", OtherKey="RoomTypeNumber", IsForeignKey=true)]
		public ROOMTYPE ROOMTYPE1
		{
			get
			{
				return this._ROOMTYPE1.Entity;
			}
			set
			{
				ROOMTYPE previousValue = this._ROOMTYPE1.Entity;
				// The second test lets an assignment through on a reference never loaded or
				// assigned, even null over null, so the reference becomes marked as assigned and
				// the key is cleared.
				if (((previousValue != value) 
							|| (this._ROOMTYPE1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before Remove because Remove runs
						// detach_ROOMTYPEs, which sets this property to null again; with the field
						// already null and marked assigned, that nested call finds nothing to
						// change.
						this._ROOMTYPE1.Entity = null;
						previousValue.ROOMTYPEs.Remove(this);
					}
					// Stored before Add for the same reason: the attach_ROOMTYPEs call made by Add
					// assigns this same value and returns without recursing.
					this._ROOMTYPE1.Entity = value;
					if ((value != null))
					{
						value.ROOMTYPEs.Add(this);
						// Written to the field directly, past the setter that would throw now that
						// a value is assigned; linking to a room type numbered 7 leaves
						// UpgradeTypeNumber at 7, and null leaves it null.
						this._UpgradeTypeNumber = value.RoomTypeNumber;
					}
					else
					{
						this._UpgradeTypeNumber = default(Nullable<int>);
					}
					this.SendPropertyChanged("ROOMTYPE1");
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
		
		/// <summary>
		/// Runs when a row is added to ROOMTYPEs; pointing it back here links both ends and sets
		/// its UpgradeTypeNumber to this RoomTypeNumber.
		/// </summary>
		private void attach_ROOMTYPEs(ROOMTYPE entity)
		{
			this.SendPropertyChanging();
			entity.ROOMTYPE1 = this;
		}
		
		/// <summary>
		/// Runs on removal from ROOMTYPEs; the removed row loses its link and its UpgradeTypeNumber
		/// becomes null.
		/// </summary>
		private void detach_ROOMTYPEs(ROOMTYPE entity)
		{
			this.SendPropertyChanging();
			entity.ROOMTYPE1 = null;
		}
	}
}
