/*
 * Exposes an ICRUD access object on a Page as a dependency property and turns it into bindable
 * CanCreate, CanDelete, CanRead and CanUpdate flags. Reads of Access queue a dispatcher operation
 * at DataBind priority and poll until it finishes, while writes run synchronously through
 * Dispatcher.Invoke. When Access changes, OnPropertyChanged moves the PropertyChanged subscription
 * from the old ICRUD to the new one and raises all four flag names; later flag changes inside the
 * ICRUD are forwarded one name at a time.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace WPF
{
    public class StandardAccessRightBasePage : Page, IAccessRightControl, INotifyPropertyChanged, INotifyPropertyChanging
    {
        /// <summary>
        /// ParentPage defaults to null and is only stored by this class through its wrapper.
        /// </summary>
        public static readonly DependencyProperty ParentPageProperty =
            DependencyProperty.Register("ParentPage", typeof(Page), typeof(StandardAccessRightBasePage), new UIPropertyMetadata(null));


        //Dependency Property
        public static readonly DependencyProperty AccessProperty =
            DependencyProperty.Register("Access", typeof(Utilities.ICRUD), typeof(StandardAccessRightBasePage), new UIPropertyMetadata(null));

        //CLR Property Wrapper
        public Page ParentPage
        {
            get { return (Page)GetValue(ParentPageProperty); }
            set { SetValue(ParentPageProperty, value); }
        }
        //CLR Property Wrapper
        public Utilities.ICRUD Access
        {
            get
            {
                try
                {
                    // The read runs on the page's dispatcher thread, so Access can be read from
                    // worker threads; DataBind priority places it ahead of lower-priority queued
                    // work.
                    var getValue = Dispatcher.BeginInvoke(new Utilities.ActionWithReturnValue<Utilities.ICRUD>(delegate { return GetValue(AccessProperty) as Utilities.ICRUD; }), System.Windows.Threading.DispatcherPriority.DataBind);

                    // TimeSpan(500) is 500 ticks, that is 50 microseconds, so the loop rechecks
                    // the status in short slices until the operation completes or is aborted.
                    while (getValue.Status == System.Windows.Threading.DispatcherOperationStatus.Pending || getValue.Status == System.Windows.Threading.DispatcherOperationStatus.Executing)
                        getValue.Wait(new TimeSpan(500));

                    // If the operation was aborted, Result is null and so is the returned access
                    // object.
                    return getValue.Result as Utilities.ICRUD;

                }
                catch
                {
                    // Any exception during the read is swallowed and reported as no access object,
                    // which the flags treat as denied except for CanRead.
                    return null;
                }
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
                // With no access object, reading is allowed while create, update and delete are
                // denied.
                return true;
            }
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            if (e.Property == AccessProperty)
            {
                // Unhooking the old ICRUD keeps a replaced rights object from raising flag changes
                // on this page.
                if (e.OldValue is Utilities.ICRUD)
                {
                    (e.OldValue as Utilities.ICRUD).PropertyChanged -= IAccessRightControl_PropertyChanged;
                }

                if (e.NewValue is Utilities.ICRUD)
                {
                    (e.NewValue as Utilities.ICRUD).PropertyChanged += new PropertyChangedEventHandler(IAccessRightControl_PropertyChanged);
                }
                // All four names are raised because any flag may differ between the old and new
                // access object, or between null and an object.
                SendPropertyChanged("CanCreate");
                SendPropertyChanged("CanDelete");
                SendPropertyChanged("CanRead");
                SendPropertyChanged("CanUpdate");

            }
        }

        void IAccessRightControl_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            // Only the four flag names are forwarded; other ICRUD property changes are ignored.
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
        /// Initializing with an empty handler means PropertyChanged never needs a null check before
        /// it is invoked.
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
