/*
 * Maps table FSB_SPESFORUTBLUE to a LINQ to SQL entity with an integer key and one long text
 * column; any setter that actually changes a value raises PropertyChanging before the write and
 * PropertyChanged after it.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;

namespace Zenvoria.MaintenanceCost {
	[global::System.Data.Linq.Mapping.TableAttribute(Name="FSB_SPESFORUTBLUE")]
	public class SpecialTerms : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _Fsb_ID;
		
		private string _Fsb_Tekst;
		
    public event PropertyChangingEventHandler PropertyChanging;
		
    public event PropertyChangedEventHandler PropertyChanged;
		
		public SpecialTerms()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="fsb_ID", Storage="_Fsb_ID", DbType="Int", IsPrimaryKey=true)]
		public int ID
		{
			get
			{
				return this._Fsb_ID;
			}
			set
			{
				if ((this._Fsb_ID != value))
				{
					this.SendPropertyChanging();
					this._Fsb_ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		
		/// <summary>
		/// UpdateCheck.Never drops this column from the optimistic-concurrency check, so updates do
		/// not compare its original text; SQL Server cannot compare NText values with equality
		/// anyway.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="fsb_Tekst", Storage="_Fsb_Tekst", DbType="NText", UpdateCheck=UpdateCheck.Never)]
		public string Text
		{
			get
			{
				return this._Fsb_Tekst;
			}
			set
			{
				// String inequality compares contents, so assigning an equal but separate string
				// raises no events.
				if ((this._Fsb_Tekst != value))
				{
					this.SendPropertyChanging();
					this._Fsb_Tekst = value;
					this.SendPropertyChanged("Text");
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
