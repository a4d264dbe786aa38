#pragma warning disable 1591

namespace MeldeTo.ProX.ProXiViewer.net.autotask.webservices {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_4/")]
    public class BillingItem : Entity {
        
        private object typeField;
        
        private object subTypeField;
        
        private object itemNameField;
        
        private object descriptionField;
        
        private object quantityField;
        
        private object rateField;
        
        private object totalAmountField;
        
        private object ourCostField;
        
        private object itemDateField;
        
        private object approvedTimeField;
        
        private object invoiceIDField;
        
        private object itemApproverIDField;
        
        private object accountIDField;
        
        private object ticketIDField;
        
        private object taskIDField;
        
        private object projectIDField;
        
        private object allocationCodeIDField;
        
        private object roleIDField;
        
        private object timeEntryIDField;
        
        private object contractIDField;
        
        private object webServiceDateField;
        
        private object nonBillableField;
        
        private object taxDollarsField;
        
        /// <remarks/>
        public object Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        public object SubType {
            get {
                return this.subTypeField;
            }
            set {
                this.subTypeField = value;
            }
        }
        
        /// <remarks/>
        public object ItemName {
            get {
                return this.itemNameField;
            }
            set {
                this.itemNameField = value;
            }
        }
        
        /// <remarks/>
        public object Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        public object Quantity {
            get {
                return this.quantityField;
            }
            set {
                this.quantityField = value;
            }
        }
        
        /// <remarks/>
        public object Rate {
            get {
                return this.rateField;
            }
            set {
                this.rateField = value;
            }
        }
        
        /// <remarks/>
        public object TotalAmount {
            get {
                return this.totalAmountField;
            }
            set {
                this.totalAmountField = value;
            }
        }
        
        /// <remarks/>
        public object OurCost {
            get {
                return this.ourCostField;
            }
            set {
                this.ourCostField = value;
            }
        }
        
        /// <remarks/>
        public object ItemDate {
            get {
                return this.itemDateField;
            }
            set {
                this.itemDateField = value;
            }
        }
        
        /// <remarks/>
        public object ApprovedTime {
            get {
                return this.approvedTimeField;
            }
            set {
                this.approvedTimeField = value;
            }
        }
        
        /// <remarks/>
        public object InvoiceID {
            get {
                return this.invoiceIDField;
            }
            set {
                this.invoiceIDField = value;
            }
        }
        
        /// <remarks/>
        public object ItemApproverID {
            get {
                return this.itemApproverIDField;
            }
            set {
                this.itemApproverIDField = value;
            }
        }
        
        /// <remarks/>
        public object AccountID {
            get {
                return this.accountIDField;
            }
            set {
                this.accountIDField = value;
            }
        }
        
        /// <remarks/>
        public object TicketID {
            get {
                return this.ticketIDField;
            }
            set {
                this.ticketIDField = value;
            }
        }
        
        /// <remarks/>
        public object TaskID {
            get {
                return this.taskIDField;
            }
            set {
                this.taskIDField = value;
            }
        }
        
        /// <remarks/>
        public object ProjectID {
            get {
                return this.projectIDField;
            }
            set {
                this.projectIDField = value;
            }
        }
        
        /// <remarks/>
        public object AllocationCodeID {
            get {
                return this.allocationCodeIDField;
            }
            set {
                this.allocationCodeIDField = value;
            }
        }
        
        /// <remarks/>
        public object RoleID {
            get {
                return this.roleIDField;
            }
            set {
                this.roleIDField = value;
            }
        }
        
        /// <remarks/>
        public object TimeEntryID {
            get {
                return this.timeEntryIDField;
            }
            set {
                this.timeEntryIDField = value;
            }
        }
        
        /// <remarks/>
        public object ContractID {
            get {
                return this.contractIDField;
            }
            set {
                this.contractIDField = value;
            }
        }
        
        /// <remarks/>
        public object WebServiceDate {
            get {
                return this.webServiceDateField;
            }
            set {
                this.webServiceDateField = value;
            }
        }
        
        /// <remarks/>
        public object NonBillable {
            get {
                return this.nonBillableField;
            }
            set {
                this.nonBillableField = value;
            }
        }
        
