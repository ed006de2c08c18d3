/*
 * Maps table FTE_FDVTIDSENHET to a LINQ to SQL entity with an integer key, a nullable code, a
 * short description and a nullable double factor. Each setter raises PropertyChanging, writes the
 * storage field, then raises PropertyChanged, and skips all three when the value is unchanged.
 * LINQ to SQL fills the storage fields directly when loading, so no events fire then.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;

namespace Zenvoria.MaintenanceCost {
	[global::System.Data.Linq.Mapping.TableAttribute(Name="FTE_FDVTIDSENHET")]
	public class TimeUnit : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _Fte_id;
		
		private System.Nullable<int> _Fte_code;
		
		private string _Fte_desc;
		
		private System.Nullable<double> _Fte_yearFactor;
		
    public event PropertyChangingEventHandler PropertyChanging;
		
    public event PropertyChangedEventHandler PropertyChanged;
		
		public TimeUnit()
		{
		}
		
		/// <summary>
		/// The key decides object identity inside a DataContext, so two loaded rows with the same
		/// fte_id resolve to one tracked object.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="fte_id", Storage="_Fte_id", DbType="Int", IsPrimaryKey=true)]
		public int ID
		{
			get
			{
				return this._Fte_id;
			}
			set
			{
				if ((this._Fte_id != value))
				{
					this.SendPropertyChanging();
					this._Fte_id = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="fte_code", Storage="_Fte_code", DbType="Int")]
		public System.Nullable<int> Code
		{
			get
			{
				return this._Fte_code;
			}
			set
			{
				if ((this._Fte_code != value))
				{
					this.SendPropertyChanging();
					this._Fte_code = value;
					this.SendPropertyChanged("Code");
				}
			}
		}
		
		/// <summary>
		/// NVarChar(10) limits the column to ten characters; the property itself does not check
		/// length, so what happens to longer text is decided by the database when changes are
		/// saved.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="fte_desc", Storage="_Fte_desc", DbType="NVarChar(10)")]
		public string Desc
		{
			get
			{
				return this._Fte_desc;
			}
			set
			{
				if ((this._Fte_desc != value))
				{
					this.SendPropertyChanging();
					this._Fte_desc = value;
					this.SendPropertyChanged("Desc");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="fte_yearFactor", Storage="_Fte_yearFactor", DbType="Float")]
		public System.Nullable<double> YearFactor
		{
			get
			{
				return this._Fte_yearFactor;
			}
			set
			{
				// Nullable double comparison: NaN never equals NaN, so storing NaN again still
				// raises both events.
				if ((this._Fte_yearFactor != value))
				{
					this.SendPropertyChanging();
					this._Fte_yearFactor = value;
					this.SendPropertyChanged("YearFactor");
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
