/*
 * Gives a Window the same ICRUD-driven CanCreate, CanDelete, CanRead and CanUpdate flags as the
 * page base class, with Access stored in a dependency property. Both reading and writing Access go
 * through Dispatcher.Invoke, blocking until the UI thread has run them. Construction sets the
 * standard icon and then assigns the given access object. OnPropertyChanged rewires the ICRUD
 * subscription and raises all four flag names whenever Access changes.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace WPF
{
    public class StandardAccessRightBaseWindow : Window, IAccessRightControl, INotifyPropertyChanged, INotifyPropertyChanging
    {
        //Dependency Property
        public static readonly DependencyProperty AccessProperty =
            DependencyProperty.Register("Access", typeof(Utilities.ICRUD), typeof(StandardAccessRightBaseWindow), new UIPropertyMetadata(null));



        //CLR Property Wrapper
        public Utilities.ICRUD Access
        {
            get
            {
                // Invoke returns the delegate's result as object, hence the second cast; unlike
                // the page's getter, exceptions here are not caught.
                return this.Dispatcher.Invoke(new Utilities.ActionWithReturnValue<Utilities.ICRUD>(delegate { return GetValue(AccessProperty) as Utilities.ICRUD; })) as Utilities.ICRUD;
            }
            set
            {
                this.Dispatcher.Invoke(new Action(delegate { SetValue(AccessProperty, value); }));
            }
        }
        //CLR Property Wrapper
        public bool CanDelete
        {
            get
            {

                if (Access != null)
                    return Access.CanDelete;
                else
                    return false;
            }
        }
        //CLR Property Wrapper
        public bool CanCreate
        {
            get
            {

                if (Access != null)
                    return Access.CanCreate;
                else
                    return false;
            }
        }
        //CLR Property Wrapper
        public bool CanUpdate
        {
            get
            {
                if (Access != null)
                    return Access.CanUpdate;
                else
                    return false;
            }
        }
        //CLR Property Wrapper
        public bool CanRead
        {
            get
            {
                if (Access != null)
                    return Access.CanRead;
                // No access object means reading is allowed and the other three flags are false.
                return true;
            }
        }

        /// <summary>
        /// Chains to the access constructor with null, which leaves every flag at its no-access
        /// value.
        /// </summary>
        public StandardAccessRightBaseWindow()
            : this(null)
        {

        }



        public StandardAccessRightBaseWindow(Utilities.ICRUD access)
            : base()
        {
            UIHelper.SetStandardIcon(this);
            // Assigning null matches the property's default, so no change callback fires; a
            // non-null value subscribes to its PropertyChanged and raises the four flag names
            // during construction.
            Access = access;
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            // Only Access changes are handled here; every other dependency property just goes
            // through the base implementation.
            if (e.Property == AccessProperty)
            {
                // The old ICRUD is unhooked first so a replaced rights object stops driving this
                // window's flags.
                if (e.OldValue is Utilities.ICRUD)
                {
                    ((Utilities.ICRUD)e.OldValue).PropertyChanged -= IAccessRightControl_PropertyChanged;
                }

                if (e.NewValue is Utilities.ICRUD)
                {
                    ((Utilities.ICRUD)e.NewValue).PropertyChanged += new PropertyChangedEventHandler(IAccessRightControl_PropertyChanged);
                }
                SendPropertyChanged("CanCreate");
                SendPropertyChanged("CanDelete");
                SendPropertyChanged("CanRead");
                SendPropertyChanged("CanUpdate");

            }
        }

        void IAccessRightControl_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            // Each forwarded name matches a flag wrapper on this class, so bindings to it re-read
            // through Access.
            if (e.PropertyName == "CanCreate")
            {
                SendPropertyChanged("CanCreate");
            }
            else if (e.PropertyName == "CanDelete")
            {
                SendPropertyChanged("CanDelete");
            }
            else if (e.PropertyName == "CanRead")
            {
                SendPropertyChanged("CanRead");
            }
            else if (e.PropertyName == "CanUpdate")
            {
                SendPropertyChanged("CanUpdate");
            }
        }

        #region INotify

        /// <summary>
        /// The empty initial handler lets SendPropertyChanged invoke the event without a null
        /// check.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = (sender, e) => { };
        protected void SendPropertyChanged(string propertyName)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }


        public event PropertyChangingEventHandler PropertyChanging = (sender, e) => { };

        protected void SendPropertyChanging(string propertyName)
        {
            PropertyChanging(this, new PropertyChangingEventArgs(propertyName));
        }
        protected void SendPropertyChanging()
        {
            SendPropertyChanging(string.Empty);
        }
        #endregion
    }
}
