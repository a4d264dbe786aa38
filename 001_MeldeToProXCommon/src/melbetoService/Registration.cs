namespace MeldeTo.ProX.Common.melbetoService {
    using System.Diagnostics;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="melbeto")]
    public partial class Registration : BaseCommunication {
        
        private string robotIdField;
        
        private string robotSecretField;
        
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
        public string RobotSecret {
            get {
                return this.robotSecretField;
            }
            set {
                this.robotSecretField = value;
            }
        }
    }
}
