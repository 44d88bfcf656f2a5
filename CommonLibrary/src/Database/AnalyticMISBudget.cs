/*
 * Maps one MIS budget row for LINQ to SQL and keeps its link to a template consistent from both
 * ends. Assigning the Template property removes the row from the old template's
 * AnalyticMISBudgets, adds it to the new one and copies that template's TemplateNumber into the
 * key field. Setting TemplateNumber on its own is refused once the link holds a loaded or assigned
 * value. Each setter that changes a value raises PropertyChanging before the write and
 * PropertyChanged after it.
 */
namespace CommonLibrary.Database
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.ComponentModel;
	using System;

	/// <summary>
	/// Maps dbo.AnalyticMISBudget: the MIS budget rows of a template, keyed by their own number and
	/// linked to the template by TemplateNumber.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.AnalyticMISBudget")]
	public class AnalyticMISBudget : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One shared instance with an empty name serves every PropertyChanging, so listeners learn
		/// that something changes but not which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private int _AnalyticMISBudgetNumber;

		private int _TemplateNumber;

		/// <summary>
		/// Holds no template until one is loaded or assigned; until then HasLoadedOrAssignedValue
		/// is false.
		/// </summary>
		private EntityRef<Template> _Template;

		public AnalyticMISBudget()
		{
			this._Template = default(EntityRef<Template>);
		}

		/// <summary>
		/// The database generates the number on insert, and AutoSync.OnInsert copies it back into
		/// the field afterwards.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AnalyticMISBudgetNumber", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int AnalyticMISBudgetNumber
		{
			get
			{
				return this._AnalyticMISBudgetNumber;
			}
			set
			{
				// Writing the current value again raises no events.
				if ((this._AnalyticMISBudgetNumber != value))
				{
					this.SendPropertyChanging();
					this._AnalyticMISBudgetNumber = value;
					this.SendPropertyChanged("AnalyticMISBudgetNumber");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TemplateNumber", DbType="Int NOT NULL")]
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
					// A new key here would disagree with the template already held, so the change
					// goes through the Template property instead.
					if (this._Template.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._TemplateNumber = value;
					this.SendPropertyChanged("TemplateNumber");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Template_AnalyticMISBudget", Storage="_Template", ThisKey="TemplateNumber", OtherKey="TemplateNumber", IsForeignKey=true)]
		public Template Template
		{
			get
			{
				return this._Template.Entity;
			}
			set
			{
				Template previousValue = this._Template.Entity;
				// The second test lets even an equal value, such as null over an unloaded link, go
				// through and mark the link as assigned.
				if (((previousValue != value)
							|| (this._Template.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The row stops pointing at the old template before it leaves that
						// template's collection.
						this._Template.Entity = null;
						previousValue.AnalyticMISBudgets.Remove(this);
					}
					this._Template.Entity = value;
					if ((value != null))
					{
						value.AnalyticMISBudgets.Add(this);
						this._TemplateNumber = value.TemplateNumber;
					}
					else
					{
						// With no template the key falls back to 0.
						this._TemplateNumber = default(int);
					}
					this.SendPropertyChanged("Template");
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
