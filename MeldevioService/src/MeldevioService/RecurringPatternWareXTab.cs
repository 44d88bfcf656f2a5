/*
 * Maps rows of dbo.RecurringPatternWareXTab, each linking a ware number to a RecurringPattern,
 * with the two columns forming a composite primary key. Only the pattern side has an object
 * reference; FK_WareNumber is a plain integer column. The RecurringPattern setter keeps its
 * EntityRef, the FK_RecurringPatternId field and the pattern's RecurringPatternWareXTabs
 * collection consistent. The key setter refuses changes once that reference is in use.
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
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.RecurringPatternWareXTab")]
	public partial class RecurringPatternWareXTab : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _FK_WareNumber;
		
		private int _FK_RecurringPatternId;

		private EntityRef<RecurringPattern> _RecurringPattern;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnFK_WareNumberChanging(int value);
		partial void OnFK_WareNumberChanged();
		partial void OnFK_RecurringPatternIdChanging(int value);
		partial void OnFK_RecurringPatternIdChanged();
		#endregion
		
		public RecurringPatternWareXTab()
		{
			this._RecurringPattern = default(EntityRef<RecurringPattern>);
			OnCreated();
		}
		
		/// <summary>
		/// This column forms the composite key together with FK_RecurringPatternId, but unlike that
		/// column it has no association guard, so any value can be set.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FK_WareNumber", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int FK_WareNumber
		{
			get
			{
				return this._FK_WareNumber;
			}
			set
			{
				if ((this._FK_WareNumber != value))
				{
					this.OnFK_WareNumberChanging(value);
					this.SendPropertyChanging();
					this._FK_WareNumber = value;
					this.SendPropertyChanged("FK_WareNumber");
					this.OnFK_WareNumberChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FK_RecurringPatternId", DbType="Int NOT NULL", IsPrimaryKey=true)]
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
					// This throws ForeignKeyReferenceAlreadyHasValueException when the reference
					// has already been loaded or assigned, so key changes must go through the
					// RecurringPattern property.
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="RecurringPattern_RecurringPatternWareXTab", Storage="_RecurringPattern", ThisKey="FK_RecurringPatternId", OtherKey="Id", IsForeignKey=true)]
		public RecurringPattern RecurringPattern
		{
			get
			{
				return this._RecurringPattern.Entity;
			}
			set
			{
				RecurringPattern previousValue = this._RecurringPattern.Entity;
				// For example, when a pattern with Id 7 is assigned to a fresh row, previousValue
				// is null, the row is added to that pattern's RecurringPatternWareXTabs and
				// FK_RecurringPatternId becomes 7; assigning null afterwards removes the row and
				// sets the key back to 0.
				if (((previousValue != value) 
							|| (this._RecurringPattern.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Clearing the reference before Remove means that any callback assigning
						// null here finds previousValue already null with the reference marked as
						// assigned, and so exits.
						this._RecurringPattern.Entity = null;
						previousValue.RecurringPatternWareXTabs.Remove(this);
					}
					this._RecurringPattern.Entity = value;
					if ((value != null))
					{
						value.RecurringPatternWareXTabs.Add(this);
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