        /// <remarks/>
        public object TaxDollars {
            get {
                return this.taxDollarsField;
            }
            set {
                this.taxDollarsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_4/")]
    public class Resource : Entity {
        
        private object activeField;
        
        private object emailField;
        
        private object email2Field;
        
        private object email3Field;
        
        private object emailTypeCodeField;
        
        private object emailTypeCode2Field;
        
        private object emailTypeCode3Field;
        
        private object firstNameField;
        
        private object genderField;
        
        private object greetingField;
        
        private object initialsField;
        
        private object lastNameField;
        
        private object locationIDField;
        
        private object middleNameField;
        
        private object mobilePhoneField;
        
        private object officeExtensionField;
        
        private object officePhoneField;
        
        private object resourceTypeField;
        
        private object suffixField;
        
        private object titleField;
        
        private object userNameField;
        
        private object userTypeField;
        
        /// <remarks/>
        public object Active {
            get {
                return this.activeField;
            }
            set {
                this.activeField = value;
            }
        }
        
        /// <remarks/>
        public object Email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
        
        /// <remarks/>
        public object Email2 {
            get {
                return this.email2Field;
            }
            set {
                this.email2Field = value;
            }
        }
        
        /// <remarks/>
        public object Email3 {
            get {
                return this.email3Field;
            }
            set {
                this.email3Field = value;
            }
        }
        
        /// <remarks/>
        public object EmailTypeCode {
            get {
                return this.emailTypeCodeField;
            }
            set {
                this.emailTypeCodeField = value;
            }
        }
        
        /// <remarks/>
        public object EmailTypeCode2 {
            get {
                return this.emailTypeCode2Field;
            }
            set {
                this.emailTypeCode2Field = value;
            }
        }
        
        /// <remarks/>
        public object EmailTypeCode3 {
            get {
                return this.emailTypeCode3Field;
            }
            set {
                this.emailTypeCode3Field = value;
            }
        }
        
        /// <remarks/>
        public object FirstName {
            get {
                return this.firstNameField;
            }
            set {
                this.firstNameField = value;
            }
        }
        
        /// <remarks/>
        public object Gender {
            get {
                return this.genderField;
            }
            set {
                this.genderField = value;
            }
        }
        
        /// <remarks/>
        public object Greeting {
            get {
                return this.greetingField;
            }
            set {
                this.greetingField = value;
            }
        }
        
        /// <remarks/>
        public object Initials {
            get {
                return this.initialsField;
            }
            set {
                this.initialsField = value;
            }
        }
        
        /// <remarks/>
        public object LastName {
            get {
                return this.lastNameField;
            }
            set {
                this.lastNameField = value;
            }
        }
        
        /// <remarks/>
        public object LocationID {
            get {
                return this.locationIDField;
            }
            set {
                this.locationIDField = value;
            }
        }
        
        /// <remarks/>
        public object MiddleName {
            get {
                return this.middleNameField;
            }
            set {
                this.middleNameField = value;
            }
        }
        
        /// <remarks/>
        public object MobilePhone {
            get {
                return this.mobilePhoneField;
            }
            set {
                this.mobilePhoneField = value;
            }
        }
        
        /// <remarks/>
        public object OfficeExtension {
            get {
                return this.officeExtensionField;
            }
            set {
                this.officeExtensionField = value;
            }
        }
        
        /// <remarks/>
        public object OfficePhone {
            get {
                return this.officePhoneField;
            }
            set {
                this.officePhoneField = value;
            }
        }
        
        /// <remarks/>
        public object ResourceType {
            get {
                return this.resourceTypeField;
            }
            set {
                this.resourceTypeField = value;
            }
        }
        
        /// <remarks/>
        public object Suffix {
            get {
                return this.suffixField;
            }
            set {
                this.suffixField = value;
            }
        }
        
        /// <remarks/>
        public object Title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        /// <remarks/>
        public object UserName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
            }
        }
        
