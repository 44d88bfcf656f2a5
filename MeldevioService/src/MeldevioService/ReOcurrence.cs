/*
 * Holds a RuleType, a StartDateTime and a Deleted flag as a LINQ to SQL mapped class whose table
 * attribute has an empty name and whose columns declare no DbType or key. It implements no
 * change-notification interface, so its setters only compare the value, call the partial Changing
 * hook, store the field and call the partial Changed hook.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
using System;

namespace MeldevioService
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="")]
	public partial class ReOcurrence
	{
		
		private int _RuleType;
		
		private System.DateTime _StartDateTime;
		
		private bool _Deleted;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnRuleTypeChanging(int value);
		partial void OnRuleTypeChanged();
		partial void OnStartDateTimeChanging(System.DateTime value);
		partial void OnStartDateTimeChanged();
		partial void OnDeletedChanging(bool value);
		partial void OnDeletedChanged();
		#endregion
		
		public ReOcurrence()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RuleType")]
		public int RuleType
		{
			get
			{
				return this._RuleType;
			}
			set
			{
				// Assigning an equal value skips both hooks, and no event is ever raised for a
				// tracker to observe.
				if ((this._RuleType != value))
				{
					this.OnRuleTypeChanging(value);
					this._RuleType = value;
					this.OnRuleTypeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StartDateTime")]
		public System.DateTime StartDateTime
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
					this._StartDateTime = value;
					this.OnStartDateTimeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Deleted")]
		public bool Deleted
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
					this._Deleted = value;
					this.OnDeletedChanged();
				}
			}
		}
	}
}
