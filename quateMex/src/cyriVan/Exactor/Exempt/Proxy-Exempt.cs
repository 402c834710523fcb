#pragma warning disable 1591

namespace cyriVan.Exactor.Exempt {
    using System.Web.Services;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://impl.exemption.webarchive.exactor.com/", ConfigurationName="Exactor.Exempt.EntityExemptionSeiImpl")]
    public interface EntityExemptionSeiImpl {
        
        // CODEGEN: Generating message contract since the operation process is not marked one-way.
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="EntityExemptionResponse")]
        processResponse process(processRequest request);
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1067.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.exactor.com/ns-ee/v1")]
    public enum FederalIdClassificationType {
        
        /// <remarks/>
        FEIN,

        /// <remarks/>
        SSN,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1067.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.exactor.com/ns-ee/v1")]
    public enum ExemptionStatusType {
        
        /// <remarks/>
        enabled,
        
        /// <remarks/>
        disabled,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1067.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.exactor.com/ns-ee/v1")]
    public enum ExemptionRequestAction {
        
        /// <remarks/>
        add,
        
        /// <remarks/>
        replace,
        
        /// <remarks/>
        addOrMerge,
        
        /// <remarks/>
        addOrReplace,
    }
}

#pragma warning restore 1591
