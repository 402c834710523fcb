namespace CCPInterface.ElementAPI
{
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;

    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://transaction.elementexpress.com")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Credentials {
        
        private string accountIDField;
        
        private string accountTokenField;
        
        private string acceptorIDField;
        
        private string newAccountTokenField;
        
        public string AccountID {
            get {
                return this.accountIDField;
            }
            set {
                this.accountIDField = value;
            }
        }
        
        public string AccountToken {
            get {
                return this.accountTokenField;
            }
            set {
                this.accountTokenField = value;
            }
        }
        
        public string AcceptorID {
            get {
                return this.acceptorIDField;
            }
            set {
                this.acceptorIDField = value;
            }
        }
        
        public string NewAccountToken {
            get {
                return this.newAccountTokenField;
            }
            set {
                this.newAccountTokenField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://transaction.elementexpress.com")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Identification {
        
        private string taxIDNumberField;
        
        private string driversLicenseNumberField;
        
        private string driversLicenseStateField;
        
        private string birthDateField;
        
        public string TaxIDNumber {
            get {
                return this.taxIDNumberField;
            }
            set {
                this.taxIDNumberField = value;
            }
        }
        
        public string DriversLicenseNumber {
            get {
                return this.driversLicenseNumberField;
            }
            set {
                this.driversLicenseNumberField = value;
            }
        }
        
        public string DriversLicenseState {
            get {
                return this.driversLicenseStateField;
            }
            set {
                this.driversLicenseStateField = value;
            }
        }
        
        public string BirthDate {
            get {
                return this.birthDateField;
            }
            set {
                this.birthDateField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://transaction.elementexpress.com")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class BIN {
        
        private string bINTypeCodeField;
        
        private string bINTypeValueField;
        
        private string bINDecoratorField;
        
        public string BINTypeCode {
            get {
                return this.bINTypeCodeField;
            }
            set {
                this.bINTypeCodeField = value;
            }
        }
        
        public string BINTypeValue {
            get {
                return this.bINTypeValueField;
            }
            set {
                this.bINTypeValueField = value;
            }
        }
        
        public string BINDecorator {
            get {
                return this.bINDecoratorField;
            }
            set {
                this.bINDecoratorField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://transaction.elementexpress.com")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Lodging {
        
        private string lodgingAgreementNumberField;
        
        private string lodgingCheckInDateField;
        
        private string lodgingCheckOutDateField;
        
        private string lodgingRoomAmountField;
        
        private string lodgingRoomTaxField;
        
        private string lodgingNoShowIndicatorField;
        
        private string lodgingDurationField;
        
        private string lodgingCustomerNameField;
        
        private string lodgingClientCodeField;
        
        private string lodgingExtraChargesDetailField;
        
        private string lodgingExtraChargesAmountsField;
        
        private LodgingPrestigiousPropertyCode lodgingPrestigiousPropertyCodeField;
        
        private LodgingSpecialProgramCode lodgingSpecialProgramCodeField;
        
        private LodgingChargeType lodgingChargeTypeField;
        
        public string LodgingAgreementNumber {
            get {
                return this.lodgingAgreementNumberField;
            }
            set {
                this.lodgingAgreementNumberField = value;
            }
        }
        
        public string LodgingCheckInDate {
            get {
                return this.lodgingCheckInDateField;
            }
            set {
                this.lodgingCheckInDateField = value;
            }
        }
        
        public string LodgingCheckOutDate {
            get {
                return this.lodgingCheckOutDateField;
            }
            set {
                this.lodgingCheckOutDateField = value;
            }
        }
        
        public string LodgingRoomAmount {
            get {
                return this.lodgingRoomAmountField;
            }
            set {
                this.lodgingRoomAmountField = value;
            }
        }
        
        public string LodgingRoomTax {
            get {
                return this.lodgingRoomTaxField;
            }
            set {
                this.lodgingRoomTaxField = value;
            }
        }
        
        public string LodgingNoShowIndicator {
            get {
                return this.lodgingNoShowIndicatorField;
            }
            set {
                this.lodgingNoShowIndicatorField = value;
            }
        }
        
        public string LodgingDuration {
            get {
                return this.lodgingDurationField;
            }
            set {
                this.lodgingDurationField = value;
            }
        }
        
        public string LodgingCustomerName {
            get {
                return this.lodgingCustomerNameField;
            }
            set {
                this.lodgingCustomerNameField = value;
            }
        }
        
        public string LodgingClientCode {
            get {
                return this.lodgingClientCodeField;
            }
            set {
                this.lodgingClientCodeField = value;
            }
        }
        
        public string LodgingExtraChargesDetail {
            get {
                return this.lodgingExtraChargesDetailField;
            }
            set {
                this.lodgingExtraChargesDetailField = value;
            }
        }
        
        public string LodgingExtraChargesAmounts {
            get {
                return this.lodgingExtraChargesAmountsField;
            }
            set {
                this.lodgingExtraChargesAmountsField = value;
            }
        }
        
        public LodgingPrestigiousPropertyCode LodgingPrestigiousPropertyCode {
            get {
                return this.lodgingPrestigiousPropertyCodeField;
            }
            set {
                this.lodgingPrestigiousPropertyCodeField = value;
            }
        }
        
        public LodgingSpecialProgramCode LodgingSpecialProgramCode {
            get {
                return this.lodgingSpecialProgramCodeField;
            }
            set {
                this.lodgingSpecialProgramCodeField = value;
            }
        }
        
        public LodgingChargeType LodgingChargeType {
            get {
                return this.lodgingChargeTypeField;
            }
            set {
                this.lodgingChargeTypeField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://transaction.elementexpress.com")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Healthcare {
        
        private BooleanType healthcareFlagField;
        
        private HealthcareAccountType healthcareFirstAccountTypeField;
        
        private HealthcareAmountType healthcareFirstAmountTypeField;
        
        private string healthcareFirstCurrencyCodeField;
        
        private AmountSign healthcareFirstAmountSignField;
        
        private string healthcareFirstAmountField;
        
        private HealthcareAccountType healthcareSecondAccountTypeField;
        
        private HealthcareAmountType healthcareSecondAmountTypeField;
        
        private string healthcareSecondCurrencyCodeField;
        
        private AmountSign healthcareSecondAmountSignField;
        
        private string healthcareSecondAmountField;
        
        private HealthcareAccountType healthcareThirdAccountTypeField;
        
        private HealthcareAmountType healthcareThirdAmountTypeField;
        
        private string healthcareThirdCurrencyCodeField;
        
        private AmountSign healthcareThirdAmountSignField;
        
        private string healthcareThirdAmountField;
        
        private HealthcareAccountType healthcareFourthAccountTypeField;
        
        private HealthcareAmountType healthcareFourthAmountTypeField;
        
        private string healthcareFourthCurrencyCodeField;
        
        private AmountSign healthcareFourthAmountSignField;
        
        private string healthcareFourthAmountField;
        
        public BooleanType HealthcareFlag {
            get {
                return this.healthcareFlagField;
            }
            set {
                this.healthcareFlagField = value;
            }
        }
        
        public HealthcareAccountType HealthcareFirstAccountType {
            get {
                return this.healthcareFirstAccountTypeField;
            }
            set {
                this.healthcareFirstAccountTypeField = value;
            }
        }
        
        public HealthcareAmountType HealthcareFirstAmountType {
            get {
                return this.healthcareFirstAmountTypeField;
            }
            set {
                this.healthcareFirstAmountTypeField = value;
            }
        }
        
        public string HealthcareFirstCurrencyCode {
            get {
                return this.healthcareFirstCurrencyCodeField;
            }
            set {
                this.healthcareFirstCurrencyCodeField = value;
            }
        }
        
        public AmountSign HealthcareFirstAmountSign {
            get {
                return this.healthcareFirstAmountSignField;
            }
            set {
                this.healthcareFirstAmountSignField = value;
            }
        }
        
        public string HealthcareFirstAmount {
            get {
                return this.healthcareFirstAmountField;
            }
            set {
                this.healthcareFirstAmountField = value;
            }
        }
        
        public HealthcareAccountType HealthcareSecondAccountType {
            get {
                return this.healthcareSecondAccountTypeField;
            }
            set {
                this.healthcareSecondAccountTypeField = value;
            }
        }
        
        public HealthcareAmountType HealthcareSecondAmountType {
            get {
                return this.healthcareSecondAmountTypeField;
            }
            set {
                this.healthcareSecondAmountTypeField = value;
            }
        }
        
        public string HealthcareSecondCurrencyCode {
            get {
                return this.healthcareSecondCurrencyCodeField;
            }
            set {
                this.healthcareSecondCurrencyCodeField = value;
            }
        }
        
        public AmountSign HealthcareSecondAmountSign {
            get {
                return this.healthcareSecondAmountSignField;
            }
            set {
                this.healthcareSecondAmountSignField = value;
            }
        }
        
        public string HealthcareSecondAmount {
            get {
                return this.healthcareSecondAmountField;
            }
            set {
                this.healthcareSecondAmountField = value;
            }
        }
        
        public HealthcareAccountType HealthcareThirdAccountType {
            get {
                return this.healthcareThirdAccountTypeField;
            }
            set {
                this.healthcareThirdAccountTypeField = value;
            }
        }
        
        public HealthcareAmountType HealthcareThirdAmountType {
            get {
                return this.healthcareThirdAmountTypeField;
            }
            set {
                this.healthcareThirdAmountTypeField = value;
            }
        }
        
        public string HealthcareThirdCurrencyCode {
            get {
                return this.healthcareThirdCurrencyCodeField;
            }
            set {
                this.healthcareThirdCurrencyCodeField = value;
            }
        }
        
        public AmountSign HealthcareThirdAmountSign {
            get {
                return this.healthcareThirdAmountSignField;
            }
            set {
                this.healthcareThirdAmountSignField = value;
            }
        }
        
        public string HealthcareThirdAmount {
            get {
                return this.healthcareThirdAmountField;
            }
            set {
                this.healthcareThirdAmountField = value;
            }
        }
        
        public HealthcareAccountType HealthcareFourthAccountType {
            get {
                return this.healthcareFourthAccountTypeField;
            }
            set {
                this.healthcareFourthAccountTypeField = value;
            }
        }
        
        public HealthcareAmountType HealthcareFourthAmountType {
            get {
                return this.healthcareFourthAmountTypeField;
            }
            set {
                this.healthcareFourthAmountTypeField = value;
            }
        }
        
        public string HealthcareFourthCurrencyCode {
            get {
                return this.healthcareFourthCurrencyCodeField;
            }
            set {
                this.healthcareFourthCurrencyCodeField = value;
            }
        }
        
        public AmountSign HealthcareFourthAmountSign {
            get {
                return this.healthcareFourthAmountSignField;
            }
            set {
                this.healthcareFourthAmountSignField = value;
            }
        }
        
        public string HealthcareFourthAmount {
            get {
                return this.healthcareFourthAmountField;
            }
            set {
                this.healthcareFourthAmountField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://transaction.elementexpress.com")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class AutoRental {
        
        private string autoRentalAgreementNumberField;
        
        private string autoRentalNoShowIndicatorField;
        
        private string autoRentalExtraChargesDetailField;
        
        private string autoRentalPickupDateField;
        
        private string autoRentalDropoffDateField;
        
        private string autoRentalCustomerNameField;
        
        private string autoRentalReturnCityField;
        
        private string autoRentalReturnStateField;
        
        private string autoRentalReturnLocationIDField;
        
        private string autoRentalDurationField;
        
        private string autoRentalPickupLocationField;
        
        private string autoRentalPickupCityField;
        
        private string autoRentalPickupStateField;
        
        private string autoRentalPickupCountryCodeField;
        
        private string autoRentalPickupTimeField;
        
        private string autoRentalReturnCountryCodeField;
        
        private string autoRentalReturnDateField;
        
        private string autoRentalReturnTimeField;
        
        private AutoRentalVehicleClassCode autoRentalVehicleClassCodeField;
        
        private string autoRentalDistanceField;
        
        private AutoRentalDistanceUnit autoRentalDistanceUnitField;
        
        private AutoRentalAuditAdjustmentCode autoRentalAuditAdjustmentCodeField;
        
        private string autoRentalAuditAdjustmentAmountField;
        
        public string AutoRentalAgreementNumber {
            get {
                return this.autoRentalAgreementNumberField;
            }
            set {
                this.autoRentalAgreementNumberField = value;
            }
        }
        
        public string AutoRentalNoShowIndicator {
            get {
                return this.autoRentalNoShowIndicatorField;
            }
            set {
                this.autoRentalNoShowIndicatorField = value;
            }
        }
        
        public string AutoRentalExtraChargesDetail {
            get {
                return this.autoRentalExtraChargesDetailField;
            }
            set {
                this.autoRentalExtraChargesDetailField = value;
            }
        }
        
        public string AutoRentalPickupDate {
            get {
                return this.autoRentalPickupDateField;
            }
            set {
                this.autoRentalPickupDateField = value;
            }
        }
        
        public string AutoRentalDropoffDate {
            get {
                return this.autoRentalDropoffDateField;
            }
            set {
                this.autoRentalDropoffDateField = value;
            }
        }
        
        public string AutoRentalCustomerName {
            get {
                return this.autoRentalCustomerNameField;
            }
            set {
                this.autoRentalCustomerNameField = value;
            }
        }
        
        public string AutoRentalReturnCity {
            get {
                return this.autoRentalReturnCityField;
            }
            set {
                this.autoRentalReturnCityField = value;
            }
        }
        
        public string AutoRentalReturnState {
            get {
                return this.autoRentalReturnStateField;
            }
            set {
                this.autoRentalReturnStateField = value;
            }
        }
        
        public string AutoRentalReturnLocationID {
            get {
                return this.autoRentalReturnLocationIDField;
            }
            set {
                this.autoRentalReturnLocationIDField = value;
            }
        }
        
        public string AutoRentalDuration {
            get {
                return this.autoRentalDurationField;
            }
            set {
                this.autoRentalDurationField = value;
            }
        }
        
        public string AutoRentalPickupLocation {
            get {
                return this.autoRentalPickupLocationField;
            }
            set {
                this.autoRentalPickupLocationField = value;
            }
        }
        
        public string AutoRentalPickupCity {
            get {
                return this.autoRentalPickupCityField;
            }
            set {
                this.autoRentalPickupCityField = value;
            }
        }
        
        public string AutoRentalPickupState {
            get {
                return this.autoRentalPickupStateField;
            }
            set {
                this.autoRentalPickupStateField = value;
            }
        }
        
        public string AutoRentalPickupCountryCode {
            get {
                return this.autoRentalPickupCountryCodeField;
            }
            set {
                this.autoRentalPickupCountryCodeField = value;
            }
        }
        
        public string AutoRentalPickupTime {
            get {
                return this.autoRentalPickupTimeField;
            }
            set {
                this.autoRentalPickupTimeField = value;
            }
        }
        
        public string AutoRentalReturnCountryCode {
            get {
                return this.autoRentalReturnCountryCodeField;
            }
            set {
                this.autoRentalReturnCountryCodeField = value;
            }
        }
        
        public string AutoRentalReturnDate {
            get {
                return this.autoRentalReturnDateField;
            }
            set {
                this.autoRentalReturnDateField = value;
            }
        }
        
        public string AutoRentalReturnTime {
            get {
                return this.autoRentalReturnTimeField;
            }
            set {
                this.autoRentalReturnTimeField = value;
            }
        }
        
        public AutoRentalVehicleClassCode AutoRentalVehicleClassCode {
            get {
                return this.autoRentalVehicleClassCodeField;
            }
            set {
                this.autoRentalVehicleClassCodeField = value;
            }
        }
        
        public string AutoRentalDistance {
            get {
                return this.autoRentalDistanceField;
            }
            set {
                this.autoRentalDistanceField = value;
            }
        }
        
        public AutoRentalDistanceUnit AutoRentalDistanceUnit {
            get {
                return this.autoRentalDistanceUnitField;
            }
            set {
                this.autoRentalDistanceUnitField = value;
            }
        }
        
        public AutoRentalAuditAdjustmentCode AutoRentalAuditAdjustmentCode {
            get {
                return this.autoRentalAuditAdjustmentCodeField;
            }
            set {
                this.autoRentalAuditAdjustmentCodeField = value;
            }
        }
        
        public string AutoRentalAuditAdjustmentAmount {
            get {
                return this.autoRentalAuditAdjustmentAmountField;
            }
            set {
                this.autoRentalAuditAdjustmentAmountField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://transaction.elementexpress.com")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Terminal {
        
        private string terminalIDField;
        
        private TerminalType terminalTypeField;
        
        private CardPresentCode cardPresentCodeField;
        
        private CardholderPresentCode cardholderPresentCodeField;
        
        private CardInputCode cardInputCodeField;
        
        private CVVPresenceCode cVVPresenceCodeField;
        
        private TerminalCapabilityCode terminalCapabilityCodeField;
        
        private TerminalEnvironmentCode terminalEnvironmentCodeField;
        
        private MotoPRIVILIXCode motoPRIVILIXCodeField;
        
        private CVVResponseType cVVResponseTypeField;
        
        private ConsentCode consentCodeField;
        
        private string terminalSerialNumberField;
        
        private EncryptionFormat terminalEncryptionFormatField;
        
        public string TerminalID {
            get {
                return this.terminalIDField;
            }
            set {
                this.terminalIDField = value;
            }
        }
        
        public TerminalType TerminalType {
            get {
                return this.terminalTypeField;
            }
            set {
                this.terminalTypeField = value;
            }
        }
        
        public CardPresentCode CardPresentCode {
            get {
                return this.cardPresentCodeField;
            }
            set {
                this.cardPresentCodeField = value;
            }
        }
        
        public CardholderPresentCode CardholderPresentCode {
            get {
                return this.cardholderPresentCodeField;
            }
            set {
                this.cardholderPresentCodeField = value;
            }
        }
        
        public CardInputCode CardInputCode {
            get {
                return this.cardInputCodeField;
            }
            set {
                this.cardInputCodeField = value;
            }
        }
        
        public CVVPresenceCode CVVPresenceCode {
            get {
                return this.cVVPresenceCodeField;
            }
            set {
                this.cVVPresenceCodeField = value;
            }
        }
        
        public TerminalCapabilityCode TerminalCapabilityCode {
            get {
                return this.terminalCapabilityCodeField;
            }
            set {
                this.terminalCapabilityCodeField = value;
            }
        }
        
        public TerminalEnvironmentCode TerminalEnvironmentCode {
            get {
                return this.terminalEnvironmentCodeField;
            }
            set {
                this.terminalEnvironmentCodeField = value;
            }
        }
        
        public MotoPRIVILIXCode MotoPRIVILIXCode {
            get {
                return this.motoPRIVILIXCodeField;
            }
            set {
                this.motoPRIVILIXCodeField = value;
            }
        }
        
        public CVVResponseType CVVResponseType {
            get {
                return this.cVVResponseTypeField;
            }
            set {
                this.cVVResponseTypeField = value;
            }
        }
        
        public ConsentCode ConsentCode {
            get {
                return this.consentCodeField;
            }
            set {
                this.consentCodeField = value;
            }
        }
        
        public string TerminalSerialNumber {
            get {
                return this.terminalSerialNumberField;
            }
            set {
                this.terminalSerialNumberField = value;
            }
        }
        
        public EncryptionFormat TerminalEncryptionFormat {
            get {
                return this.terminalEncryptionFormatField;
            }
            set {
                this.terminalEncryptionFormatField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://transaction.elementexpress.com")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TransactionSetup {
        
        private string transactionSetupIDField;
        
        private string transactionSetupAccountIDField;
        
        private string transactionSetupAcceptorIDField;
        
        private string transactionSetupApplicationIDField;
        
        private string transactionSetupApplicationNameField;
        
        private string transactionSetupApplicationVersionField;
        
        private TransactionSetupMethod transactionSetupMethodField;
        
        private Device deviceField;
        
        private BooleanType embeddedField;
        
        private BooleanType cVVRequiredField;
        
        private BooleanType autoReturnField;
        
        private string companyNameField;
        
        private string logoURLField;
        
        private string taglineField;
        
        private string welcomeMessageField;
        
        private string returnURLField;
        
        private string returnURLTitleField;
        
        private string orderDetailsField;
        
        private string processTransactionTitleField;
        
        private string validationCodeField;
        
        private DeviceInputCode deviceInputCodeField;
        
        public string TransactionSetupID {
            get {
                return this.transactionSetupIDField;
            }
            set {
                this.transactionSetupIDField = value;
            }
        }
        
        public string TransactionSetupAccountID {
            get {
                return this.transactionSetupAccountIDField;
            }
            set {
                this.transactionSetupAccountIDField = value;
            }
        }
        
        public string TransactionSetupAcceptorID {
            get {
                return this.transactionSetupAcceptorIDField;
            }
            set {
                this.transactionSetupAcceptorIDField = value;
            }
        }
        
        public string TransactionSetupApplicationID {
            get {
                return this.transactionSetupApplicationIDField;
            }
            set {
                this.transactionSetupApplicationIDField = value;
            }
        }
        
        public string TransactionSetupApplicationName {
            get {
                return this.transactionSetupApplicationNameField;
            }
            set {
                this.transactionSetupApplicationNameField = value;
            }
        }
        
        public string TransactionSetupApplicationVersion {
            get {
                return this.transactionSetupApplicationVersionField;
            }
            set {
                this.transactionSetupApplicationVersionField = value;
            }
        }
        
        public TransactionSetupMethod TransactionSetupMethod {
            get {
                return this.transactionSetupMethodField;
            }
            set {
                this.transactionSetupMethodField = value;
            }
        }
        
        public Device Device {
            get {
                return this.deviceField;
            }
            set {
                this.deviceField = value;
            }
        }
        
        public BooleanType Embedded {
            get {
                return this.embeddedField;
            }
            set {
                this.embeddedField = value;
            }
        }
        
        public BooleanType CVVRequired {
            get {
                return this.cVVRequiredField;
            }
            set {
                this.cVVRequiredField = value;
            }
        }
        
        public BooleanType AutoReturn {
            get {
                return this.autoReturnField;
            }
            set {
                this.autoReturnField = value;
            }
        }
        
        public string CompanyName {
            get {
                return this.companyNameField;
            }
            set {
                this.companyNameField = value;
            }
        }
        
        public string LogoURL {
            get {
                return this.logoURLField;
            }
            set {
                this.logoURLField = value;
            }
        }
        
        public string Tagline {
            get {
                return this.taglineField;
            }
            set {
                this.taglineField = value;
            }
        }
        
        public string WelcomeMessage {
            get {
                return this.welcomeMessageField;
            }
            set {
                this.welcomeMessageField = value;
            }
        }
        
        public string ReturnURL {
            get {
                return this.returnURLField;
            }
            set {
                this.returnURLField = value;
            }
        }
        
        public string ReturnURLTitle {
            get {
                return this.returnURLTitleField;
            }
            set {
                this.returnURLTitleField = value;
            }
        }
        
        public string OrderDetails {
            get {
                return this.orderDetailsField;
            }
            set {
                this.orderDetailsField = value;
            }
        }
        
        public string ProcessTransactionTitle {
            get {
                return this.processTransactionTitleField;
            }
            set {
                this.processTransactionTitleField = value;
            }
        }
        
        public string ValidationCode {
            get {
                return this.validationCodeField;
            }
            set {
                this.validationCodeField = value;
            }
        }
        
        public DeviceInputCode DeviceInputCode {
            get {
                return this.deviceInputCodeField;
            }
            set {
                this.deviceInputCodeField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://transaction.elementexpress.com")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DemandDepositAccount {
        
        private DDAAccountType dDAAccountTypeField;
        
        private string accountNumberField;
        
        private string routingNumberField;
        
        private string checkNumberField;
        
        private CheckType checkTypeField;
        
        private string truncatedAccountNumberField;
        
        private string truncatedRoutingNumberField;
        
        public DDAAccountType DDAAccountType {
            get {
                return this.dDAAccountTypeField;
            }
            set {
                this.dDAAccountTypeField = value;
            }
        }
        
        public string AccountNumber {
            get {
                return this.accountNumberField;
            }
            set {
                this.accountNumberField = value;
            }
        }
        
        public string RoutingNumber {
            get {
                return this.routingNumberField;
            }
            set {
                this.routingNumberField = value;
            }
        }
        
        public string CheckNumber {
            get {
                return this.checkNumberField;
            }
            set {
                this.checkNumberField = value;
            }
        }
        
        public CheckType CheckType {
            get {
                return this.checkTypeField;
            }
            set {
                this.checkTypeField = value;
            }
        }
        
        public string TruncatedAccountNumber {
            get {
                return this.truncatedAccountNumberField;
            }
            set {
                this.truncatedAccountNumberField = value;
            }
        }
        
        public string TruncatedRoutingNumber {
            get {
                return this.truncatedRoutingNumberField;
            }
            set {
                this.truncatedRoutingNumberField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://transaction.elementexpress.com")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ScheduledTask {
        
        private string scheduledTaskIDField;
        
        private string scheduledTaskRunLogIDField;
        
        private string scheduledTaskGroupIDField;
        
        private string scheduledTaskNameField;
        
        private string scheduledTaskReferenceNumberField;
        
        private RunFrequency runFrequencyField;
        
        private string runStartDateField;
        
        private BooleanType runUntilCancelFlagField;
        
        private string runCyclesField;
        
        private StatusType scheduledTaskStatusField;
        
        public string ScheduledTaskID {
            get {
                return this.scheduledTaskIDField;
            }
            set {
                this.scheduledTaskIDField = value;
            }
        }
        
        public string ScheduledTaskRunLogID {
            get {
                return this.scheduledTaskRunLogIDField;
            }
            set {
                this.scheduledTaskRunLogIDField = value;
            }
        }
        
        public string ScheduledTaskGroupID {
            get {
                return this.scheduledTaskGroupIDField;
            }
            set {
                this.scheduledTaskGroupIDField = value;
            }
        }
        
        public string ScheduledTaskName {
            get {
                return this.scheduledTaskNameField;
            }
            set {
                this.scheduledTaskNameField = value;
            }
        }
        
        public string ScheduledTaskReferenceNumber {
            get {
                return this.scheduledTaskReferenceNumberField;
            }
            set {
                this.scheduledTaskReferenceNumberField = value;
            }
        }
        
        public RunFrequency RunFrequency {
            get {
                return this.runFrequencyField;
            }
            set {
                this.runFrequencyField = value;
            }
        }
        
        public string RunStartDate {
            get {
                return this.runStartDateField;
            }
            set {
                this.runStartDateField = value;
            }
        }
        
        public BooleanType RunUntilCancelFlag {
            get {
                return this.runUntilCancelFlagField;
            }
            set {
                this.runUntilCancelFlagField = value;
            }
        }
        
        public string RunCycles {
            get {
                return this.runCyclesField;
            }
            set {
                this.runCyclesField = value;
            }
        }
        
        public StatusType ScheduledTaskStatus {
            get {
                return this.scheduledTaskStatusField;
            }
            set {
                this.scheduledTaskStatusField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://transaction.elementexpress.com")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Address {
        
        private string billingNameField;
        
        private string billingAddress1Field;
        
        private string billingAddress2Field;
        
        private string billingCityField;
        
        private string billingStateField;
        
        private string billingZipcodeField;
        
        private string billingEmailField;
        
        private string billingPhoneField;
        
        private string shippingNameField;
        
        private string shippingAddress1Field;
        
        private string shippingAddress2Field;
        
        private string shippingCityField;
        
        private string shippingStateField;
        
        private string shippingZipcodeField;
        
        private string shippingEmailField;
        
        private string shippingPhoneField;
        
        public string BillingName {
            get {
                return this.billingNameField;
            }
            set {
                this.billingNameField = value;
            }
        }
        
        public string BillingAddress1 {
            get {
                return this.billingAddress1Field;
            }
            set {
                this.billingAddress1Field = value;
            }
        }
        
        public string BillingAddress2 {
            get {
                return this.billingAddress2Field;
            }
            set {
                this.billingAddress2Field = value;
            }
        }
        
        public string BillingCity {
            get {
                return this.billingCityField;
            }
            set {
                this.billingCityField = value;
            }
        }
        
        public string BillingState {
            get {
                return this.billingStateField;
            }
            set {
                this.billingStateField = value;
            }
        }
        
        public string BillingZipcode {
            get {
                return this.billingZipcodeField;
            }
            set {
                this.billingZipcodeField = value;
            }
        }
        
        public string BillingEmail {
            get {
                return this.billingEmailField;
            }
            set {
                this.billingEmailField = value;
            }
        }
        
        public string BillingPhone {
            get {
                return this.billingPhoneField;
            }
            set {
                this.billingPhoneField = value;
            }
        }
        
        public string ShippingName {
            get {
                return this.shippingNameField;
            }
            set {
                this.shippingNameField = value;
            }
        }
        
        public string ShippingAddress1 {
            get {
                return this.shippingAddress1Field;
            }
            set {
                this.shippingAddress1Field = value;
            }
        }
        
        public string ShippingAddress2 {
            get {
                return this.shippingAddress2Field;
            }
            set {
                this.shippingAddress2Field = value;
            }
        }
        
        public string ShippingCity {
            get {
                return this.shippingCityField;
            }
            set {
                this.shippingCityField = value;
            }
        }
        
        public string ShippingState {
            get {
                return this.shippingStateField;
            }
            set {
                this.shippingStateField = value;
            }
        }
        
        public string ShippingZipcode {
            get {
                return this.shippingZipcodeField;
            }
            set {
                this.shippingZipcodeField = value;
            }
        }
        
        public string ShippingEmail {
            get {
                return this.shippingEmailField;
            }
            set {
                this.shippingEmailField = value;
            }
        }
        
        public string ShippingPhone {
            get {
                return this.shippingPhoneField;
            }
            set {
                this.shippingPhoneField = value;
            }
        }
    }
}
