/*
 * Maps rows of dbo.RecurringPattern to objects for LINQ to SQL: an identity key plus three child
 * collections, each joined to this Id by the child's FK_RecurringPatternId column. The constructor
 * wires each EntitySet to an attach and a detach callback. These callbacks set or clear the
 * child's RecurringPattern back-reference whenever a child enters or leaves a set, so both sides
 * of each association agree. Changing Id or any set first raises PropertyChanging and then
 * PropertyChanged, in that order.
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
	/// <summary>
	/// A schedule: its rules (RecurringRule) say what runs and at which time of day, its specified
	/// rows (RecurringPatternSpecified) the periods in which it runs.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.RecurringPattern")]
	public partial class RecurringPattern : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty property name serves every changing notification, so
		/// no object is allocated per change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _Id;
		
		private EntitySet<RecurringRule> _RecurringRules;
		
		private EntitySet<RecurringPatternSpecified> _RecurringPatternSpecifieds;
		
		private EntitySet<RecurringPatternWareXTab> _RecurringPatternWareXTabs;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnIdChanging(int value);
		partial void OnIdChanged();
		#endregion
		
		public RecurringPattern()
		{
			// The sets must exist before OnCreated runs, so a partial implementation of that hook
			// can already use them.
			this._RecurringRules = new EntitySet<RecurringRule>(new Action<RecurringRule>(this.attach_RecurringRules), new Action<RecurringRule>(this.detach_RecurringRules));
			this._RecurringPatternSpecifieds = new EntitySet<RecurringPatternSpecified>(new Action<RecurringPatternSpecified>(this.attach_RecurringPatternSpecifieds), new Action<RecurringPatternSpecified>(this.detach_RecurringPatternSpecifieds));
			this._RecurringPatternWareXTabs = new EntitySet<RecurringPatternWareXTab>(new Action<RecurringPatternWareXTab>(this.attach_RecurringPatternWareXTabs), new Action<RecurringPatternWareXTab>(this.detach_RecurringPatternWareXTabs));
			OnCreated();
		}
		
		/// <summary>
		/// The database assigns the value and AutoSync.OnInsert reads it back after insert, so a
		/// new pattern holds 0 until it is saved.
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
				// Assigning the current value does nothing; otherwise the hook and changing event
				// fire while the old value is still in place.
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
		
		/// <summary>
		/// Holds the RecurringRule rows whose FK_RecurringPatternId equals this Id.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="RecurringPattern_RecurringRule", Storage="_RecurringRules", ThisKey="Id", OtherKey="FK_RecurringPatternId")]
		public EntitySet<RecurringRule> RecurringRules
		{
			get
			{
				return this._RecurringRules;
			}
			set
			{
				// Assign refills the existing set instead of replacing it, so the attach and
				// detach callbacks keep firing for each entity moved.
				this._RecurringRules.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="RecurringPattern_RecurringPatternSpecified", Storage="_RecurringPatternSpecifieds", ThisKey="Id", OtherKey="FK_RecurringPatternId")]
		public EntitySet<RecurringPatternSpecified> RecurringPatternSpecifieds
		{
			get
			{
				return this._RecurringPatternSpecifieds;
			}
			set
			{
				this._RecurringPatternSpecifieds.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="RecurringPattern_RecurringPatternWareXTab", Storage="_RecurringPatternWareXTabs", ThisKey="Id", OtherKey="FK_RecurringPatternId")]
		public EntitySet<RecurringPatternWareXTab> RecurringPatternWareXTabs
		{
			get
			{
				return this._RecurringPatternWareXTabs;
			}
			set
			{
				this._RecurringPatternWareXTabs.Assign(value);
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
		/// Reports a change on this pattern before the child is pointed at it, matching the order
		/// used by the Id setter.
		/// </summary>
		private void attach_RecurringRules(RecurringRule entity)
		{
			this.SendPropertyChanging();
			entity.RecurringPattern = this;
		}
		
		/// <summary>
		/// Clearing the back-reference leaves the removed child without a pattern.
		/// </summary>
		private void detach_RecurringRules(RecurringRule entity)
		{
			this.SendPropertyChanging();
			entity.RecurringPattern = null;
		}
		
		private void attach_RecurringPatternSpecifieds(RecurringPatternSpecified entity)
		{
			this.SendPropertyChanging();
			entity.RecurringPattern = this;
		}
		
		private void detach_RecurringPatternSpecifieds(RecurringPatternSpecified entity)
		{
			this.SendPropertyChanging();
			entity.RecurringPattern = null;
		}
		
		private void attach_RecurringPatternWareXTabs(RecurringPatternWareXTab entity)
		{
			this.SendPropertyChanging();
			entity.RecurringPattern = this;
		}
		
		private void detach_RecurringPatternWareXTabs(RecurringPatternWareXTab entity)
		{
			this.SendPropertyChanging();
			entity.RecurringPattern = null;
		}
	}
}
