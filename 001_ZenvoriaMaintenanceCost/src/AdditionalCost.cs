/*
 * Maps each row of table FTY_TILLEGGSYTELSE to an object through LINQ to SQL attributes, with four
 * columns exposed as properties over private storage fields. Every setter compares the new value
 * with the stored one. Only when they differ does it raise PropertyChanging, write the field, then
 * raise PropertyChanged with the property name, so a change tracker sees the old value before it
 * is overwritten.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;

namespace Zenvoria.MaintenanceCost {
	[global::System.Data.Linq.Mapping.TableAttribute(Name="FTY_TILLEGGSYTELSE")]
	public class AdditionalCost : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One instance is shared by every object and carries an empty property name, so
		/// PropertyChanging handlers learn that something is about to change but not which
		/// property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _FTY_ID;
		
		private string _FTY_Beskr;
		
		private System.Nullable<decimal> _FTY_Pris;
		
		private System.Nullable<decimal> _FTY_prisNy;
		
    public event PropertyChangingEventHandler PropertyChanging;
		
    public event PropertyChangedEventHandler PropertyChanged;
		
		public AdditionalCost()
		{
		}
		
		/// <summary>
		/// Storage names the field that LINQ to SQL reads and writes directly when loading rows, so
		/// materializing a row does not run this setter or raise events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="FTY_ID", Storage="_FTY_ID", DbType="Int", IsPrimaryKey=true)]
		public int ID
		{
			get
			{
				return this._FTY_ID;
			}
			set
			{
				if ((this._FTY_ID != value))
				{
					this.SendPropertyChanging();
					this._FTY_ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="FTY_Beskr", Storage="_FTY_Beskr", DbType="NVarChar(255)")]
		public string Description
		{
			get
			{
				return this._FTY_Beskr;
			}
			set
			{
				if ((this._FTY_Beskr != value))
				{
					this.SendPropertyChanging();
					this._FTY_Beskr = value;
					this.SendPropertyChanged("Description");
				}
			}
		}
		
		/// <summary>
		/// Nullable comparison treats two nulls as equal, so assigning null over null raises
		/// nothing, while null against any amount counts as a change.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="FTY_Pris", Storage="_FTY_Pris", DbType="money")]
		public System.Nullable<decimal> Price
		{
			get
			{
				return this._FTY_Pris;
			}
			set
			{
				if ((this._FTY_Pris != value))
				{
					this.SendPropertyChanging();
					this._FTY_Pris = value;
					this.SendPropertyChanged("Price");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="FTY_prisNy", Storage="_FTY_prisNy", DbType="money")]
		public System.Nullable<decimal> PriceNew
		{
			get
			{
				return this._FTY_prisNy;
			}
			set
			{
				if ((this._FTY_prisNy != value))
				{
					this.SendPropertyChanging();
					this._FTY_prisNy = value;
					this.SendPropertyChanged("PriceNew");
				}
			}
		}
		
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
