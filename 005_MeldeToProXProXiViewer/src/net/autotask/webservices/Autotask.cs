namespace MeldeTo.ProX.ProXiViewer.net.autotask.webservices {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_4/")]
    public partial class ContractService : Entity {
        
        private object contractIDField;
        
        private object serviceIDField;
        
        private object unitPriceField;
        
        private object adjustedPriceField;
        
        public object ContractID {
            get {
                return this.contractIDField;
            }
            set {
                this.contractIDField = value;
            }
        }
        
        public object ServiceID {
            get {
                return this.serviceIDField;
            }
            set {
                this.serviceIDField = value;
            }
        }
        
        public object UnitPrice {
            get {
                return this.unitPriceField;
            }
            set {
                this.unitPriceField = value;
            }
        }
        
        public object AdjustedPrice {
            get {
                return this.adjustedPriceField;
            }
            set {
                this.adjustedPriceField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_4/")]
    public partial class ContractServiceBundle : Entity {
        
        private object contractIDField;
        
        private object serviceBundleIDField;
        
        private object unitPriceField;
        
        private object adjustedPriceField;
        
        public object ContractID {
            get {
                return this.contractIDField;
            }
            set {
                this.contractIDField = value;
            }
        }
        
        public object ServiceBundleID {
            get {
                return this.serviceBundleIDField;
            }
            set {
                this.serviceBundleIDField = value;
            }
        }
        
        public object UnitPrice {
            get {
                return this.unitPriceField;
            }
            set {
                this.unitPriceField = value;
            }
        }
        
        public object AdjustedPrice {
            get {
                return this.adjustedPriceField;
            }
            set {
                this.adjustedPriceField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_4/")]
    public partial class ContractNote : Entity {
        
        private object contractIDField;
        
        private object creatorResourceIDField;
        
        private object lastActivityDateField;
        
        private object titleField;
        
        private object descriptionField;
        
        public object ContractID {
            get {
                return this.contractIDField;
            }
            set {
                this.contractIDField = value;
            }
        }
        
        public object CreatorResourceID {
            get {
                return this.creatorResourceIDField;
            }
            set {
                this.creatorResourceIDField = value;
            }
        }
        
        public object LastActivityDate {
            get {
                return this.lastActivityDateField;
            }
            set {
                this.lastActivityDateField = value;
            }
        }
        
        public object Title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        public object Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_4/")]
    public partial class ContractMilestone : Entity {
        
        private object createDateField;
        
        private object creatorResourceIDField;
        
        private object statusField;
        
        private object dateDueField;
        
        private object amountField;
        
        private object titleField;
        
        private object descriptionField;
        
        private object contractIDField;
        
        private object isInitialPaymentField;
        
        private object allocationCodeIDField;
        
        public object CreateDate {
            get {
                return this.createDateField;
            }
            set {
                this.createDateField = value;
            }
        }
        
        public object CreatorResourceID {
            get {
                return this.creatorResourceIDField;
            }
            set {
                this.creatorResourceIDField = value;
            }
        }
        
        public object Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        public object DateDue {
            get {
                return this.dateDueField;
            }
            set {
                this.dateDueField = value;
            }
        }
        
        public object Amount {
            get {
                return this.amountField;
            }
            set {
                this.amountField = value;
            }
        }
        
        public object Title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        public object Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        public object ContractID {
            get {
                return this.contractIDField;
            }
            set {
                this.contractIDField = value;
            }
        }
        
        public object IsInitialPayment {
            get {
                return this.isInitialPaymentField;
            }
            set {
                this.isInitialPaymentField = value;
            }
        }
        
        public object AllocationCodeID {
            get {
                return this.allocationCodeIDField;
            }
            set {
                this.allocationCodeIDField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_4/")]
    public partial class ContractRate : Entity {
        
        private object roleIDField;
        
        private object contractIDField;
        
        private object contractHourlyRateField;
        
        public object RoleID {
            get {
                return this.roleIDField;
            }
            set {
                this.roleIDField = value;
            }
        }
        
        public object ContractID {
            get {
                return this.contractIDField;
            }
            set {
                this.contractIDField = value;
            }
        }
        
        public object ContractHourlyRate {
            get {
                return this.contractHourlyRateField;
            }
            set {
                this.contractHourlyRateField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_4/")]
    public partial class ContractFactor : Entity {
        
        private object roleIDField;
        
        private object contractIDField;
        
        private object blockHourFactorField;
        
        public object RoleID {
            get {
                return this.roleIDField;
            }
            set {
                this.roleIDField = value;
            }
        }
        
        public object ContractID {
            get {
                return this.contractIDField;
            }
            set {
                this.contractIDField = value;
            }
        }
        
        public object BlockHourFactor {
            get {
                return this.blockHourFactorField;
            }
            set {
                this.blockHourFactorField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_4/")]
    public partial class ContractBlock : Entity {
        
        private object contractIDField;
        
        private object isPaidField;
        
        private object datePurchasedField;
        
        private object startDateField;
        
        private object endDateField;
        
        private object hoursField;
        
        private object hourlyRateField;
        
        private object invoiceNumberField;
        
        private object paymentNumberField;

        private object paymentTypeField;
        
        private object hoursApprovedField;
        
        public object ContractID {
            get {
                return this.contractIDField;
            }
            set {
                this.contractIDField = value;
            }
        }
        
        public object IsPaid {
            get {
                return this.isPaidField;
            }
            set {
                this.isPaidField = value;
            }
        }
        
        public object DatePurchased {
            get {
                return this.datePurchasedField;
            }
            set {
                this.datePurchasedField = value;
            }
        }
        
        public object StartDate {
            get {
                return this.startDateField;
            }
            set {
                this.startDateField = value;
            }
        }
        
        public object EndDate {
            get {
                return this.endDateField;
            }
            set {
                this.endDateField = value;
            }
        }
        
        public object Hours {
            get {
                return this.hoursField;
            }
            set {
                this.hoursField = value;
            }
        }
        
        public object HourlyRate {
            get {
                return this.hourlyRateField;
            }
            set {
                this.hourlyRateField = value;
            }
        }
        
        public object InvoiceNumber {
            get {
                return this.invoiceNumberField;
            }
            set {
                this.invoiceNumberField = value;
            }
        }
        
        public object PaymentNumber {
            get {
                return this.paymentNumberField;
            }
            set {
                this.paymentNumberField = value;
            }
        }

        public object PaymentType {
            get {
                return this.paymentTypeField;
            }
            set {
                this.paymentTypeField = value;
            }
        }

        public object HoursApproved {
            get {
                return this.hoursApprovedField;
            }
            set {
                this.hoursApprovedField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_4/")]
    public partial class ContractRetainer : Entity {
        
        private object contractIDField;
        
        private object statusField;
        
        private object isPaidField;
        
        private object datePurchasedField;
        
        private object datePaidField;
        
        private object startDateField;
        
        private object endDateField;
        
        private object amountField;
        
        private object invoiceNumberField;
        
        private object paymentNumberField;
        
        private object paymentIDField;
        
        private object overrideHourlyRateField;
        
        private object amountApprovedField;
        
        public object ContractID {
            get {
                return this.contractIDField;
            }
            set {
                this.contractIDField = value;
            }
        }
        
        public object Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        public object IsPaid {
            get {
                return this.isPaidField;
            }
            set {
                this.isPaidField = value;
            }
        }
        
        public object DatePurchased {
            get {
                return this.datePurchasedField;
            }
            set {
                this.datePurchasedField = value;
            }
        }
        
        public object DatePaid {
            get {
                return this.datePaidField;
            }
            set {
                this.datePaidField = value;
            }
        }
        
        public object StartDate {
            get {
                return this.startDateField;
            }
            set {
                this.startDateField = value;
            }
        }
        
        public object EndDate {
            get {
                return this.endDateField;
            }
            set {
                this.endDateField = value;
            }
        }
        
        public object Amount {
            get {
                return this.amountField;
            }
            set {
                this.amountField = value;
            }
        }
        
        public object InvoiceNumber {
            get {
                return this.invoiceNumberField;
            }
            set {
                this.invoiceNumberField = value;
            }
        }
        
        public object PaymentNumber {
            get {
                return this.paymentNumberField;
            }
            set {
                this.paymentNumberField = value;
            }
        }
        
        public object paymentID {
            get {
                return this.paymentIDField;
            }
            set {
                this.paymentIDField = value;
            }
        }
        
        public object OverrideHourlyRate {
            get {
                return this.overrideHourlyRateField;
            }
            set {
                this.overrideHourlyRateField = value;
            }
        }
        
        public object AmountApproved {
            get {
                return this.amountApprovedField;
            }
            set {
                this.amountApprovedField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_4/")]
    public partial class ContractServiceBundleAdjustment : Entity {
        
        private object contractIDField;
        
        private object serviceBundleIDField;
        
        private object effectiveDateField;
        
        private object unitChangeField;
        
        private object adjustedUnitPriceField;
        
        public object ContractID {
            get {
                return this.contractIDField;
            }
            set {
                this.contractIDField = value;
            }
        }
        
        public object ServiceBundleID {
            get {
                return this.serviceBundleIDField;
            }
            set {
                this.serviceBundleIDField = value;
            }
        }
        
        public object EffectiveDate {
            get {
                return this.effectiveDateField;
            }
            set {
                this.effectiveDateField = value;
            }
        }
        
        public object UnitChange {
            get {
                return this.unitChangeField;
            }
            set {
                this.unitChangeField = value;
            }
        }
        
        public object AdjustedUnitPrice {
            get {
                return this.adjustedUnitPriceField;
            }
            set {
                this.adjustedUnitPriceField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_4/")]
    public partial class ContractServiceAdjustment : Entity {
        
        private object contractIDField;
        
        private object serviceIDField;
        
        private object effectiveDateField;
        
        private object unitChangeField;
        
        private object adjustedUnitPriceField;
        
        public object ContractID {
            get {
                return this.contractIDField;
            }
            set {
                this.contractIDField = value;
            }
        }
        
        public object ServiceID {
            get {
                return this.serviceIDField;
            }
            set {
                this.serviceIDField = value;
            }
        }
        
        public object EffectiveDate {
            get {
                return this.effectiveDateField;
            }
            set {
                this.effectiveDateField = value;
            }
        }
        
        public object UnitChange {
            get {
                return this.unitChangeField;
            }
            set {
                this.unitChangeField = value;
            }
        }
        
        public object AdjustedUnitPrice {
            get {
                return this.adjustedUnitPriceField;
            }
            set {
                this.adjustedUnitPriceField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_4/")]
    public partial class ContractServiceUnit : Entity {
        
        private object contractIDField;
        
        private object serviceIDField;
        
        private object startDateField;
        
        private object endDateField;
        
        private object unitsField;
        
        private object priceField;
        
        private object costField;
        
        private object vendorAccountIDField;
        
        private object approveAndPostDateField;
        
        public object ContractID {
            get {
                return this.contractIDField;
            }
            set {
                this.contractIDField = value;
            }
        }
        
        public object ServiceID {
            get {
                return this.serviceIDField;
            }
            set {
                this.serviceIDField = value;
            }
        }
        
        public object StartDate {
            get {
                return this.startDateField;
            }
            set {
                this.startDateField = value;
            }
        }
        
        public object EndDate {
            get {
                return this.endDateField;
            }
            set {
                this.endDateField = value;
            }
        }
        
        public object Units {
            get {
                return this.unitsField;
            }
            set {
                this.unitsField = value;
            }
        }
        
        public object Price {
            get {
                return this.priceField;
            }
            set {
                this.priceField = value;
            }
        }
        
        public object Cost {
            get {
                return this.costField;
            }
            set {
                this.costField = value;
            }
        }
        
        public object VendorAccountID {
            get {
                return this.vendorAccountIDField;
            }
            set {
                this.vendorAccountIDField = value;
            }
        }
        
        public object ApproveAndPostDate {
            get {
                return this.approveAndPostDateField;
            }
            set {
                this.approveAndPostDateField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_4/")]
    public partial class ContractServiceBundleUnit : Entity {
        
        private object contractIDField;
        
        private object serviceBundleIDField;
        
        private object startDateField;
        
        private object endDateField;
        
        private object unitsField;
        
        private object priceField;
        
        private object costField;
        
        private object approveAndPostDateField;
        
        public object ContractID {
            get {
                return this.contractIDField;
            }
            set {
                this.contractIDField = value;
            }
        }
        
        public object ServiceBundleID {
            get {
                return this.serviceBundleIDField;
            }
            set {
                this.serviceBundleIDField = value;
            }
        }
        
        public object StartDate {
            get {
                return this.startDateField;
            }
            set {
                this.startDateField = value;
            }
        }
        
        public object EndDate {
            get {
                return this.endDateField;
            }
            set {
                this.endDateField = value;
            }
        }
        
        public object Units {
            get {
                return this.unitsField;
            }
            set {
                this.unitsField = value;
            }
        }
        
        public object Price {
            get {
                return this.priceField;
            }
            set {
                this.priceField = value;
            }
        }
        
        public object Cost {
            get {
                return this.costField;
            }
            set {
                this.costField = value;
            }
        }
        
        public object ApproveAndPostDate {
            get {
                return this.approveAndPostDateField;
            }
            set {
                this.approveAndPostDateField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_4/")]
    public partial class Opportunity : Entity {
        
        private object accountIDField;
        
        private object advancedField1Field;
        
        private object advancedField2Field;
        
        private object advancedField3Field;
        
        private object advancedField4Field;
        
        private object advancedField5Field;
        
        private object amountField;
        
        private object barriersField;
        
        private object contactIDField;
        
        private object costField;
        
        private object createDateField;
        
        private object helpNeededField;
        
        private object leadReferralField;
        
        private object marketField;
        
        private object nextStepField;
        
        private object ownerResourceIDField;
        
        private object probabilityField;
        
        private object productIDField;
        
        private object projectedCloseDateField;
        
        private object projectedLiveDateField;
        
        private object promotionNameField;
        
        private object revenueSpreadField;
        
        private object revenueSpreadUnitField;
        
        private object stageField;
        
        private object statusField;
        
        private object throughDateField;
        
        private object titleField;
        
        private object useQuoteTotalsField;
        
        public object AccountID {
            get {
                return this.accountIDField;
            }
            set {
                this.accountIDField = value;
            }
        }
        
        public object AdvancedField1 {
            get {
                return this.advancedField1Field;
            }
            set {
                this.advancedField1Field = value;
            }
        }
        
        public object AdvancedField2 {
            get {
                return this.advancedField2Field;
            }
            set {
                this.advancedField2Field = value;
            }
        }
        
        public object AdvancedField3 {
            get {
                return this.advancedField3Field;
            }
            set {
                this.advancedField3Field = value;
            }
        }
        
        public object AdvancedField4 {
            get {
                return this.advancedField4Field;
            }
            set {
                this.advancedField4Field = value;
            }
        }
        
        public object AdvancedField5 {
            get {
                return this.advancedField5Field;
            }
            set {
                this.advancedField5Field = value;
            }
        }
        
        public object Amount {
            get {
                return this.amountField;
            }
            set {
                this.amountField = value;
            }
        }
        
        public object Barriers {
            get {
                return this.barriersField;
            }
            set {
                this.barriersField = value;
            }
        }
        
        public object ContactID {
            get {
                return this.contactIDField;
            }
            set {
                this.contactIDField = value;
            }
        }
        
        public object Cost {
            get {
                return this.costField;
            }
            set {
                this.costField = value;
            }
        }
        
        public object CreateDate {
            get {
                return this.createDateField;
            }
            set {
                this.createDateField = value;
            }
        }
        
        public object HelpNeeded {
            get {
                return this.helpNeededField;
            }
            set {
                this.helpNeededField = value;
            }
        }
        
        public object LeadReferral {
            get {
                return this.leadReferralField;
            }
            set {
                this.leadReferralField = value;
            }
        }
        
        public object Market {
            get {
                return this.marketField;
            }
            set {
                this.marketField = value;
            }
        }
        
        public object NextStep {
            get {
                return this.nextStepField;
            }
            set {
                this.nextStepField = value;
            }
        }
        
        public object OwnerResourceID {
            get {
                return this.ownerResourceIDField;
            }
            set {
                this.ownerResourceIDField = value;
            }
        }
        
        public object Probability {
            get {
                return this.probabilityField;
            }
            set {
                this.probabilityField = value;
            }
        }
        
        public object ProductID {
            get {
                return this.productIDField;
            }
            set {
                this.productIDField = value;
            }
        }
        
        public object ProjectedCloseDate {
            get {
                return this.projectedCloseDateField;
            }
            set {
                this.projectedCloseDateField = value;
            }
        }
        
        public object ProjectedLiveDate {
            get {
                return this.projectedLiveDateField;
            }
            set {
                this.projectedLiveDateField = value;
            }
        }
        
        public object PromotionName {
            get {
                return this.promotionNameField;
            }
            set {
                this.promotionNameField = value;
            }
        }
        
        public object RevenueSpread {
            get {
                return this.revenueSpreadField;
            }
            set {
                this.revenueSpreadField = value;
            }
        }
        
        public object RevenueSpreadUnit {
            get {
                return this.revenueSpreadUnitField;
            }
            set {
                this.revenueSpreadUnitField = value;
            }
        }
        
        public object Stage {
            get {
                return this.stageField;
            }
            set {
                this.stageField = value;
            }
        }
        
        public object Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        public object ThroughDate {
            get {
                return this.throughDateField;
            }
            set {
                this.throughDateField = value;
            }
        }
        
        public object Title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        public object UseQuoteTotals {
            get {
                return this.useQuoteTotalsField;
            }
            set {
                this.useQuoteTotalsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_4/")]
    public partial class InventoryLocation : Entity {
        
        private object locationNameField;
        
        private object activeField;
        
        public object LocationName {
            get {
                return this.locationNameField;
            }
            set {
                this.locationNameField = value;
            }
        }
        
        public object Active {
            get {
                return this.activeField;
            }
            set {
                this.activeField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_4/")]
    public partial class InventoryItem : Entity {
        
        private object productIDField;
        
        private object inventoryLocationIDField;
        
        private object quantityOnHandField;
        
        private object quantityMinimumField;
        
        private object quantityMaximumField;
        
        private object referenceNumberField;
        
        private object binField;
        
        private object onOrderField;
        
        private object backOrderField;
        
        public object ProductID {
            get {
                return this.productIDField;
            }
            set {
                this.productIDField = value;
            }
        }
        
        public object InventoryLocationID {
            get {
                return this.inventoryLocationIDField;
            }
            set {
                this.inventoryLocationIDField = value;
            }
        }
        
        public object QuantityOnHand {
            get {
                return this.quantityOnHandField;
            }
            set {
                this.quantityOnHandField = value;
            }
        }
        
        public object QuantityMinimum {
            get {
                return this.quantityMinimumField;
            }
            set {
                this.quantityMinimumField = value;
            }
        }
        
        public object QuantityMaximum {
            get {
                return this.quantityMaximumField;
            }
            set {
                this.quantityMaximumField = value;
            }
        }
        
        public object ReferenceNumber {
            get {
                return this.referenceNumberField;
            }
            set {
                this.referenceNumberField = value;
            }
        }
        
        public object Bin {
            get {
                return this.binField;
            }
            set {
                this.binField = value;
            }
        }
        
        public object OnOrder {
            get {
                return this.onOrderField;
            }
            set {
                this.onOrderField = value;
            }
        }
        
        public object BackOrder {
            get {
                return this.backOrderField;
            }
            set {
                this.backOrderField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_4/")]
    public partial class InventoryItemSerialNumber : Entity {
        
        private object inventoryItemIDField;
        
        private object serialNumberField;
        
        public object InventoryItemID {
            get {
                return this.inventoryItemIDField;
            }
            set {
                this.inventoryItemIDField = value;
            }
        }
        
        public object SerialNumber {
            get {
                return this.serialNumberField;
            }
            set {
                this.serialNumberField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_4/")]
    public partial class InventoryTransfer : Entity {
        
        private object productIDField;
        
        private object fromLocationIDField;
        
        private object toLocationIDField;
        
        private object quantityTransferredField;
        
        private object transferByResourceIDField;
        
        private object transferDateField;
        
        private object notesField;
        
        private object serialNumberField;
        
        public object ProductID {
            get {
                return this.productIDField;
            }
            set {
                this.productIDField = value;
            }
        }
        
        public object FromLocationID {
            get {
                return this.fromLocationIDField;
            }
            set {
                this.fromLocationIDField = value;
            }
        }
        
        public object ToLocationID {
            get {
                return this.toLocationIDField;
            }
            set {
                this.toLocationIDField = value;
            }
        }
        
        public object QuantityTransferred {
            get {
                return this.quantityTransferredField;
            }
            set {
                this.quantityTransferredField = value;
            }
        }
        
        public object TransferByResourceID {
            get {
                return this.transferByResourceIDField;
            }
            set {
                this.transferByResourceIDField = value;
            }
        }
        
        public object TransferDate {
            get {
                return this.transferDateField;
            }
            set {
                this.transferDateField = value;
            }
        }
        
        public object Notes {
            get {
                return this.notesField;
            }
            set {
                this.notesField = value;
            }
        }
        
        public object SerialNumber {
            get {
                return this.serialNumberField;
            }
            set {
                this.serialNumberField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_4/")]
    public partial class PurchaseOrderReceive : Entity {
        
        private object purchaseOrderItemIDField;
        
        private object quantityPreviouslyReceivedField;
        
        private object quantityNowReceivingField;
        
        private object receiveDateField;
        
        private object quantityBackOrderedField;
        
        private object receivedByResourceIDField;
        
        private object serialNumberField;
        
        public object PurchaseOrderItemID {
            get {
                return this.purchaseOrderItemIDField;
            }
            set {
                this.purchaseOrderItemIDField = value;
            }
        }
        
        public object QuantityPreviouslyReceived {
            get {
                return this.quantityPreviouslyReceivedField;
            }
            set {
                this.quantityPreviouslyReceivedField = value;
            }
        }
        
        public object QuantityNowReceiving {
            get {
                return this.quantityNowReceivingField;
            }
            set {
                this.quantityNowReceivingField = value;
            }
        }
        
        public object ReceiveDate {
            get {
                return this.receiveDateField;
            }
            set {
                this.receiveDateField = value;
            }
        }
        
        public object QuantityBackOrdered {
            get {
                return this.quantityBackOrderedField;
            }
            set {
                this.quantityBackOrderedField = value;
            }
        }
        
        public object ReceivedByResourceID {
            get {
                return this.receivedByResourceIDField;
            }
            set {
                this.receivedByResourceIDField = value;
            }
        }
        
        public object SerialNumber {
            get {
                return this.serialNumberField;
            }
            set {
                this.serialNumberField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3074")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_4/")]
    public partial class PurchaseOrder : Entity {
        
        private object vendorIDField;
        
        private object statusField;
        
        private object creatorResourceIDField;
        
        private object createDateTimeField;
        
        private object submitDateTimeField;
        
        private object cancelDateTimeField;
        
        private object shipToNameField;
        
        private object shipToAddress1Field;
        
        private object shipToAddress2Field;
        
        private object shipToCityField;
        
        private object shipToStateField;
        
        private object shipToPostalCodeField;
        
        private object generalMemoField;
        
        private object phoneField;
        
        private object faxField;
        
        private object vendorInvoiceNumberField;
        
        private object externalPONumberField;
        
        private object purchaseForAccountIDField;
        
        private object shippingTypeField;
        
        private object shippingDateField;
        
        private object freightField;
        
        private object taxGroupField;

        private object paymentTermField;
        
        public object VendorID {
            get {
                return this.vendorIDField;
            }
            set {
                this.vendorIDField = value;
            }
        }
        
        public object Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        public object CreatorResourceID {
            get {
                return this.creatorResourceIDField;
            }
            set {
                this.creatorResourceIDField = value;
            }
        }
        
        public object CreateDateTime {
            get {
                return this.createDateTimeField;
            }
            set {
                this.createDateTimeField = value;
            }
        }
        
        public object SubmitDateTime {
            get {
                return this.submitDateTimeField;
            }
            set {
                this.submitDateTimeField = value;
            }
        }
        
        public object CancelDateTime {
            get {
                return this.cancelDateTimeField;
            }
            set {
                this.cancelDateTimeField = value;
            }
        }
        
        public object ShipToName {
            get {
                return this.shipToNameField;
            }
            set {
                this.shipToNameField = value;
            }
        }
        
        public object ShipToAddress1 {
            get {
                return this.shipToAddress1Field;
            }
            set {
                this.shipToAddress1Field = value;
            }
        }
        
        public object ShipToAddress2 {
            get {
                return this.shipToAddress2Field;
            }
            set {
                this.shipToAddress2Field = value;
            }
        }
        
        public object ShipToCity {
            get {
                return this.shipToCityField;
            }
            set {
                this.shipToCityField = value;
            }
        }
        
        public object ShipToState {
            get {
                return this.shipToStateField;
            }
            set {
                this.shipToStateField = value;
            }
        }
        
        public object ShipToPostalCode {
            get {
                return this.shipToPostalCodeField;
            }
            set {
                this.shipToPostalCodeField = value;
            }
        }
        
        public object GeneralMemo {
            get {
                return this.generalMemoField;
            }
            set {
                this.generalMemoField = value;
            }
        }
        
        public object Phone {
            get {
                return this.phoneField;
            }
            set {
                this.phoneField = value;
            }
        }
        
        public object Fax {
            get {
                return this.faxField;
            }
            set {
                this.faxField = value;
            }
        }
        
        public object VendorInvoiceNumber {
            get {
                return this.vendorInvoiceNumberField;
            }
            set {
                this.vendorInvoiceNumberField = value;
            }
        }
        
        public object ExternalPONumber {
            get {
                return this.externalPONumberField;
            }
            set {
                this.externalPONumberField = value;
            }
        }
        
        public object PurchaseForAccountID {
            get {
                return this.purchaseForAccountIDField;
            }
            set {
                this.purchaseForAccountIDField = value;
            }
        }
        
        public object ShippingType {
            get {
                return this.shippingTypeField;
            }
            set {
                this.shippingTypeField = value;
            }
        }
        
        public object ShippingDate {
            get {
                return this.shippingDateField;
            }
            set {
                this.shippingDateField = value;
            }
        }
        
        public object Freight {
            get {
                return this.freightField;
            }
            set {
                this.freightField = value;
            }
        }
        
        public object TaxGroup {
            get {
                return this.taxGroupField;
            }
            set {
                this.taxGroupField = value;
            }
        }

        public object PaymentTerm {
            get {
                return this.paymentTermField;
            }
            set {
                this.paymentTermField = value;
            }
        }
    }
}
