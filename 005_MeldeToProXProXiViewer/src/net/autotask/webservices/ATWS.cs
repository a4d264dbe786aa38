#pragma warning disable 1591

namespace MeldeTo.ProX.ProXiViewer.net.autotask.webservices {
    /// <remarks>
    /// Client of the Autotask web service (ATWS 1.4, document/literal SOAP). It has no address of
    /// its own: the caller sets Url and Credentials before the first call.
    /// </remarks>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ATWSSoap", Namespace="http://autotask.net/ATWS/v1_4/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Entity))]
    public partial class ATWS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public ATWS() {
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://autotask.net/ATWS/v1_4/query", RequestNamespace="http://autotask.net/ATWS/v1_4/", ResponseNamespace="http://autotask.net/ATWS/v1_4/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ATWSResponse query(string sXML) {
            // Invoke serializes the array as the wrapped body of the "query" operation, posts it
            // to Url, and deserializes the reply; a SOAP fault comes back as a thrown
            // SoapException instead of a result.
            object[] results = this.Invoke("query", new object[] {
                        sXML});
            // results[0] is the operation's return value; no out parameters follow it.
            return ((ATWSResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://autotask.net/ATWS/v1_4/create", RequestNamespace="http://autotask.net/ATWS/v1_4/", ResponseNamespace="http://autotask.net/ATWS/v1_4/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ATWSResponse create(Entity[] Entities) {
            // Each element is written with an xsi:type taken from its runtime subclass, which the
            // serializer knows only because Entity lists that subclass in an XmlInclude attribute.
            object[] results = this.Invoke("create", new object[] {
                        Entities});
            // The same cast as in query; the reply is read by the method's declared return type.
            return ((ATWSResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://autotask.net/ATWS/v1_4/update", RequestNamespace="http://autotask.net/ATWS/v1_4/", ResponseNamespace="http://autotask.net/ATWS/v1_4/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ATWSResponse update(Entity[] Entities) {
            // update sends the same array shape as create and takes the same path through Invoke.
            object[] results = this.Invoke("update", new object[] {
                        Entities});
            return ((ATWSResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://autotask.net/ATWS/v1_4/getEntityInfo", RequestNamespace="http://autotask.net/ATWS/v1_4/", ResponseNamespace="http://autotask.net/ATWS/v1_4/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public EntityInfo[] getEntityInfo() {
            // An empty array, because the operation has no parameters; the wrapped request element
            // is sent with no children.
            object[] results = this.Invoke("getEntityInfo", new object[0]);
            // Each EntityInfo carries only a Name.
            return ((EntityInfo[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://autotask.net/ATWS/v1_4/GetFieldInfo", RequestNamespace="http://autotask.net/ATWS/v1_4/", ResponseNamespace="http://autotask.net/ATWS/v1_4/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Field[] GetFieldInfo(string psObjectType) {
            // psObjectType is sent as given, with no check here; an empty or unknown name is left
            // for the service to answer.
            object[] results = this.Invoke("GetFieldInfo", new object[] {
                        psObjectType});
            // The same Field type is used for Entity.Fields, so field descriptions and entity
            // fields share one shape.
            return ((Field[])(results[0]));
        }
    }
    
    /// <remarks>Base of every entity the service keeps; the element carries xsi:type.</remarks>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContractService))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContractServiceBundle))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContractNote))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContractMilestone))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContractRate))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContractFactor))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContractBlock))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContractRetainer))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContractServiceBundleAdjustment))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContractServiceAdjustment))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContractServiceUnit))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContractServiceBundleUnit))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Opportunity))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InventoryLocation))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InventoryItem))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InventoryItemSerialNumber))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InventoryTransfer))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PurchaseOrderReceive))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PurchaseOrder))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AllocationCode))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Invoice))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Role))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Phase))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Project))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Product))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductVendor))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Task))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ServiceCallTicketResource))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ServiceCallTaskResource))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ServiceCall))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ServiceCallTicket))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ServiceCallTask))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Appointment))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TimeEntry))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BillingItem))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Resource))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InstalledProduct))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Contract))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Account))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AccountNote))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TicketNote))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Contact))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Ticket))]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_4/")]
    public abstract partial class Entity {
        
        // Null on a new entity until it is set or filled by deserialization.
        private Field[] fieldsField;
        
        // A long, so a new entity has id 0 until it is set.
        private long idField;
        
        /// <remarks/>
        public Field[] Fields {
            get {
                // Returns the stored array itself, so changes to its elements show in the entity.
                return this.fieldsField;
            }
            set {
                // Stores the reference as given; null is allowed and leaves the element out of the
                // XML.
                this.fieldsField = value;
            }
        }
        
        /// <remarks/>
        public long id {
            // With no XmlElement attribute, the XML element takes the property's name, here the
            // lowercase "id".
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_4/")]
    public partial class Field {
        
        /// <summary>
        /// Each string field stays null when its element is missing from the XML.
        /// </summary>
        private string nameField;
        
        private string labelField;
        
        private string descriptionField;
        
        /// <summary>
        /// A bool field defaults to false, so a missing IsPickList element reads as false.
        /// </summary>
        private bool isPickListField;
        
        /// <summary>
        /// Null unless the XML supplies entries; each entry is a PickListValue with Value, Label
        /// and parentValue.
        /// </summary>
        private PickListValue[] picklistValuesField;
        
        /// <remarks/>
        public string Name {
            // The property name is also the XML element name, so renaming it changes what is sent
            // and read.
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public string Label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
            }
        }
        
        /// <remarks/>
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        public bool IsPickList {
            get {
                return this.isPickListField;
            }
            // Stores the flag; nothing here keeps it in step with PicklistValues.
            set {
                this.isPickListField = value;
            }
        }
        
        /// <remarks/>
        public PickListValue[] PicklistValues {
            get {
                return this.picklistValuesField;
            }
            set {
                this.picklistValuesField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_4/")]
    public partial class PickListValue {
        
        /// <summary>
        /// Value and Label are both strings, kept apart so the stored value and the shown text can
        /// differ.
        /// </summary>
        private string valueField;
        
        private string labelField;
        
        /// <summary>
        /// The property is named parentValue, lowercase like id, and that exact name is the XML
        /// element name.
        /// </summary>
        private string parentValueField;
        
        /// <remarks/>
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        /// <remarks/>
        public string Label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
            }
        }
        
        /// <remarks/>
        public string parentValue {
            // Returns null when the entry has no parent element.
            get {
                return this.parentValueField;
            }
            set {
                this.parentValueField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_4/")]
    public partial class EntityInfo {
        
        /// <summary>
        /// The only data an EntityInfo carries.
        /// </summary>
        private string nameField;
        
        /// <remarks/>
        public string Name {
            // Returns the name as deserialized, with no trimming or checks.
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_4/")]
    public partial class ATWSResponse {
        
        /// <summary>
        /// An int that defaults to 0 when the reply omits it; this class attaches no meaning to its
        /// values.
        /// </summary>
        private int returnCodeField;
        
        /// <summary>
        /// Typed as the abstract Entity; each element is deserialized as the subclass its xsi:type
        /// names, so callers cast to reach the subclass's members.
        /// </summary>
        private Entity[] entityResultsField;
        
        /// <summary>
        /// Null or empty when the reply lists no errors; each entry holds one Message.
        /// </summary>
        private ATWSError[] errorsField;
        
        /// <remarks/>
        public int ReturnCode {
            // The getter returns the code with no interpretation.
            get {
                return this.returnCodeField;
            }
            set {
                this.returnCodeField = value;
            }
        }
        
        /// <remarks/>
        public Entity[] EntityResults {
            // Returns the array itself; elements can be of different subclasses in one reply.
            get {
                return this.entityResultsField;
            }
            set {
                this.entityResultsField = value;
            }
        }
        
        /// <remarks/>
        public ATWSError[] Errors {
            // Callers must allow for null here before reading the errors.
            get {
                return this.errorsField;
            }
            set {
                this.errorsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_4/")]
    public partial class ATWSError {
        
        /// <summary>
        /// Null when the error element has no Message child.
        /// </summary>
        private string messageField;
        
        /// <remarks/>
        public string Message {
            // Returns the text as the service sent it.
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
    }
}

#pragma warning restore 1591
