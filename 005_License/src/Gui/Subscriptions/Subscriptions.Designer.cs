namespace License.Gui.Subscriptions {
    using System.Runtime.Serialization;
    using System;
    

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RequestItem", Namespace="http://schemas.datacontract.org/2004/07/License.Service")]
    [System.SerializableAttribute()]
    public class RequestItem : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomerIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MachineIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int NumberOfUsersField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProductCodeField;
        
        private System.ComponentModel.PropertyChangedEventHandler PropertyChangedField;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CustomerId {
            get {
                return this.CustomerIdField;
            }
            set {
                if ((object.ReferenceEquals(this.CustomerIdField, value) != true)) {
                    this.CustomerIdField = value;
                    this.RaisePropertyChanged("CustomerId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MachineId {
            get {
                return this.MachineIdField;
            }
            set {
                if ((object.ReferenceEquals(this.MachineIdField, value) != true)) {
                    this.MachineIdField = value;
                    this.RaisePropertyChanged("MachineId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumberOfUsers {
            get {
                return this.NumberOfUsersField;
            }
            set {
                if ((this.NumberOfUsersField.Equals(value) != true)) {
                    this.NumberOfUsersField = value;
                    this.RaisePropertyChanged("NumberOfUsers");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductCode {
            get {
                return this.ProductCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.ProductCodeField, value) != true)) {
                    this.ProductCodeField = value;
                    this.RaisePropertyChanged("ProductCode");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler propertyChangedHandler = this.PropertyChangedField;
                System.ComponentModel.PropertyChangedEventHandler previousHandler;
                do {
                    previousHandler = propertyChangedHandler;
                    System.ComponentModel.PropertyChangedEventHandler newHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(previousHandler, value)));
                    propertyChangedHandler = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedField, newHandler, previousHandler);
                }
                    while ((object.ReferenceEquals(propertyChangedHandler, previousHandler) != true));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler propertyChangedHandler = this.PropertyChangedField;
                System.ComponentModel.PropertyChangedEventHandler previousHandler;
                do {
                    previousHandler = propertyChangedHandler;
                    System.ComponentModel.PropertyChangedEventHandler newHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(previousHandler, value)));
                    propertyChangedHandler = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedField, newHandler, previousHandler);
                }
                    while ((object.ReferenceEquals(propertyChangedHandler, previousHandler) != true));
            }
        }

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedField;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Product", Namespace="http://schemas.datacontract.org/2004/07/License.Service")]
    [System.SerializableAttribute()]
    public class Product : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProductCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProductNameField;
        
        private System.ComponentModel.PropertyChangedEventHandler PropertyChangedField;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductCode {
            get {
                return this.ProductCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.ProductCodeField, value) != true)) {
                    this.ProductCodeField = value;
                    this.RaisePropertyChanged("ProductCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductName {
            get {
                return this.ProductNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ProductNameField, value) != true)) {
                    this.ProductNameField = value;
                    this.RaisePropertyChanged("ProductName");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler propertyChangedHandler = this.PropertyChangedField;
                System.ComponentModel.PropertyChangedEventHandler previousHandler;
                do {
                    previousHandler = propertyChangedHandler;
                    System.ComponentModel.PropertyChangedEventHandler newHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(previousHandler, value)));
                    propertyChangedHandler = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedField, newHandler, previousHandler);
                }
                    while ((object.ReferenceEquals(propertyChangedHandler, previousHandler) != true));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler propertyChangedHandler = this.PropertyChangedField;
                System.ComponentModel.PropertyChangedEventHandler previousHandler;
                do {
                    previousHandler = propertyChangedHandler;
                    System.ComponentModel.PropertyChangedEventHandler newHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(previousHandler, value)));
                    propertyChangedHandler = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedField, newHandler, previousHandler);
                }
                    while ((object.ReferenceEquals(propertyChangedHandler, previousHandler) != true));
            }
        }

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedField;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}


namespace License {
    /// <summary>
    /// Specifies whether to return access to the caller or to quit (exit) the application
    /// </summary>
    public enum ReturnMode {
        /// <summary>
        /// Quit the application
        /// </summary>
        Quit = 0,
        
        /// <summary>
        /// Return to caller
        /// </summary>
        ReturnValue = 1,

        Shutdown = Quit,

        Boolean = ReturnValue,
    }
    
    /// <summary>
    /// Specifies the action to take in situations where the login credentials are not valid.
    /// </summary>
    public enum LoginAction {
        
        /// <summary>
        /// Logs off the user. This ends the contract between this application and the user.
        /// </summary>
        LogoffUser = 1,
        
        /// <summary>
        /// Leaves the user with an open contract to try another set of credentials.
        /// </summary>
        CancelLogin = 2,
    }
}
