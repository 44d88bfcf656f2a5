/*
 * Maps rows of dbo.RecurringPatternSpecified, each holding an optional start and end DateTime and
 * a nullable Deleted bit, and each tied to one RecurringPattern through FK_RecurringPatternId.
 * Scalar setters compare the value, call the Changing hook, raise PropertyChanging, store the
 * field, raise PropertyChanged and then call the Changed hook. The RecurringPattern property keeps
 * three things in step: the EntityRef, the foreign-key field and the pattern's
 * RecurringPatternSpecifieds collection. Once that reference has been loaded or assigned, the raw
 * key can no longer be set directly.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ComponentModel;
using System;

namespace MeldevioService
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.RecurringPatternSpecified")]
	public partial class RecurringPatternSpecified : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// A shared args instance is reused for every PropertyChanging this class raises, so no
		/// property name travels with it.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _Id;
		
		private int _FK_RecurringPatternId;
		
		private System.Nullable<System.DateTime> _StartDateTime;
		
		private System.Nullable<System.DateTime> _EndDateTime;
		
		private System.Nullable<bool> _Deleted;

		private EntityRef<RecurringPattern> _RecurringPattern;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnIdChanging(int value);
		partial void OnIdChanged();
		partial void OnFK_RecurringPatternIdChanging(int value);
		partial void OnFK_RecurringPatternIdChanged();
		partial void OnStartDateTimeChanging(System.Nullable<System.DateTime> value);
		partial void OnStartDateTimeChanged();
		partial void OnEndDateTimeChanging(System.Nullable<System.DateTime> value);
		partial void OnEndDateTimeChanged();
		partial void OnDeletedChanging(System.Nullable<bool> value);
		partial void OnDeletedChanged();
		#endregion
		
		public RecurringPatternSpecified()
		{
			// default(EntityRef) starts with no entity and no loaded or assigned value, which is
			// the state both the key setter and the association setter test.
			this._RecurringPattern = default(EntityRef<RecurringPattern>);
			OnCreated();
		}
		
		/// <summary>
		/// The database generates this identity key; it is 0 on a new object and is filled in after
		/// insert because of AutoSync.OnInsert.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int Id
		{
			get
			{
				return this._Id;
			}
			set
			{
				if ((this._Id != value))
				{
					this.OnIdChanging(value);
					this.SendPropertyChanging();
					this._Id = value;
					this.SendPropertyChanged("Id");
					this.OnIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FK_RecurringPatternId", DbType="Int NOT NULL")]
		public int FK_RecurringPatternId
		{
			get
			{
				return this._FK_RecurringPatternId;
			}
			set
			{
				if ((this._FK_RecurringPatternId != value))
				{
					// Once the RecurringPattern reference has been loaded or assigned, the key
					// must be changed through that property, so this throws
					// ForeignKeyReferenceAlreadyHasValueException to keep the id and the object
					// from disagreeing.
					if (this._RecurringPattern.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnFK_RecurringPatternIdChanging(value);
					this.SendPropertyChanging();
					this._FK_RecurringPatternId = value;
					this.SendPropertyChanged("FK_RecurringPatternId");
					this.OnFK_RecurringPatternIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StartDateTime", DbType="DateTime")]
		public System.Nullable<System.DateTime> StartDateTime
		{
			get
			{
				return this._StartDateTime;
			}
			set
			{
				if ((this._StartDateTime != value))
				{
					this.OnStartDateTimeChanging(value);
					this.SendPropertyChanging();
					this._StartDateTime = value;
					this.SendPropertyChanged("StartDateTime");
					this.OnStartDateTimeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EndDateTime", DbType="DateTime")]
		public System.Nullable<System.DateTime> EndDateTime
		{
			get
			{
				return this._EndDateTime;
			}
			set
			{
				if ((this._EndDateTime != value))
				{
					this.OnEndDateTimeChanging(value);
					this.SendPropertyChanging();
					this._EndDateTime = value;
					this.SendPropertyChanged("EndDateTime");
					this.OnEndDateTimeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Deleted", DbType="Bit")]
		public System.Nullable<bool> Deleted
		{
			get
			{
				return this._Deleted;
			}
			set
			{
				if ((this._Deleted != value))
				{
					this.OnDeletedChanging(value);
					this.SendPropertyChanging();
					this._Deleted = value;
					this.SendPropertyChanged("Deleted");
					this.OnDeletedChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="RecurringPattern_RecurringPatternSpecified", Storage="_RecurringPattern", ThisKey="FK_RecurringPatternId", OtherKey="Id", IsForeignKey=true)]
		public RecurringPattern RecurringPattern
		{
			get
			{
				return this._RecurringPattern.Entity;
			}
			set
			{
				RecurringPattern previousValue = this._RecurringPattern.Entity;
				// This runs when the target differs or when nothing has been loaded or assigned
				// yet, so assigning null to a fresh object still takes effect and sets the key to
				// 0.
				if (((previousValue != value) 
							|| (this._RecurringPattern.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before this object is removed from the old
						// pattern's collection, so if that removal calls back into this setter
						// with null, the setter finds nothing to change and returns.
						this._RecurringPattern.Entity = null;
						previousValue.RecurringPatternSpecifieds.Remove(this);
					}
					// The reference is set before this object is added to the new collection for
					// the same reason: a callback that assigns this same pattern sees
					// previousValue equal to value and stops.
					this._RecurringPattern.Entity = value;
					if ((value != null))
					{
						value.RecurringPatternSpecifieds.Add(this);
						// The key field is written directly rather than through
						// FK_RecurringPatternId, whose setter would throw now that the reference
						// is assigned.
						this._FK_RecurringPatternId = value.Id;
					}
					else
					{
						this._FK_RecurringPatternId = default(int);
					}
					this.SendPropertyChanged("RecurringPattern");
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
