namespace MeldeTo.ProX.Common.melbetoService {
    using System.Diagnostics;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="melbeto")]
    public partial class BackgroundCommandInformation {
        
        private string robotIdField;
        
        private System.DateTime submissionTimeField;
        
        private string opcodeField;
        
        private int userIdField;
        
        private string productIdField;
        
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
        public System.DateTime SubmissionTime {
            get {
                return this.submissionTimeField;
            }
            set {
                this.submissionTimeField = value;
            }
        }
        
        /// <remarks/>
        public string Opcode {
            get {
                return this.opcodeField;
            }
            set {
                this.opcodeField = value;
            }
        }
        
        /// <remarks/>
        public int UserId {
            get {
                return this.userIdField;
            }
            set {
                this.userIdField = value;
            }
        }
        
        /// <remarks/>
        public string ProductId {
            get {
                return this.productIdField;
            }
            set {
                this.productIdField = value;
            }
        }
    }
}
