/*
 * Maps each row of dbo.Templates to a Template object for LINQ to SQL, one property per column,
 * and holds the set of AnalyticMISBudget rows that share its TemplateNumber. Each setter skips
 * unchanged values and otherwise raises PropertyChanging, writes the field, then raises
 * PropertyChanged with the property name. Adding a budget to AnalyticMISBudgets or removing one
 * runs the attach or detach callback, which sets or clears that budget's Template so both ends
 * agree.
 */
namespace CommonLibrary.Database
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Templates")]
	public class Template : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared by every PropertyChanging event; the empty name says only that something on the
		/// object is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _TemplateNumber;
		
		private System.Nullable<short> _TemplateGroup;
		
		private string _Name;
		
		private System.Data.Linq.Binary _Blob;
		
		private System.Nullable<int> _UserCreated;
		
		private System.Nullable<int> _CountryNumber;
		
		private System.Nullable<short> _TemplateType;
		
		/// <summary>
		/// Not nullable, so a new Template holds 0 here until it is set.
		/// </summary>
		private int _HotelNumber;
		
		private EntitySet<AnalyticMISBudget> _AnalyticMISBudgets;
		/// <summary>
		/// Wires the budget collection to the attach and detach callbacks before any rows can be
		/// added.
		/// </summary>
		public Template()
		{
			this._AnalyticMISBudgets = new EntitySet<AnalyticMISBudget>(new Action<AnalyticMISBudget>(this.attach_AnalyticMISBudgets), new Action<AnalyticMISBudget>(this.detach_AnalyticMISBudgets));
		}
		
		/// <summary>
		/// Identity key assigned by the database on insert and read back through AutoSync; a new
		/// unsaved object holds 0.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TemplateNumber", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int TemplateNumber
		{
			get
			{
				return this._TemplateNumber;
			}
			set
			{
				if ((this._TemplateNumber != value))
				{
					this.SendPropertyChanging();
					this._TemplateNumber = value;
					this.SendPropertyChanged("TemplateNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TemplateGroup", DbType="SmallInt")]
		public System.Nullable<short> TemplateGroup
		{
			get
			{
				return this._TemplateGroup;
			}
			set
			{
				if ((this._TemplateGroup != value))
				{
					this.SendPropertyChanging();
					this._TemplateGroup = value;
					this.SendPropertyChanged("TemplateGroup");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="VarChar(50)")]
		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				if ((this._Name != value))
				{
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
				}
			}
		}
		
		/// <summary>
		/// UpdateCheck.Never leaves this column out of the optimistic concurrency check on update,
		/// so a blob changed elsewhere does not by itself cause a conflict.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Blob", DbType="Image", UpdateCheck=UpdateCheck.Never)]
		public System.Data.Linq.Binary Blob
		{
			get
			{
				return this._Blob;
			}
			set
			{
				if ((this._Blob != value))
				{
					this.SendPropertyChanging();
					this._Blob = value;
					this.SendPropertyChanged("Blob");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserCreated", DbType="Int")]
		public System.Nullable<int> UserCreated
		{
			get
			{
				return this._UserCreated;
			}
			set
			{
				if ((this._UserCreated != value))
				{
					this.SendPropertyChanging();
					this._UserCreated = value;
					this.SendPropertyChanged("UserCreated");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CountryNumber", DbType="Int")]
		public System.Nullable<int> CountryNumber
		{
			get
			{
				return this._CountryNumber;
			}
			set
			{
				if ((this._CountryNumber != value))
				{
					this.SendPropertyChanging();
					this._CountryNumber = value;
					this.SendPropertyChanged("CountryNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TemplateType", DbType="SmallInt")]
		public System.Nullable<short> TemplateType
		{
			get
			{
				return this._TemplateType;
			}
			set
			{
				if ((this._TemplateType != value))
				{
					this.SendPropertyChanging();
					this._TemplateType = value;
					this.SendPropertyChanged("TemplateType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HotelNumber", DbType="Int NOT NULL")]
		public int HotelNumber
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
		
		/// <summary>
		/// Budgets whose TemplateNumber equals this template's TemplateNumber.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Template_AnalyticMISBudget", Storage="_AnalyticMISBudgets", ThisKey="TemplateNumber", OtherKey="TemplateNumber")]
		public EntitySet<AnalyticMISBudget> AnalyticMISBudgets
		{
			get
			{
				return this._AnalyticMISBudgets;
			}
			set
			{
				// Assign keeps this same EntitySet and its callbacks instead of replacing it with
				// the set passed in.
				this._AnalyticMISBudgets.Assign(value);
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
		/// Runs on Add to AnalyticMISBudgets and points the added budget back at this template.
		/// </summary>
		private void attach_AnalyticMISBudgets(AnalyticMISBudget entity)
		{
			this.SendPropertyChanging();
			entity.Template = this;
		}
		
		/// <summary>
		/// Runs on Remove from AnalyticMISBudgets and clears the removed budget's Template.
		/// </summary>
		private void detach_AnalyticMISBudgets(AnalyticMISBudget entity)
		{
			this.SendPropertyChanging();
			entity.Template = null;
		}
	}
}
