#pragma warning disable 1591

namespace Zenvoria.MaintenanceCost
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;



	[global::System.Data.Linq.Mapping.TableAttribute(Name="AR3_AREALTYPE3")]
	public partial class AreaType3 : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Nullable<int> _Ar3_AK_ID;
		
		private int _Ar3_ar2_ID;
		
		private System.Nullable<double> _Ar3_Areal;
		
		private System.Nullable<int> _Ar3_arealM2_BU;
		
		private System.Nullable<int> _Ar3_arealM2_FDV;
		
		private string _Ar3_Arealtype;
		
		private string _Ar3_Enhet;
		
		private System.Nullable<int> _Ar3_enhetspris1;
		
		private System.Nullable<int> _Ar3_enhetspris1fdv;
		
		private System.Nullable<int> _Ar3_enhetspris2;
		
		private System.Nullable<int> _Ar3_enhetspris2fdv;
		
		private System.Nullable<int> _Ar3_enhetspris3;
		
		private System.Nullable<int> _Ar3_enhetspris3fdv;
		
		private System.Nullable<int> _AR3_GjelderFor;
		
		private int _Ar3_ID;
		
		private string _Ar3_kommentar_BU;
		
		private string _Ar3_kommentar_FDV;
		
		private System.Nullable<int> _Ar3_OK_BU;
		
		private System.Nullable<int> _Ar3_OK_FDV;
		
		private string _Ar3_Tekst;
		
		private EntitySet<BuildingDetail> _BuildingDetailsInternal;
		
		private EntitySet<AreaCost> _CostAreas1;
		
		private EntityRef<AreaType2> _AreaType2;
		
		private EntityRef<AreaCategory> _AreaCategory;
		
    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnAreaCategoryIDChanging(System.Nullable<int> value);
    partial void OnAreaCategoryIDChanged();
    partial void OnAreaType2IDChanging(int value);
    partial void OnAreaType2IDChanged();
    partial void OnAreaChanging(System.Nullable<double> value);
    partial void OnAreaChanged();
    partial void OnAreaM2BUChanging(System.Nullable<int> value);
    partial void OnAreaM2BUChanged();
    partial void OnAreaM2FDVChanging(System.Nullable<int> value);
    partial void OnAreaM2FDVChanged();
    partial void OnAreaTypeChanging(string value);
    partial void OnAreaTypeChanged();
    partial void OnUnitChanging(string value);
    partial void OnUnitChanged();
    partial void OnUnitPrice1Changing(System.Nullable<int> value);
    partial void OnUnitPrice1Changed();
    partial void OnUnitPriceFDVChanging(System.Nullable<int> value);
    partial void OnUnitPriceFDVChanged();
    partial void OnUnitPrice2Changing(System.Nullable<int> value);
    partial void OnUnitPrice2Changed();
    partial void OnUnitPrice2FDVChanging(System.Nullable<int> value);
    partial void OnUnitPrice2FDVChanged();
    partial void OnUnitPrice3Changing(System.Nullable<int> value);
    partial void OnUnitPrice3Changed();
    partial void OnUnitPrice3FDVChanging(System.Nullable<int> value);
    partial void OnUnitPrice3FDVChanged();
    partial void OnIsForChanging(System.Nullable<int> value);
    partial void OnIsForChanged();
    partial void OnIDChanging(int value);
    partial void OnIDChanged();
    partial void OnCommentBUChanging(string value);
    partial void OnCommentBUChanged();
    partial void OnCommentFDVChanging(string value);
    partial void OnCommentFDVChanged();
    partial void OnOkBUChanging(System.Nullable<int> value);
    partial void OnOkBUChanged();
    partial void OnOkFDVChanging(System.Nullable<int> value);
    partial void OnOkFDVChanged();
    partial void OnDescriptionChanging(string value);
    partial void OnDescriptionChanged();
    #endregion
		
		public AreaType3()
		{
			this._BuildingDetailsInternal = new EntitySet<BuildingDetail>(new Action<BuildingDetail>(this.attach_BuildingDetailsInternal), new Action<BuildingDetail>(this.detach_BuildingDetailsInternal));
			this._CostAreas1 = new EntitySet<AreaCost>(new Action<AreaCost>(this.attach_CostAreas1), new Action<AreaCost>(this.detach_CostAreas1));
			this._AreaType2 = default(EntityRef<AreaType2>);
			this._AreaCategory = default(EntityRef<AreaCategory>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="ar3_AK_ID", Storage="_Ar3_AK_ID", DbType="Int")]
		internal System.Nullable<int> AreaCategoryID
		{
			get
			{
				return this._Ar3_AK_ID;
			}
			set
			{
				if ((this._Ar3_AK_ID != value))
				{
					this.OnAreaCategoryIDChanging(value);
					this.SendPropertyChanging();
					this._Ar3_AK_ID = value;
					this.SendPropertyChanged("AreaCategoryID");
					this.OnAreaCategoryIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="ar3_ar2_ID", Storage="_Ar3_ar2_ID", DbType="Int")]
		internal int AreaType2ID
		{
			get
			{
				return this._Ar3_ar2_ID;
			}
			set
			{
				if ((this._Ar3_ar2_ID != value))
				{
					this.OnAreaType2IDChanging(value);
					this.SendPropertyChanging();
					this._Ar3_ar2_ID = value;
					this.SendPropertyChanged("AreaType2ID");
					this.OnAreaType2IDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="ar3_Areal", Storage="_Ar3_Areal", DbType="float")]
		public System.Nullable<double> Area
		{
			get
			{
				return this._Ar3_Areal;
			}
			set
			{
				if ((this._Ar3_Areal != value))
				{
					this.OnAreaChanging(value);
					this.SendPropertyChanging();
					this._Ar3_Areal = value;
					this.SendPropertyChanged("Area");
					this.OnAreaChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="ar3_arealM2_BU", Storage="_Ar3_arealM2_BU", DbType="Int")]
		public System.Nullable<int> AreaM2BU
		{
			get
			{
				return this._Ar3_arealM2_BU;
			}
			set
			{
				if ((this._Ar3_arealM2_BU != value))
				{
					this.OnAreaM2BUChanging(value);
					this.SendPropertyChanging();
					this._Ar3_arealM2_BU = value;
					this.SendPropertyChanged("AreaM2BU");
					this.OnAreaM2BUChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="ar3_arealM2_FDV", Storage="_Ar3_arealM2_FDV", DbType="Int")]
		public System.Nullable<int> AreaM2FDV
		{
			get
			{
				return this._Ar3_arealM2_FDV;
			}
			set
			{
				if ((this._Ar3_arealM2_FDV != value))
				{
					this.OnAreaM2FDVChanging(value);
					this.SendPropertyChanging();
					this._Ar3_arealM2_FDV = value;
					this.SendPropertyChanged("AreaM2FDV");
					this.OnAreaM2FDVChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="ar3_Arealtype", Storage="_Ar3_Arealtype", DbType="NVarChar(5)")]
		public string AreaType
		{
			get
			{
				return this._Ar3_Arealtype;
			}
			set
			{
				if ((this._Ar3_Arealtype != value))
				{
					this.OnAreaTypeChanging(value);
					this.SendPropertyChanging();
					this._Ar3_Arealtype = value;
					this.SendPropertyChanged("AreaType");
					this.OnAreaTypeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="ar3_Enhet", Storage="_Ar3_Enhet", DbType="NVarChar(50)")]
		public string Unit
		{
			get
			{
				return this._Ar3_Enhet;
			}
			set
			{
				if ((this._Ar3_Enhet != value))
				{
					this.OnUnitChanging(value);
					this.SendPropertyChanging();
					this._Ar3_Enhet = value;
					this.SendPropertyChanged("Unit");
					this.OnUnitChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="ar3_enhetspris1", Storage="_Ar3_enhetspris1", DbType="Int")]
		public System.Nullable<int> UnitPrice1
		{
			get
			{
				return this._Ar3_enhetspris1;
			}
			set
			{
				if ((this._Ar3_enhetspris1 != value))
				{
					this.OnUnitPrice1Changing(value);
					this.SendPropertyChanging();
					this._Ar3_enhetspris1 = value;
					this.SendPropertyChanged("UnitPrice1");
					this.OnUnitPrice1Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="ar3_enhetspris1fdv", Storage="_Ar3_enhetspris1fdv", DbType="Int")]
		public System.Nullable<int> UnitPriceFDV
		{
			get
			{
				return this._Ar3_enhetspris1fdv;
			}
			set
			{
				if ((this._Ar3_enhetspris1fdv != value))
				{
					this.OnUnitPriceFDVChanging(value);
					this.SendPropertyChanging();
					this._Ar3_enhetspris1fdv = value;
					this.SendPropertyChanged("UnitPriceFDV");
					this.OnUnitPriceFDVChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="ar3_enhetspris2", Storage="_Ar3_enhetspris2", DbType="Int")]
		public System.Nullable<int> UnitPrice2
		{
			get
			{
				return this._Ar3_enhetspris2;
			}
			set
			{
				if ((this._Ar3_enhetspris2 != value))
				{
					this.OnUnitPrice2Changing(value);
					this.SendPropertyChanging();
					this._Ar3_enhetspris2 = value;
					this.SendPropertyChanged("UnitPrice2");
					this.OnUnitPrice2Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="ar3_enhetspris2fdv", Storage="_Ar3_enhetspris2fdv", DbType="Int")]
		public System.Nullable<int> UnitPrice2FDV
		{
			get
			{
				return this._Ar3_enhetspris2fdv;
			}
			set
			{
				if ((this._Ar3_enhetspris2fdv != value))
				{
					this.OnUnitPrice2FDVChanging(value);
					this.SendPropertyChanging();
					this._Ar3_enhetspris2fdv = value;
					this.SendPropertyChanged("UnitPrice2FDV");
					this.OnUnitPrice2FDVChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="ar3_enhetspris3", Storage="_Ar3_enhetspris3", DbType="Int")]
		public System.Nullable<int> UnitPrice3
		{
			get
			{
				return this._Ar3_enhetspris3;
			}
			set
			{
				if ((this._Ar3_enhetspris3 != value))
				{
					this.OnUnitPrice3Changing(value);
					this.SendPropertyChanging();
					this._Ar3_enhetspris3 = value;
					this.SendPropertyChanged("UnitPrice3");
					this.OnUnitPrice3Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="ar3_enhetspris3fdv", Storage="_Ar3_enhetspris3fdv", DbType="Int")]
		public System.Nullable<int> UnitPrice3FDV
		{
			get
			{
				return this._Ar3_enhetspris3fdv;
			}
			set
			{
				if ((this._Ar3_enhetspris3fdv != value))
				{
					this.OnUnitPrice3FDVChanging(value);
					this.SendPropertyChanging();
					this._Ar3_enhetspris3fdv = value;
					this.SendPropertyChanged("UnitPrice3FDV");
					this.OnUnitPrice3FDVChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="AR3_GjelderFor", Storage="_AR3_GjelderFor", DbType="Int")]
		public System.Nullable<int> IsFor
		{
			get
			{
				return this._AR3_GjelderFor;
			}
			set
			{
				if ((this._AR3_GjelderFor != value))
				{
					this.OnIsForChanging(value);
					this.SendPropertyChanging();
					this._AR3_GjelderFor = value;
					this.SendPropertyChanged("IsFor");
					this.OnIsForChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="ar3_ID", Storage="_Ar3_ID", DbType="Int", IsPrimaryKey=true)]
		public int ID
		{
			get
			{
				return this._Ar3_ID;
			}
			set
			{
				if ((this._Ar3_ID != value))
				{
					this.OnIDChanging(value);
					this.SendPropertyChanging();
					this._Ar3_ID = value;
					this.SendPropertyChanged("ID");
					this.OnIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="ar3_kommentar_BU", Storage="_Ar3_kommentar_BU", DbType="NText", UpdateCheck=UpdateCheck.Never)]
		public string CommentBU
		{
			get
			{
				return this._Ar3_kommentar_BU;
			}
			set
			{
				if ((this._Ar3_kommentar_BU != value))
				{
					this.OnCommentBUChanging(value);
					this.SendPropertyChanging();
					this._Ar3_kommentar_BU = value;
					this.SendPropertyChanged("CommentBU");
					this.OnCommentBUChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="ar3_kommentar_FDV", Storage="_Ar3_kommentar_FDV", DbType="NText", UpdateCheck=UpdateCheck.Never)]
		public string CommentFDV
		{
			get
			{
				return this._Ar3_kommentar_FDV;
			}
			set
			{
				if ((this._Ar3_kommentar_FDV != value))
				{
					this.OnCommentFDVChanging(value);
					this.SendPropertyChanging();
					this._Ar3_kommentar_FDV = value;
					this.SendPropertyChanged("CommentFDV");
					this.OnCommentFDVChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="ar3_OK_BU", Storage="_Ar3_OK_BU", DbType="Int")]
		public System.Nullable<int> OkBU
		{
			get
			{
				return this._Ar3_OK_BU;
			}
			set
			{
				if ((this._Ar3_OK_BU != value))
				{
					this.OnOkBUChanging(value);
					this.SendPropertyChanging();
					this._Ar3_OK_BU = value;
					this.SendPropertyChanged("OkBU");
					this.OnOkBUChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="ar3_OK_FDV", Storage="_Ar3_OK_FDV", DbType="Int")]
		public System.Nullable<int> OkFDV
		{
			get
			{
				return this._Ar3_OK_FDV;
			}
			set
			{
				if ((this._Ar3_OK_FDV != value))
				{
					this.OnOkFDVChanging(value);
					this.SendPropertyChanging();
					this._Ar3_OK_FDV = value;
					this.SendPropertyChanged("OkFDV");
					this.OnOkFDVChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="ar3_Tekst", Storage="_Ar3_Tekst", DbType="NVarChar(50)")]
		public string Description
		{
			get
			{
				return this._Ar3_Tekst;
			}
			set
			{
				if ((this._Ar3_Tekst != value))
				{
					this.OnDescriptionChanging(value);
					this.SendPropertyChanging();
					this._Ar3_Tekst = value;
					this.SendPropertyChanged("Description");
					this.OnDescriptionChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="AreaType3_BuildingDetail", Storage="_BuildingDetailsInternal", ThisKey="ID", OtherKey="AreaType3ID")]
		internal EntitySet<BuildingDetail> BuildingDetailsInternal
		{
			get
			{
				return this._BuildingDetailsInternal;
			}
			set
			{
				this._BuildingDetailsInternal.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="AreaType3_AreaCost", Storage="_CostAreas1", ThisKey="ID", OtherKey="AreaType3ID")]
		internal EntitySet<AreaCost> AreaCostsInternal
		{
			get
			{
				return this._CostAreas1;
			}
			set
			{
				this._CostAreas1.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="AreaType2_AreaType3", Storage="_AreaType2", ThisKey="AreaType2ID", OtherKey="ID", IsForeignKey=true)]
		public AreaType2 AreaType2
		{
			get
			{
				return this._AreaType2.Entity;
			}
			set
			{
				AreaType2 previousValue = this._AreaType2.Entity;
				if (((previousValue != value) 
							|| (this._AreaType2.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._AreaType2.Entity = null;
						previousValue.AreaType3s.Remove(this);
					}
					this._AreaType2.Entity = value;
					if ((value != null))
					{
						value.AreaType3s.Add(this);
						this._Ar3_ar2_ID = value.ID;
					}
					else
					{
						this._Ar3_ar2_ID = default(int);
					}
					this.SendPropertyChanged("AreaType2");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="AreaCategory_AreaType3", Storage="_AreaCategory", ThisKey="AreaCategoryID", OtherKey="ID", IsForeignKey=true)]
		public AreaCategory AreaCategory
		{
			get
			{
				return this._AreaCategory.Entity;
			}
			set
			{
				AreaCategory previousValue = this._AreaCategory.Entity;
				if (((previousValue != value) 
							|| (this._AreaCategory.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._AreaCategory.Entity = null;
						previousValue.AreaType3sInternal.Remove(this);
					}
					this._AreaCategory.Entity = value;
					if ((value != null))
					{
						value.AreaType3sInternal.Add(this);
						this._Ar3_AK_ID = value.ID;
					}
					else
					{
						this._Ar3_AK_ID = default(Nullable<int>);
					}
					this.SendPropertyChanged("AreaCategory");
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
		
		private void attach_BuildingDetailsInternal(BuildingDetail entity)
		{
			this.SendPropertyChanging();
			entity.AreaType3 = this;
		}
		
		private void detach_BuildingDetailsInternal(BuildingDetail entity)
		{
			this.SendPropertyChanging();
			entity.AreaType3 = null;
		}
		
		private void attach_CostAreas1(AreaCost entity)
		{
			this.SendPropertyChanging();
			entity.AreaType31 = this;
		}
		
		private void detach_CostAreas1(AreaCost entity)
		{
			this.SendPropertyChanging();
			entity.AreaType31 = null;
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="BD5_BYGNDEL5")]
	public partial class BuildingPart5 : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _Bd5_Bd_nr;
		
		private int _Bd5_ID;
		
		private int _Bd5_Kode;
		
		private string _Bd5_Tekst;
		
		private EntitySet<RunningCost> _RunningCosts;
		
    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnBuildingPartNumberChanging(int value);
    partial void OnBuildingPartNumberChanged();
    partial void OnIDChanging(int value);
    partial void OnIDChanged();
    partial void OnCodeChanging(int value);
    partial void OnCodeChanged();
    partial void OnDescriptionChanging(string value);
    partial void OnDescriptionChanged();
    #endregion
		
		public BuildingPart5()
		{
			this._RunningCosts = new EntitySet<RunningCost>(new Action<RunningCost>(this.attach_RunningCosts), new Action<RunningCost>(this.detach_RunningCosts));
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bd5_Bd_nr", Storage="_Bd5_Bd_nr", DbType="Int")]
		public int BuildingPartNumber
		{
			get
			{
				return this._Bd5_Bd_nr;
			}
			set
			{
				if ((this._Bd5_Bd_nr != value))
				{
					this.OnBuildingPartNumberChanging(value);
					this.SendPropertyChanging();
					this._Bd5_Bd_nr = value;
					this.SendPropertyChanged("BuildingPartNumber");
					this.OnBuildingPartNumberChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bd5_ID", Storage="_Bd5_ID", DbType="Int", IsPrimaryKey=true)]
		public int ID
		{
			get
			{
				return this._Bd5_ID;
			}
			set
			{
				if ((this._Bd5_ID != value))
				{
					this.OnIDChanging(value);
					this.SendPropertyChanging();
					this._Bd5_ID = value;
					this.SendPropertyChanged("ID");
					this.OnIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bd5_Kode", Storage="_Bd5_Kode", DbType="Int")]
		public int Code
		{
			get
			{
				return this._Bd5_Kode;
			}
			set
			{
				if ((this._Bd5_Kode != value))
				{
					this.OnCodeChanging(value);
					this.SendPropertyChanging();
					this._Bd5_Kode = value;
					this.SendPropertyChanged("Code");
					this.OnCodeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bd5_Tekst", Storage="_Bd5_Tekst", DbType="NVarChar(50)")]
		public string Description
		{
			get
			{
				return this._Bd5_Tekst;
			}
			set
			{
				if ((this._Bd5_Tekst != value))
				{
					this.OnDescriptionChanging(value);
					this.SendPropertyChanging();
					this._Bd5_Tekst = value;
					this.SendPropertyChanged("Description");
					this.OnDescriptionChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="BuildingPart5_RunningCost", Storage="_RunningCosts", ThisKey="Code", OtherKey="BuildingPart5Number")]
		public EntitySet<RunningCost> RunningCosts
		{
			get
			{
				return this._RunningCosts;
			}
			set
			{
				this._RunningCosts.Assign(value);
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
		
		private void attach_RunningCosts(RunningCost entity)
		{
			this.SendPropertyChanging();
			entity.BuildingPart5 = this;
		}
		
		private void detach_RunningCosts(RunningCost entity)
		{
			this.SendPropertyChanging();
			entity.BuildingPart5 = null;
		}
	}
}
#pragma warning restore 1591
