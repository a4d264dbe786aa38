namespace MeldeTo.ProX.Common.melbetoService {
    using System.Diagnostics;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="melbeto")]
    public partial class Result : BaseCommunication {
        
        private NV[] resultArrayField;
        
        private string statusField;
        
        private string commandIdField;
        
        private string robotIdField;
        
        private string resultStringField;
        
        /// <remarks/>
        public NV[] ResultArray {
            get {
                return this.resultArrayField;
            }
            set {
                this.resultArrayField = value;
            }
        }
        
        /// <remarks/>
        public string Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        /// <remarks/>
        public string CommandId {
            get {
                return this.commandIdField;
            }
            set {
                this.commandIdField = value;
            }
        }
        
        /// <remarks/>
        public string RobotId {
            get {
                return this.robotIdField;
            }
            set {
                this.robotIdField = value;
            }
        }
        
        /// <remarks/>
        public string ResultString {
            get {
                return this.resultStringField;
            }
            set {
                this.resultStringField = value;
            }
        }
    }
}
