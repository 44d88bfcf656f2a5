/*
 * Maps rows of dbo.RecurringRule: each rule has an int RuleType, an optional VarChar(50) RuleValue
 * and an optional RuleCompareType, and is owned by one RecurringPattern. A rule can also sit on
 * either side of rule-to-rule links in RecurringRuleRecurringRuleXTab.
 * RecurringRuleRecurringRuleXTabs holds the links whose FK_RecurringRuleId1 is this rule's Id, and
 * RecurringRuleRecurringRuleXTabs1 holds those whose FK_RecurringRuleId2 is. The attach and detach
 * callbacks given to these two EntitySets set the matching reference on the link, so adding to or
 * removing from a collection also updates the link's object and key.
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
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.RecurringRule")]
	public partial class RecurringRule : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _Id;
		
		private int _FK_RecurringPatternId;
		
		private int _RuleType;
		
		private string _RuleValue;
		
		private System.Nullable<int> _RuleCompareType;

		private EntitySet<RecurringRuleRecurringRuleXTab> _RecurringRuleRecurringRuleXTabs;

		/// <summary>
		/// This set holds the links where this rule is the second side, matched on
		/// FK_RecurringRuleId2.
		/// </summary>
		private EntitySet<RecurringRuleRecurringRuleXTab> _RecurringRuleRecurringRuleXTabs1;

		private EntityRef<RecurringPattern> _RecurringPattern;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnIdChanging(int value);
		partial void OnIdChanged();
		partial void OnFK_RecurringPatternIdChanging(int value);
		partial void OnFK_RecurringPatternIdChanged();
		partial void OnRuleTypeChanging(int value);
		partial void OnRuleTypeChanged();
		partial void OnRuleValueChanging(string value);
		partial void OnRuleValueChanged();
		partial void OnRuleCompareTypeChanging(System.Nullable<int> value);
		partial void OnRuleCompareTypeChanged();
		#endregion
		
		public RecurringRule()
		{
			// Each EntitySet gets a callback pair: LINQ to SQL calls the attach action when an
			// item is added and the detach action when one is removed, which keeps each link's
			// back-reference in step with the collection.
			this._RecurringRuleRecurringRuleXTabs = new EntitySet<RecurringRuleRecurringRuleXTab>(new Action<RecurringRuleRecurringRuleXTab>(this.attach_RecurringRuleRecurringRuleXTabs), new Action<RecurringRuleRecurringRuleXTab>(this.detach_RecurringRuleRecurringRuleXTabs));
			this._RecurringRuleRecurringRuleXTabs1 = new EntitySet<RecurringRuleRecurringRuleXTab>(new Action<RecurringRuleRecurringRuleXTab>(this.attach_RecurringRuleRecurringRuleXTabs1), new Action<RecurringRuleRecurringRuleXTab>(this.detach_RecurringRuleRecurringRuleXTabs1));
			this._RecurringPattern = default(EntityRef<RecurringPattern>);
			OnCreated();
		}
		
		/// <summary>
		/// The identity key is read back after insert; link rows copy it into their foreign-key
		/// fields when this rule is assigned to them, so a rule that is still new hands them 0.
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
					// This is the same guard as in the other entities: once RecurringPattern is
					// loaded or assigned, changing the raw key throws, and the reference must be
					// used instead.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RuleType", DbType="Int NOT NULL")]
		public int RuleType
		{
			get
			{
				return this._RuleType;
			}
			set
			{
				if ((this._RuleType != value))
				{
					this.OnRuleTypeChanging(value);
					this.SendPropertyChanging();
					this._RuleType = value;
					this.SendPropertyChanged("RuleType");
					this.OnRuleTypeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RuleValue", DbType="VarChar(50)")]
		public string RuleValue
		{
			get
			{
				return this._RuleValue;
			}
			set
			{
				if ((this._RuleValue != value))
				{
					this.OnRuleValueChanging(value);
					this.SendPropertyChanging();
					this._RuleValue = value;
					this.SendPropertyChanged("RuleValue");
					this.OnRuleValueChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RuleCompareType", DbType="Int")]
		public System.Nullable<int> RuleCompareType
		{
			get
			{
				return this._RuleCompareType;
			}
			set
			{
				if ((this._RuleCompareType != value))
				{
					this.OnRuleCompareTypeChanging(value);
					this.SendPropertyChanging();
					this._RuleCompareType = value;
					this.SendPropertyChanged("RuleCompareType");
					this.OnRuleCompareTypeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="RecurringRule_RecurringRuleRecurringRuleXTab", Storage="_RecurringRuleRecurringRuleXTabs", ThisKey="Id", OtherKey="FK_RecurringRuleId1")]
		public EntitySet<RecurringRuleRecurringRuleXTab> RecurringRuleRecurringRuleXTabs
		{
			get
			{
				return this._RecurringRuleRecurringRuleXTabs;
			}
			set
			{
				// Assign replaces the set's contents with the given sequence rather than swapping
				// the EntitySet instance, so the callbacks wired in the constructor stay in place.
				this._RecurringRuleRecurringRuleXTabs.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="RecurringRule_RecurringRuleRecurringRuleXTab1", Storage="_RecurringRuleRecurringRuleXTabs1", ThisKey="Id", OtherKey="FK_RecurringRuleId2")]
		public EntitySet<RecurringRuleRecurringRuleXTab> RecurringRuleRecurringRuleXTabs1
		{
			get
			{
				return this._RecurringRuleRecurringRuleXTabs1;
			}
			set
			{
				this._RecurringRuleRecurringRuleXTabs1.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="RecurringPattern_RecurringRule", Storage="_RecurringPattern", ThisKey="FK_RecurringPatternId", OtherKey="Id", IsForeignKey=true)]
		public RecurringPattern RecurringPattern
		{
			get
			{
				return this._RecurringPattern.Entity;
			}
			set
			{
				RecurringPattern previousValue = this._RecurringPattern.Entity;
				// It follows the same order as the other foreign-key setters: clear the old
				// reference, remove the rule from the old pattern's RecurringRules, set the new
				// reference, add the rule to its RecurringRules, then copy its Id, or 0 for null,
				// into FK_RecurringPatternId.
				if (((previousValue != value) 
							|| (this._RecurringPattern.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._RecurringPattern.Entity = null;
						previousValue.RecurringRules.Remove(this);
					}
					this._RecurringPattern.Entity = value;
					if ((value != null))
					{
						value.RecurringRules.Add(this);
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
		
		/// <summary>
		/// This runs when a link enters RecurringRuleRecurringRuleXTabs and points the link's
		/// RecurringRule at this rule, which also sets the link's FK_RecurringRuleId1 to this Id.
		/// </summary>
		private void attach_RecurringRuleRecurringRuleXTabs(RecurringRuleRecurringRuleXTab entity)
		{
			// This rule's own PropertyChanging is raised first, so a tracker sees the rule as
			// being modified before the link changes.
			this.SendPropertyChanging();
			entity.RecurringRule = this;
		}
		
		/// <summary>
		/// This runs when a link leaves that set; setting the link's RecurringRule to null also
		/// sets its FK_RecurringRuleId1 to 0.
		/// </summary>
		private void detach_RecurringRuleRecurringRuleXTabs(RecurringRuleRecurringRuleXTab entity)
		{
			this.SendPropertyChanging();
			entity.RecurringRule = null;
		}
		
		/// <summary>
		/// This is the same callback pair for the second set, working through RecurringRule1 and
		/// FK_RecurringRuleId2.
		/// </summary>
		private void attach_RecurringRuleRecurringRuleXTabs1(RecurringRuleRecurringRuleXTab entity)
		{
			this.SendPropertyChanging();
			entity.RecurringRule1 = this;
		}
		
		private void detach_RecurringRuleRecurringRuleXTabs1(RecurringRuleRecurringRuleXTab entity)
		{
			this.SendPropertyChanging();
			entity.RecurringRule1 = null;
		}
	}
}
