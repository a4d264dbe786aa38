namespace MeldeTo.ProX.Common.melbetoService {
    using System.Diagnostics;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="melbeto")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Registration))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Command))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Result))]
    public partial class BaseCommunication {
        
        private string errorField;
        
        /// <remarks/>
        public string Error {
            get {
                return this.errorField;
            }
            set {
                this.errorField = value;
            }
        }
    }
}
