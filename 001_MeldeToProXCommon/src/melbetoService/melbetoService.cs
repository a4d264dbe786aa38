#pragma warning disable 1591

namespace MeldeTo.ProX.Common.melbetoService {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="melbeto")]
    public enum CitrixMembershipLevel
    {

        /// <remarks/>
        None,

        /// <remarks/>
        Silver,

        /// <remarks/>
        Gold,

        /// <remarks/>
        Platinum,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="melbeto")]
    public enum MSPartnerLevel
    {

        /// <remarks/>
        None,

        /// <remarks/>
        Registered,

        /// <remarks/>
        Certified,

        /// <remarks/>
        Gold,
    }
}
#pragma warning restore 1591
