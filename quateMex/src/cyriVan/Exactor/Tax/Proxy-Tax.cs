#pragma warning disable 1591

namespace cyriVan.Exactor.Tax {
    using System.Web.Services;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.exactor.com/ns")]
    public enum CurrencyCodeType {
        
        /// <remarks/>
        AED,
        
        /// <remarks/>
        AMD,
        
        /// <remarks/>
        ARS,
        
        /// <remarks/>
        AUD,
        
        /// <remarks/>
        AZN,
        
        /// <remarks/>
        BAM,
        
        /// <remarks/>
        BDT,
        
        /// <remarks/>
        BGN,
        
        /// <remarks/>
        BHD,
        
        /// <remarks/>
        BND,
        
        /// <remarks/>
        BOB,
        
        /// <remarks/>
        BRL,
        
        /// <remarks/>
        BWP,
        
        /// <remarks/>
        CAD,
        
        /// <remarks/>
        CHF,
        
        /// <remarks/>
        CLP,
        
        /// <remarks/>
        CNY,
        
        /// <remarks/>
        COP,
        
        /// <remarks/>
        CRC,
        
        /// <remarks/>
        CZK,
        
        /// <remarks/>
        DKK,
        
        /// <remarks/>
        DZD,
        
        /// <remarks/>
        EEK,
        
        /// <remarks/>
        EGP,
        
        /// <remarks/>
        ETB,
        
        /// <remarks/>
        EUR,
        
        /// <remarks/>
        GBP,
        
        /// <remarks/>
        GEL,
        
        /// <remarks/>
        GTQ,
        
        /// <remarks/>
        HKD,
        
        /// <remarks/>
        HRK,
        
        /// <remarks/>
        HUF,
        
        /// <remarks/>
        IDR,
        
        /// <remarks/>
        ILS,
        
        /// <remarks/>
        INR,
        
        /// <remarks/>
        IQD,
        
        /// <remarks/>
        JPY,
        
        /// <remarks/>
        KPW,
        
        /// <remarks/>
        KWD,
        
        /// <remarks/>
        KZT,
        
        /// <remarks/>
        LTL,
        
        /// <remarks/>
        LVL,
        
        /// <remarks/>
        MAD,
        
        /// <remarks/>
        MXN,
        
        /// <remarks/>
        MYR,
        
        /// <remarks/>
        NGN,
        
        /// <remarks/>
        NOK,
        
        /// <remarks/>
        NZD,
        
        /// <remarks/>
        OMR,
        
        /// <remarks/>
        PAB,
        
        /// <remarks/>
        PEN,
        
        /// <remarks/>
        PHP,
        
        /// <remarks/>
        PKR,
        
        /// <remarks/>
        PLN,
        
        /// <remarks/>
        QAR,
        
        /// <remarks/>
        RON,
        
        /// <remarks/>
        RSD,
        
        /// <remarks/>
        RUB,
        
        /// <remarks/>
        SAR,
        
        /// <remarks/>
        SEK,
        
        /// <remarks/>
        SGD,
        
        /// <remarks/>
        SVC,
        
        /// <remarks/>
        THB,
        
        /// <remarks/>
        TND,
        
        /// <remarks/>
        TRY,
        
        /// <remarks/>
        TWD,
        
        /// <remarks/>
        UAH,
        
        /// <remarks/>
        USD,
        
        /// <remarks/>
        UYU,
        
        /// <remarks/>
        UZS,
        
        /// <remarks/>
        VEF,
        
        /// <remarks/>
        VND,
        
        /// <remarks/>
        ZAR,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.exactor.com/ns")]
    public enum AuthorityLevelType {
        
        /// <remarks/>
        City,
        
        /// <remarks/>
        County,
        
        /// <remarks/>
        District,
        
        /// <remarks/>
        StateOrProvince,
        
        /// <remarks/>
        Country,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.exactor.com/ns")]
    public enum TaxObligationType {
        
        /// <remarks/>
        Full,
        
        /// <remarks/>
        Partial,
        
        /// <remarks/>
        None,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.exactor.com/ns")]
    public enum TaxDirectionType {
        
        /// <remarks/>
        Forward,
        
        /// <remarks/>
        Reverse,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.exactor.com/ns")]
    public enum TaxClassType {
        
        /// <remarks/>
        Sales,
        
        /// <remarks/>
        Use,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://ws.server.exactor.com/", ConfigurationName="Exactor.Tax.ExactorTax")]
    public interface ExactorTax {
        
        // CODEGEN: Generating message contract since the operation process is not marked one-way.
        [System.ServiceModel.OperationContractAttribute(Action="http://ws.server.exactor.com/ExactorTax/processRequest", ReplyAction="http://ws.server.exactor.com/ExactorTax/processResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        processResponse process(processRequest request);
        
        // CODEGEN: Generating message contract since the operation commit is not marked one-way.
        [System.ServiceModel.OperationContractAttribute(Action="http://ws.server.exactor.com/ExactorTax/commitRequest", ReplyAction="http://ws.server.exactor.com/ExactorTax/commitResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        commitResponse commit(commitRequest request);
        
        // CODEGEN: Generating message contract since the operation invoice is not marked one-way.
        [System.ServiceModel.OperationContractAttribute(Action="http://ws.server.exactor.com/ExactorTax/invoiceRequest", ReplyAction="http://ws.server.exactor.com/ExactorTax/invoiceResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        invoiceResponse invoice(invoiceRequest request);
    }
}

#pragma warning restore 1591
