/*
 * Base user control that exposes create, delete, update and read permissions from an ICRUD held in
 * the Access dependency property. A change to Access goes through a static callback to the virtual
 * OnAccessChanged. That method moves the PropertyChanged subscription from the old ICRUD to the
 * new one and announces all four permission properties. Later notifications from the ICRUD are
 * passed on under the same names, so bindings to CanCreate and the rest refresh.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Utilities;

namespace WPF
{
    /// <summary>
    /// This is the base for all standard view controls with access right controll (typically maintence tables)
    /// </summary>
    public class StandardAccessRightBaseUserControl : UserControl, IAccessRightControl, INotifyPropertyChanged, INotifyPropertyChanging
    {
        public static readonly DependencyProperty AccessProperty = DependencyProperty.Register(
                "Access", typeof (ICRUD), typeof (StandardAccessRightBaseUserControl),
                new UIPropertyMetadata(null, OnAccessPropertyChangedCallback));

        /// <summary>
        /// Starts with an empty delegate, so SendPropertyChanged and SendPropertyChanging can raise
        /// the events without a null check.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        public event PropertyChangingEventHandler PropertyChanging = delegate { };

        public ICRUD Access
        {
            get
            {
                return this.GetThreadSafeValue<ICRUD>(AccessProperty);
            }
            set
            {
                this.SetThreadSafeValue(AccessProperty, value);
            }
        }

        public bool CanDelete
        {
            get
            {
                return Access != null ? Access.CanDelete : false;
            }
        }

        public bool CanCreate
        {
            get
            {
                return Access != null ? Access.CanCreate : false;
            }
        }

        public bool CanUpdate
        {
            get
            {
                return Access != null ? Access.CanUpdate : false;
            }
        }

        /// <summary>
        /// Unlike the other three permissions, reading is allowed when no Access is set.
        /// </summary>
        public bool CanRead
        {
            get
            {
                return Access != null ? Access.CanRead : true;
            }
        }

        /// <summary>
        /// Passes the dependency-property change to the instance so subclasses can override
        /// OnAccessChanged. Any object that is not this control type is ignored.
        /// </summary>
        protected static void OnAccessPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            StandardAccessRightBaseUserControl control = d as StandardAccessRightBaseUserControl;

            if (control != null)
            {
                control.OnAccessChanged(e.OldValue as ICRUD, e.NewValue as ICRUD);
            }
        }

        /// <summary>
        /// The old subscription is removed first, so a replaced ICRUD no longer forwards its
        /// changes here. An override that skips the base call loses both the subscription and the
        /// four notifications.
        /// </summary>
        protected virtual void OnAccessChanged(ICRUD oldValue, ICRUD newValue)
        {
            if (oldValue != null)
            {
                oldValue.PropertyChanged -= IAccessRightControl_PropertyChanged;
            }

            if (newValue != null)
            {
                newValue.PropertyChanged += IAccessRightControl_PropertyChanged;

                // Send info on all potential properties
                SendPropertyChanged(NotifyObject.GetPropertyName(()=>CanCreate));
                SendPropertyChanged(NotifyObject.GetPropertyName(()=>CanDelete));
                SendPropertyChanged(NotifyObject.GetPropertyName(()=>CanRead));
                SendPropertyChanged(NotifyObject.GetPropertyName(()=>CanUpdate));
            }
        }

        /// <summary>
        /// Passes on only the four permission names, compared with the names
        /// NotifyObject.GetPropertyName gives for this control's properties. The ICRUD must
        /// therefore report changes under those same names; any other property change is ignored.
        /// </summary>
        private void IAccessRightControl_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == NotifyObject.GetPropertyName(() => CanCreate))
            {
                SendPropertyChanged(NotifyObject.GetPropertyName(() => CanCreate));
            }
            else if (e.PropertyName == NotifyObject.GetPropertyName(() => CanDelete))
            {
                SendPropertyChanged(NotifyObject.GetPropertyName(() => CanDelete));
            }
            else if (e.PropertyName == NotifyObject.GetPropertyName(() => CanRead))
            {
                SendPropertyChanged(NotifyObject.GetPropertyName(() => CanRead));
            }
            else if (e.PropertyName == NotifyObject.GetPropertyName(() => CanUpdate))
            {
                SendPropertyChanged(NotifyObject.GetPropertyName(() => CanUpdate));
            }
        }

        protected void SendPropertyChanged(string propertyName)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void SendPropertyChanging(string propertyName)
        {
            PropertyChanging(this, new PropertyChangingEventArgs(propertyName));
        }

        protected void SendPropertyChanging()
        {
            SendPropertyChanging(string.Empty);
        }
    }
}