        /// <remarks/>
        public object UserType {
            get {
                return this.userTypeField;
            }
            set {
                this.userTypeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_4/")]
    public class InstalledProduct : Entity {
        
        private object createDateField;
        
        private object accountIDField;
        
        private object activeField;
        
        private object dailyCostField;
        
        private object hourlyCostField;
        
        private object installDateField;
        
        private object monthlyCostField;
        
        private object notesField;
        
        private object numberOfUsersField;
        
        private object perUseCostField;
        
        private object productIDField;
        
        private object referenceNumberField;
        
        private object referenceTitleField;
        
        private object serialNumberField;
        
        private object setupFeeField;
        
        private object warrantyExpirationDateField;
        
        private object contractIDField;
        
        private object serviceIDField;
        
        private object serviceBundleIDField;
        
        private object typeField;
        
        private object locationField;
        
        private object contactIDField;
        
        private object vendorIDField;
        
        private object installedByIDField;
        
        /// <remarks/>
        public object CreateDate {
            get {
                return this.createDateField;
            }
            set {
                this.createDateField = value;
            }
        }
        
        /// <remarks/>
        public object AccountID {
            get {
                return this.accountIDField;
            }
            set {
                this.accountIDField = value;
            }
        }
        
        /// <remarks/>
        public object Active {
            get {
                return this.activeField;
            }
            set {
                this.activeField = value;
            }
        }
        
        /// <remarks/>
        public object DailyCost {
            get {
                return this.dailyCostField;
            }
            set {
                this.dailyCostField = value;
            }
        }
        
        /// <remarks/>
        public object HourlyCost {
            get {
                return this.hourlyCostField;
            }
            set {
                this.hourlyCostField = value;
            }
        }
        
        /// <remarks/>
        public object InstallDate {
            get {
                return this.installDateField;
            }
            set {
                this.installDateField = value;
            }
        }
        
        /// <remarks/>
        public object MonthlyCost {
            get {
                return this.monthlyCostField;
            }
            set {
                this.monthlyCostField = value;
            }
        }
        
        /// <remarks/>
        public object Notes {
            get {
                return this.notesField;
            }
            set {
                this.notesField = value;
            }
        }
        
        /// <remarks/>
        public object NumberOfUsers {
            get {
                return this.numberOfUsersField;
            }
            set {
                this.numberOfUsersField = value;
            }
        }
        
        /// <remarks/>
        public object PerUseCost {
            get {
                return this.perUseCostField;
            }
            set {
                this.perUseCostField = value;
            }
        }
        
        /// <remarks/>
        public object ProductID {
            get {
                return this.productIDField;
            }
            set {
                this.productIDField = value;
            }
        }
        
        /// <remarks/>
        public object ReferenceNumber {
            get {
                return this.referenceNumberField;
            }
            set {
                this.referenceNumberField = value;
            }
        }
        
        /// <remarks/>
        public object ReferenceTitle {
            get {
                return this.referenceTitleField;
            }
            set {
                this.referenceTitleField = value;
            }
        }
        
        /// <remarks/>
        public object SerialNumber {
            get {
                return this.serialNumberField;
            }
            set {
                this.serialNumberField = value;
            }
        }
        
        /// <remarks/>
        public object SetupFee {
            get {
                return this.setupFeeField;
            }
            set {
                this.setupFeeField = value;
            }
        }
        
        /// <remarks/>
        public object WarrantyExpirationDate {
            get {
                return this.warrantyExpirationDateField;
            }
            set {
                this.warrantyExpirationDateField = value;
            }
        }
        
        /// <remarks/>
        public object ContractID {
            get {
                return this.contractIDField;
            }
            set {
                this.contractIDField = value;
            }
        }
        
        /// <remarks/>
        public object ServiceID {
            get {
                return this.serviceIDField;
            }
            set {
                this.serviceIDField = value;
            }
        }
        
        /// <remarks/>
        public object ServiceBundleID {
            get {
                return this.serviceBundleIDField;
            }
            set {
                this.serviceBundleIDField = value;
            }
        }
        
        /// <remarks/>
        public object Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        public object Location {
            get {
                return this.locationField;
            }
            set {
                this.locationField = value;
            }
        }
        
        /// <remarks/>
        public object ContactID {
            get {
                return this.contactIDField;
            }
            set {
                this.contactIDField = value;
            }
        }
        
        /// <remarks/>
        public object VendorID {
            get {
                return this.vendorIDField;
            }
            set {
                this.vendorIDField = value;
            }
        }
        
        /// <remarks/>
        public object InstalledByID {
            get {
                return this.installedByIDField;
            }
            set {
                this.installedByIDField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_4/")]
    public class Contract : Entity {
        
        private object accountIDField;
        
        private object billingPreferenceField;
        
        private object complianceField;
        
        private object contactNameField;
        
        private object contractCategoryField;
        
        private object contractNameField;
        
        private object contractNumberField;
        
        private object contractPeriodTypeField;
        
        private object contractTypeField;
        
        private object isDefaultContractField;
        
        private object descriptionField;
        
        private object endDateField;
        
        private object estimatedCostField;
        
        private object estimatedHoursField;
        
        private object estimatedRevenueField;
        
        private object overageBillingRateField;
        
        private object setupFeeField;
        
        private object startDateField;
        
        private object statusField;
        
        private object timeReportingRequiresStartAndStopTimesField;
        
        private object serviceLevelAgreementIDField;
        
        /// <remarks/>
        public object AccountID {
            get {
                return this.accountIDField;
            }
            set {
                this.accountIDField = value;
            }
        }
        
        /// <remarks/>
        public object BillingPreference {
            get {
                return this.billingPreferenceField;
            }
            set {
                this.billingPreferenceField = value;
            }
        }
        
        /// <remarks/>
        public object Compliance {
            get {
                return this.complianceField;
            }
            set {
                this.complianceField = value;
            }
        }
        
        /// <remarks/>
        public object ContactName {
            get {
                return this.contactNameField;
            }
            set {
                this.contactNameField = value;
            }
        }
        
        /// <remarks/>
        public object ContractCategory {
            get {
                return this.contractCategoryField;
            }
            set {
                this.contractCategoryField = value;
            }
        }
        
        /// <remarks/>
        public object ContractName {
            get {
                return this.contractNameField;
            }
            set {
                this.contractNameField = value;
            }
        }
        
        /// <remarks/>
        public object ContractNumber {
            get {
                return this.contractNumberField;
            }
            set {
                this.contractNumberField = value;
            }
        }
        
        /// <remarks/>
        public object ContractPeriodType {
            get {
                return this.contractPeriodTypeField;
            }
            set {
                this.contractPeriodTypeField = value;
            }
        }
        
        /// <remarks/>
        public object ContractType {
            get {
                return this.contractTypeField;
            }
            set {
                this.contractTypeField = value;
            }
        }
        
        /// <remarks/>
        public object IsDefaultContract {
            get {
                return this.isDefaultContractField;
            }
            set {
                this.isDefaultContractField = value;
            }
        }
        
        /// <remarks/>
        public object Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        public object EndDate {
            get {
                return this.endDateField;
            }
            set {
                this.endDateField = value;
            }
        }
        
        /// <remarks/>
        public object EstimatedCost {
            get {
                return this.estimatedCostField;
            }
            set {
                this.estimatedCostField = value;
            }
        }
        
        /// <remarks/>
        public object EstimatedHours {
            get {
                return this.estimatedHoursField;
            }
            set {
                this.estimatedHoursField = value;
            }
        }
        
        /// <remarks/>
        public object EstimatedRevenue {
            get {
                return this.estimatedRevenueField;
            }
            set {
                this.estimatedRevenueField = value;
            }
        }
        
        /// <remarks/>
        public object OverageBillingRate {
            get {
                return this.overageBillingRateField;
            }
            set {
                this.overageBillingRateField = value;
            }
        }
        
        /// <remarks/>
        public object SetupFee {
            get {
                return this.setupFeeField;
            }
            set {
                this.setupFeeField = value;
            }
        }
        
        /// <remarks/>
        public object StartDate {
            get {
                return this.startDateField;
            }
            set {
                this.startDateField = value;
            }
        }
        
        /// <remarks/>
        public object Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        /// <remarks/>
        public object TimeReportingRequiresStartAndStopTimes {
            get {
                return this.timeReportingRequiresStartAndStopTimesField;
            }
            set {
                this.timeReportingRequiresStartAndStopTimesField = value;
            }
        }
        
        /// <remarks/>
        public object ServiceLevelAgreementID {
            get {
                return this.serviceLevelAgreementIDField;
            }
            set {
                this.serviceLevelAgreementIDField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_4/")]
    public class Account : Entity {
        
        private object address1Field;
        
        private object address2Field;
        
        private object alternatePhone1Field;
        
        private object alternatePhone2Field;
        
        private object assetValueField;
        
        private object cityField;
        
        private object competitorIDField;
        
        private object countryField;
        
        private object createDateField;
        
        private object faxField;
        
        private object keyAccountIconField;
        
        private object lastActivityDateField;
        
        private object marketSegmentIDField;
        
        private object accountNameField;
        
        private object accountNumberField;
        
        private object ownerResourceIDField;
        
        private object parentAccountIDField;
        
        private object phoneField;
        
        private object postalCodeField;
        
        private object sICCodeField;
        
        private object stateField;
        
        private object stockMarketField;
        
        private object stockSymbolField;
        
        private object territoryIDField;
        
        private object accountTypeField;
        
        private object webAddressField;
        
        /// <remarks/>
        public object Address1 {
            get {
                return this.address1Field;
            }
            set {
                this.address1Field = value;
            }
        }
        
        /// <remarks/>
        public object Address2 {
            get {
                return this.address2Field;
            }
            set {
                this.address2Field = value;
            }
        }
        
        /// <remarks/>
        public object AlternatePhone1 {
            get {
                return this.alternatePhone1Field;
            }
            set {
                this.alternatePhone1Field = value;
            }
        }
        
        /// <remarks/>
        public object AlternatePhone2 {
            get {
                return this.alternatePhone2Field;
            }
            set {
                this.alternatePhone2Field = value;
            }
        }
        
        /// <remarks/>
        public object AssetValue {
            get {
                return this.assetValueField;
            }
            set {
                this.assetValueField = value;
            }
        }
        
        /// <remarks/>
        public object City {
            get {
                return this.cityField;
            }
            set {
                this.cityField = value;
            }
        }
        
        /// <remarks/>
        public object CompetitorID {
            get {
                return this.competitorIDField;
            }
            set {
                this.competitorIDField = value;
            }
        }
        
        /// <remarks/>
        public object Country {
            get {
                return this.countryField;
            }
            set {
                this.countryField = value;
            }
        }
        
        /// <remarks/>
        public object CreateDate {
            get {
                return this.createDateField;
            }
            set {
                this.createDateField = value;
            }
        }
        
        /// <remarks/>
        public object Fax {
            get {
                return this.faxField;
            }
            set {
                this.faxField = value;
            }
        }
        
        /// <remarks/>
        public object KeyAccountIcon {
            get {
                return this.keyAccountIconField;
            }
            set {
                this.keyAccountIconField = value;
            }
        }
        
        /// <remarks/>
        public object LastActivityDate {
            get {
                return this.lastActivityDateField;
            }
            set {
                this.lastActivityDateField = value;
            }
        }
        
        /// <remarks/>
        public object MarketSegmentID {
            get {
                return this.marketSegmentIDField;
            }
            set {
                this.marketSegmentIDField = value;
            }
        }
        
        /// <remarks/>
        public object AccountName {
            get {
                return this.accountNameField;
            }
            set {
                this.accountNameField = value;
            }
        }
        
        /// <remarks/>
        public object AccountNumber {
            get {
                return this.accountNumberField;
            }
            set {
                this.accountNumberField = value;
            }
        }
        
        /// <remarks/>
        public object OwnerResourceID {
            get {
                return this.ownerResourceIDField;
            }
            set {
                this.ownerResourceIDField = value;
            }
        }
        
        /// <remarks/>
        public object ParentAccountID {
            get {
                return this.parentAccountIDField;
            }
            set {
                this.parentAccountIDField = value;
            }
        }
        
        /// <remarks/>
        public object Phone {
            get {
                return this.phoneField;
            }
            set {
                this.phoneField = value;
            }
        }
        
        /// <remarks/>
        public object PostalCode {
            get {
                return this.postalCodeField;
            }
            set {
                this.postalCodeField = value;
            }
        }
        
        /// <remarks/>
        public object SICCode {
            get {
                return this.sICCodeField;
            }
            set {
                this.sICCodeField = value;
            }
        }
        
        /// <remarks/>
        public object State {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        /// <remarks/>
        public object StockMarket {
            get {
                return this.stockMarketField;
            }
            set {
                this.stockMarketField = value;
            }
        }
        
        /// <remarks/>
        public object StockSymbol {
            get {
                return this.stockSymbolField;
            }
            set {
                this.stockSymbolField = value;
            }
        }
        
        /// <remarks/>
        public object TerritoryID {
            get {
                return this.territoryIDField;
            }
            set {
                this.territoryIDField = value;
            }
        }
        
        /// <remarks/>
        public object AccountType {
            get {
                return this.accountTypeField;
            }
            set {
                this.accountTypeField = value;
            }
        }
        
        /// <remarks/>
        public object WebAddress {
            get {
                return this.webAddressField;
            }
            set {
                this.webAddressField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_4/")]
    public class AccountNote : Entity {
        
        private object accountIDField;
        
        private object contactIDField;
        
        private object opportunityIDField;
        
        private object assignedResourceIDField;
        
        private object actionTypeField;
        
        private object startDateTimeField;
        
        private object endDateTimeField;
        
        private object completedDateTimeField;
        
        private object nameField;
        
        private object noteField;
        
        private object lastModifiedDateField;
        
        /// <remarks/>
        public object AccountID {
            get {
                return this.accountIDField;
            }
            set {
                this.accountIDField = value;
            }
        }
        
        /// <remarks/>
        public object ContactID {
            get {
                return this.contactIDField;
            }
            set {
                this.contactIDField = value;
            }
        }
        
        /// <remarks/>
        public object OpportunityID {
            get {
                return this.opportunityIDField;
            }
            set {
                this.opportunityIDField = value;
            }
        }
        
        /// <remarks/>
        public object AssignedResourceID {
            get {
                return this.assignedResourceIDField;
            }
            set {
                this.assignedResourceIDField = value;
            }
        }
        
        /// <remarks/>
        public object ActionType {
            get {
                return this.actionTypeField;
            }
            set {
                this.actionTypeField = value;
            }
        }
        
        /// <remarks/>
        public object StartDateTime {
            get {
                return this.startDateTimeField;
            }
            set {
                this.startDateTimeField = value;
            }
        }
        
        /// <remarks/>
        public object EndDateTime {
            get {
                return this.endDateTimeField;
            }
            set {
                this.endDateTimeField = value;
            }
        }
        
        /// <remarks/>
        public object CompletedDateTime {
            get {
                return this.completedDateTimeField;
            }
            set {
                this.completedDateTimeField = value;
            }
        }
        
        /// <remarks/>
        public object Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public object Note {
            get {
                return this.noteField;
            }
            set {
                this.noteField = value;
            }
        }
        
        /// <remarks/>
        public object LastModifiedDate {
            get {
                return this.lastModifiedDateField;
            }
            set {
                this.lastModifiedDateField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_4/")]
    public class TicketNote : Entity {
        
        private object creatorResourceIDField;
        
        private object descriptionField;
        
        private object lastActivityDateField;
        
        private object noteTypeField;
        
        private object publishField;
        
        private object ticketIDField;
        
        private object titleField;
        
        /// <remarks/>
        public object CreatorResourceID {
            get {
                return this.creatorResourceIDField;
            }
            set {
                this.creatorResourceIDField = value;
            }
        }
        
        /// <remarks/>
        public object Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        public object LastActivityDate {
            get {
                return this.lastActivityDateField;
            }
            set {
                this.lastActivityDateField = value;
            }
        }
        
        /// <remarks/>
        public object NoteType {
            get {
                return this.noteTypeField;
            }
            set {
                this.noteTypeField = value;
            }
        }
        
        /// <remarks/>
        public object Publish {
            get {
                return this.publishField;
            }
            set {
                this.publishField = value;
            }
        }
        
        /// <remarks/>
        public object TicketID {
            get {
                return this.ticketIDField;
            }
            set {
                this.ticketIDField = value;
            }
        }
        
        /// <remarks/>
        public object Title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_4/")]
    public class Contact : Entity {
        
        private object activeField;
        
        private object addressLineField;
        
        private object addressLine1Field;
        
        private object alternatePhoneField;
        
        private object cityField;
        
        private object countryField;
        
        private object createDateField;
        
        private object eMailAddressField;
        
        private object extensionField;
        
        private object faxNumberField;
        
        private object firstNameField;
        
        private object accountIDField;
        
        private object lastNameField;
        
        private object lastActivityDateField;
        
        private object lastModifiedDateField;
        
        private object middleInitialField;
        
        private object mobilePhoneField;
        
        private object noteField;
        
        private object notificationField;
        
        private object phoneField;
        
        private object roomNumberField;
        
        private object stateField;
        
        private object titleField;
        
        private object zipCodeField;
        
        /// <remarks/>
        public object Active {
            get {
                return this.activeField;
            }
            set {
                this.activeField = value;
            }
        }
        
        /// <remarks/>
        public object AddressLine {
            get {
                return this.addressLineField;
            }
            set {
                this.addressLineField = value;
            }
        }
        
        /// <remarks/>
        public object AddressLine1 {
            get {
                return this.addressLine1Field;
            }
            set {
                this.addressLine1Field = value;
            }
        }
        
        /// <remarks/>
        public object AlternatePhone {
            get {
                return this.alternatePhoneField;
            }
            set {
                this.alternatePhoneField = value;
            }
        }
        
        /// <remarks/>
        public object City {
            get {
                return this.cityField;
            }
            set {
                this.cityField = value;
            }
        }
        
        /// <remarks/>
        public object Country {
            get {
                return this.countryField;
            }
            set {
                this.countryField = value;
            }
        }
        
        /// <remarks/>
        public object CreateDate {
            get {
                return this.createDateField;
            }
            set {
                this.createDateField = value;
            }
        }
        
        /// <remarks/>
        public object EMailAddress {
            get {
                return this.eMailAddressField;
            }
            set {
                this.eMailAddressField = value;
            }
        }
        
        /// <remarks/>
        public object Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
        
        /// <remarks/>
        public object FaxNumber {
            get {
                return this.faxNumberField;
            }
            set {
                this.faxNumberField = value;
            }
        }
        
        /// <remarks/>
        public object FirstName {
            get {
                return this.firstNameField;
            }
            set {
                this.firstNameField = value;
            }
        }
        
        /// <remarks/>
        public object AccountID {
            get {
                return this.accountIDField;
            }
            set {
                this.accountIDField = value;
            }
        }
        
        /// <remarks/>
        public object LastName {
            get {
                return this.lastNameField;
            }
            set {
                this.lastNameField = value;
            }
        }
        
        /// <remarks/>
        public object LastActivityDate {
            get {
                return this.lastActivityDateField;
            }
            set {
                this.lastActivityDateField = value;
            }
        }
        
        /// <remarks/>
        public object LastModifiedDate {
            get {
                return this.lastModifiedDateField;
            }
            set {
                this.lastModifiedDateField = value;
            }
        }
        
        /// <remarks/>
        public object MiddleInitial {
            get {
                return this.middleInitialField;
            }
            set {
                this.middleInitialField = value;
            }
        }
        
        /// <remarks/>
        public object MobilePhone {
            get {
                return this.mobilePhoneField;
            }
            set {
                this.mobilePhoneField = value;
            }
        }
        
        /// <remarks/>
        public object Note {
            get {
                return this.noteField;
            }
            set {
                this.noteField = value;
            }
        }
        
        /// <remarks/>
        public object Notification {
            get {
                return this.notificationField;
            }
            set {
                this.notificationField = value;
            }
        }
        
        /// <remarks/>
        public object Phone {
            get {
                return this.phoneField;
            }
            set {
                this.phoneField = value;
            }
        }
        
        /// <remarks/>
        public object RoomNumber {
            get {
                return this.roomNumberField;
            }
            set {
                this.roomNumberField = value;
            }
        }
        
        /// <remarks/>
        public object State {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        /// <remarks/>
        public object Title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        /// <remarks/>
        public object ZipCode {
            get {
                return this.zipCodeField;
            }
            set {
                this.zipCodeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_4/")]
    public class Ticket : Entity {
        
        private object accountIDField;
        
        private object allocationCodeIDField;
        
        private object completedDateField;
        
        private object contactIDField;
        
        private object contractIDField;
        
        private object createDateField;
        
        private object creatorResourceIDField;
        
        private object descriptionField;
        
        private object dueDateTimeField;
        
        private object estimatedHoursField;
        
        private object installedProductIDField;
        
        private object issueTypeField;
        
        private object lastActivityDateField;
        
        private object priorityField;
        
        private object queueIDField;
        
        private object assignedResourceIDField;
        
        private object assignedResourceRoleIDField;
        
        private object sourceField;
        
        private object statusField;
        
        private object subIssueTypeField;
        
        private object ticketNumberField;
        
        private object titleField;
        
        private object firstResponseDateTimeField;
        
        private object resolutionPlanDateTimeField;
        
        private object resolvedDateTimeField;
        
        private object firstResponseDueDateTimeField;
        
        private object resolutionPlanDueDateTimeField;
        
        private object resolvedDueDateTimeField;
        
        private object serviceLevelAgreementIDField;
        
        private object serviceLevelAgreementHasBeenMetField;
        
        /// <remarks/>
        public object AccountID {
            get {
                return this.accountIDField;
            }
            set {
                this.accountIDField = value;
            }
        }
        
        /// <remarks/>
        public object AllocationCodeID {
            get {
                return this.allocationCodeIDField;
            }
            set {
                this.allocationCodeIDField = value;
            }
        }
        
        /// <remarks/>
        public object CompletedDate {
            get {
                return this.completedDateField;
            }
            set {
                this.completedDateField = value;
            }
        }
        
        /// <remarks/>
        public object ContactID {
            get {
                return this.contactIDField;
            }
            set {
                this.contactIDField = value;
            }
        }
        
        /// <remarks/>
        public object ContractID {
            get {
                return this.contractIDField;
            }
            set {
                this.contractIDField = value;
            }
        }
        
        /// <remarks/>
        public object CreateDate {
            get {
                return this.createDateField;
            }
            set {
                this.createDateField = value;
            }
        }
        
        /// <remarks/>
        public object CreatorResourceID {
            get {
                return this.creatorResourceIDField;
            }
            set {
                this.creatorResourceIDField = value;
            }
        }
        
        /// <remarks/>
        public object Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        public object DueDateTime {
            get {
                return this.dueDateTimeField;
            }
            set {
                this.dueDateTimeField = value;
            }
        }
        
        /// <remarks/>
        public object EstimatedHours {
            get {
                return this.estimatedHoursField;
            }
            set {
                this.estimatedHoursField = value;
            }
        }
        
        /// <remarks/>
        public object InstalledProductID {
            get {
                return this.installedProductIDField;
            }
            set {
                this.installedProductIDField = value;
            }
        }
        
        /// <remarks/>
        public object IssueType {
            get {
                return this.issueTypeField;
            }
            set {
                this.issueTypeField = value;
            }
        }
        
        /// <remarks/>
        public object LastActivityDate {
            get {
                return this.lastActivityDateField;
            }
            set {
                this.lastActivityDateField = value;
            }
        }
        
        /// <remarks/>
        public object Priority {
            get {
                return this.priorityField;
            }
            set {
                this.priorityField = value;
            }
        }
        
        /// <remarks/>
        public object QueueID {
            get {
                return this.queueIDField;
            }
            set {
                this.queueIDField = value;
            }
        }
        
        /// <remarks/>
        public object AssignedResourceID {
            get {
                return this.assignedResourceIDField;
            }
            set {
                this.assignedResourceIDField = value;
            }
        }
        
        /// <remarks/>
        public object AssignedResourceRoleID {
            get {
                return this.assignedResourceRoleIDField;
            }
            set {
                this.assignedResourceRoleIDField = value;
            }
        }
        
        /// <remarks/>
        public object Source {
            get {
                return this.sourceField;
            }
            set {
                this.sourceField = value;
            }
        }
        
        /// <remarks/>
        public object Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        /// <remarks/>
        public object SubIssueType {
            get {
                return this.subIssueTypeField;
            }
            set {
                this.subIssueTypeField = value;
            }
        }
        
        /// <remarks/>
        public object TicketNumber {
            get {
                return this.ticketNumberField;
            }
            set {
                this.ticketNumberField = value;
            }
        }
        
        /// <remarks/>
        public object Title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        /// <remarks/>
        public object FirstResponseDateTime {
            get {
                return this.firstResponseDateTimeField;
            }
            set {
                this.firstResponseDateTimeField = value;
            }
        }
        
        /// <remarks/>
        public object ResolutionPlanDateTime {
            get {
                return this.resolutionPlanDateTimeField;
            }
            set {
                this.resolutionPlanDateTimeField = value;
            }
        }
        
        /// <remarks/>
        public object ResolvedDateTime {
            get {
                return this.resolvedDateTimeField;
            }
            set {
                this.resolvedDateTimeField = value;
            }
        }
        
        /// <remarks/>
        public object FirstResponseDueDateTime {
            get {
                return this.firstResponseDueDateTimeField;
            }
            set {
                this.firstResponseDueDateTimeField = value;
            }
        }
        
        /// <remarks/>
        public object ResolutionPlanDueDateTime {
            get {
                return this.resolutionPlanDueDateTimeField;
            }
            set {
                this.resolutionPlanDueDateTimeField = value;
            }
        }
        
        /// <remarks/>
        public object ResolvedDueDateTime {
            get {
                return this.resolvedDueDateTimeField;
            }
            set {
                this.resolvedDueDateTimeField = value;
            }
        }
        
        /// <remarks/>
        public object ServiceLevelAgreementID {
            get {
                return this.serviceLevelAgreementIDField;
            }
            set {
                this.serviceLevelAgreementIDField = value;
            }
        }
        
        /// <remarks/>
        public object ServiceLevelAgreementHasBeenMet {
            get {
                return this.serviceLevelAgreementHasBeenMetField;
            }
            set {
                this.serviceLevelAgreementHasBeenMetField = value;
            }
        }
    }
}

#pragma warning restore 1591
