namespace MeldeTo.ProX.Common.melbetoService {
    using System.Diagnostics;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="melbeto")]
    public partial class Command : BaseCommunication {
        
        private string commandIdField;
        
        private string serverAuthField;
        
        private string clientChallengeField;
        
        private string opcodeField;
        
        private NV[] parametersField;
        
        private string asyncField;
        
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
        public string ServerAuth {
            get {
                return this.serverAuthField;
            }
            set {
                this.serverAuthField = value;
            }
        }
        
        /// <remarks/>
        public string ClientChallenge {
            get {
                return this.clientChallengeField;
            }
            set {
                this.clientChallengeField = value;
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
        public NV[] Parameters {
            get {
                return this.parametersField;
            }
            set {
                this.parametersField = value;
            }
        }
        
        /// <remarks/>
        public string Async {
            get {
                return this.asyncField;
            }
            set {
                this.asyncField = value;
            }
        }
    }
}
