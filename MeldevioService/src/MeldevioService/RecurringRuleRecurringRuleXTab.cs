/*
 * Maps rows of dbo.RecurringRuleRecurringRuleXTab, each linking two RecurringRule rows, with both
 * rule ids together forming the composite primary key. FK_RecurringRuleId1 pairs with the
 * RecurringRule reference and the first rule's RecurringRuleRecurringRuleXTabs set.
 * FK_RecurringRuleId2 pairs with RecurringRule1 and the RecurringRuleRecurringRuleXTabs1 set. Each
 * reference setter updates its EntityRef, its key field and the matching set on both the old and
 * the new rule, and each key setter throws once its reference has been loaded or assigned.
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
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.RecurringRuleRecurringRuleXTab")]
	public partial class RecurringRuleRecurringRuleXTab : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _FK_RecurringRuleId1;
		
		private int _FK_RecurringRuleId2;

		/// <summary>
		/// This is the reference for the first side, matched on FK_RecurringRuleId1; the two
		/// EntityRefs are independent, and nothing here stops the same rule from filling both.
		/// </summary>
		private EntityRef<RecurringRule> _RecurringRule;

		private EntityRef<RecurringRule> _RecurringRule1;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnFK_RecurringRuleId1Changing(int value);
		partial void OnFK_RecurringRuleId1Changed();
		partial void OnFK_RecurringRuleId2Changing(int value);
		partial void OnFK_RecurringRuleId2Changed();
		#endregion
		
		public RecurringRuleRecurringRuleXTab()
		{
			this._RecurringRule = default(EntityRef<RecurringRule>);
			this._RecurringRule1 = default(EntityRef<RecurringRule>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FK_RecurringRuleId1", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int FK_RecurringRuleId1
		{
			get
			{
				return this._FK_RecurringRuleId1;
			}
			set
			{
				if ((this._FK_RecurringRuleId1 != value))
				{
					// The guard checks _RecurringRule, the reference for this column, while the
					// second key column is guarded by _RecurringRule1.
					if (this._RecurringRule.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnFK_RecurringRuleId1Changing(value);
					this.SendPropertyChanging();
					this._FK_RecurringRuleId1 = value;
					this.SendPropertyChanged("FK_RecurringRuleId1");
					this.OnFK_RecurringRuleId1Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FK_RecurringRuleId2", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int FK_RecurringRuleId2
		{
			get
			{
				return this._FK_RecurringRuleId2;
			}
			set
			{
				if ((this._FK_RecurringRuleId2 != value))
				{
					if (this._RecurringRule1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnFK_RecurringRuleId2Changing(value);
					this.SendPropertyChanging();
					this._FK_RecurringRuleId2 = value;
					this.SendPropertyChanged("FK_RecurringRuleId2");
					this.OnFK_RecurringRuleId2Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="RecurringRule_RecurringRuleRecurringRuleXTab", Storage="_RecurringRule", ThisKey="FK_RecurringRuleId1", OtherKey="Id", IsForeignKey=true)]
		public RecurringRule RecurringRule
		{
			get
			{
				return this._RecurringRule.Entity;
			}
			set
			{
				RecurringRule previousValue = this._RecurringRule.Entity;
				// For example, when rule A with Id 5 is assigned to a fresh link, previousValue is
				// null and Entity becomes A. A.RecurringRuleRecurringRuleXTabs.Add then calls A's
				// attach callback, which sets RecurringRule to A again. That nested call sees
				// previousValue equal to value and an assigned reference, so it does nothing, and
				// FK_RecurringRuleId1 ends up as 5.
				if (((previousValue != value) 
							|| (this._RecurringRule.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Clearing the reference before Remove matters because A's detach callback
						// sets RecurringRule to null; with the reference already null and marked
						// as assigned, that nested call exits instead of removing the link again.
						this._RecurringRule.Entity = null;
						previousValue.RecurringRuleRecurringRuleXTabs.Remove(this);
					}
					this._RecurringRule.Entity = value;
					if ((value != null))
					{
						value.RecurringRuleRecurringRuleXTabs.Add(this);
						this._FK_RecurringRuleId1 = value.Id;
					}
					else
					{
						this._FK_RecurringRuleId1 = default(int);
					}
					this.SendPropertyChanged("RecurringRule");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="RecurringRule_RecurringRuleRecurringRuleXTab1", Storage="_RecurringRule1", ThisKey="FK_RecurringRuleId2", OtherKey="Id", IsForeignKey=true)]
		public RecurringRule RecurringRule1
		{
			get
			{
				return this._RecurringRule1.Entity;
			}
			set
			{
				RecurringRule previousValue = this._RecurringRule1.Entity;
				// This mirrors the RecurringRule setter for the second side, using
				// RecurringRuleRecurringRuleXTabs1 and FK_RecurringRuleId2.
				if (((previousValue != value) 
							|| (this._RecurringRule1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._RecurringRule1.Entity = null;
						previousValue.RecurringRuleRecurringRuleXTabs1.Remove(this);
					}
					this._RecurringRule1.Entity = value;
					if ((value != null))
					{
						value.RecurringRuleRecurringRuleXTabs1.Add(this);
						this._FK_RecurringRuleId2 = value.Id;
					}
					else
					{
						// A null rule leaves 0 in this half of the composite key.
						this._FK_RecurringRuleId2 = default(int);
					}
					this.SendPropertyChanged("RecurringRule1");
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
