namespace CCPInterface.ProPayAPI {
    
    
    #pragma warning disable 1591

    /// <summary>
    /// Handler signature for completion of the supported-processors query; the second argument
    /// carries the outcome and the first is the object that raised the event.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void SupportedPaymentProcessorsCompletedEventHandler(object sender, SupportedPaymentProcessorsCompletedEventArgs e);
    
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these members, and DesignerCategory("code")
    /// makes the designer open the class as code.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SupportedPaymentProcessorsCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        /// <summary>
        /// Raw outputs of the call. Element 0 is what Result returns, so the array must hold at
        /// least one element whenever the call finished without error.
        /// </summary>
        private object[] results;
        
        /// <summary>
        /// The error, the cancellation flag and the caller's state go to the base class, which
        /// exposes them as Error, Cancelled and UserState. UserState lets a handler tell apart
        /// several calls of the same operation started at once.
        /// </summary>
        internal SupportedPaymentProcessorsCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// The type it casts to declares no members, so even on success this yields an object with
        /// no data from the response.
        /// </summary>
        public SupportedPaymentProcessorsResult Result {
            get {
                // Throws TargetInvocationException wrapping Error when the call failed, or
                // InvalidOperationException when it was cancelled. A failed call therefore never
                // reaches the indexing below, where a null array would throw
                // NullReferenceException.
                this.RaiseExceptionIfNecessary();
                // An explicit reference cast: a null element gives null rather than an exception,
                // while an element of another type throws InvalidCastException.
                return ((SupportedPaymentProcessorsResult)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler signature for completion of the query for the fields a processor supports.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void SupportedProcessorFieldsCompletedEventHandler(object sender, SupportedProcessorFieldsCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SupportedProcessorFieldsCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        /// <summary>
        /// Filled once by the constructor and never replaced, so Result reads the same element each
        /// time it is called.
        /// </summary>
        private object[] results;
        
        internal SupportedProcessorFieldsCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Reading this on a failed or cancelled call throws instead of returning null, so a
        /// handler that must not throw should check Error and Cancelled before touching it.
        /// </summary>
        public SupportedProcessorFieldsResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SupportedProcessorFieldsResult)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler signature for completion of payer creation.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void CreatePayerCompletedEventHandler(object sender, CreatePayerCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CreatePayerCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal CreatePayerCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// A refused request still arrives as a normal response, so Error stays null and the
        /// refusal shows only in RequestResult; check it before using ExternalAccountID.
        /// </summary>
        public CreateAccountInformationResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((CreateAccountInformationResult)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler signature for completion of payer creation with data supplied up front.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void CreatePayerWithDataCompletedEventHandler(object sender, CreatePayerWithDataCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CreatePayerWithDataCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal CreatePayerWithDataCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Same response type as plain payer creation, so one reader of RequestResult and
        /// ExternalAccountID serves both operations.
        /// </summary>
        public CreateAccountInformationResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((CreateAccountInformationResult)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler signature for completion of auth token creation.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void CreateAuthTokenCompletedEventHandler(object sender, CreateAuthTokenCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CreateAuthTokenCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal CreateAuthTokenCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// CreateAuthTokenResult has no members, so no token value can be read from this property.
        /// </summary>
        public CreateAuthTokenResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((CreateAuthTokenResult)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler signature for completion of revoking one auth token.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void RevokeAuthTokenCompletedEventHandler(object sender, RevokeAuthTokenCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RevokeAuthTokenCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal RevokeAuthTokenCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// The type name and the property name coincide here; in the declaration and in the cast C#
        /// looks only for types, so both bind to the contract class Result.
        /// </summary>
        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                // The operation returns the bare Result contract rather than a BaseContract
                // subclass, so the outcome is read directly as ResultCode, not through
                // RequestResult.
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler signature for completion of revoking every auth token of the biller.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void RevokeAllAuthTokensCompletedEventHandler(object sender, RevokeAllAuthTokensCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RevokeAllAuthTokensCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal RevokeAllAuthTokensCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Like the single-token revoke, this reports only a code and a message, with no other
        /// payload.
        /// </summary>
        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler signature for completion of user creation.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void CreateUserCompletedEventHandler(object sender, CreateUserCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CreateUserCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal CreateUserCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// CreateUserResult declares no members, so nothing beyond success or failure of the call
        /// can be read from it.
        /// </summary>
        public CreateUserResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((CreateUserResult)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler signature for completion of a payer edit.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void EditPayerCompletedEventHandler(object sender, EditPayerCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class EditPayerCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal EditPayerCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// A bare Result: an empty ResultCode or a null return means the response held no outcome
        /// element.
        /// </summary>
        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler signature for completion of the second payer-edit operation.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void EditPayerV2CompletedEventHandler(object sender, EditPayerV2CompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class EditPayerV2CompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal EditPayerV2CompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Reports through the same Result contract as EditPayer, so handlers for the two can share
        /// their outcome checks.
        /// </summary>
        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler signature for completion of payer deletion.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void DeletePayerCompletedEventHandler(object sender, DeletePayerCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DeletePayerCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal DeletePayerCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Only a code and a message come back; the deleted payer's data is not echoed in the
        /// response.
        /// </summary>
        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler signature for completion of adding a payment method, the call that takes a
    /// PaymentMethodAdd.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void CreatePaymentMethodCompletedEventHandler(object sender, CreatePaymentMethodCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CreatePaymentMethodCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal CreatePaymentMethodCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// The response carries PaymentMethodId next to RequestResult. A refused request also
        /// deserializes normally, so read the identifier only after RequestResult reports success.
        /// </summary>
        public CreatePaymentMethodResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((CreatePaymentMethodResult)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler signature for completion of editing a stored payment method.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void EditPaymentMethodCompletedEventHandler(object sender, EditPaymentMethodCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class EditPaymentMethodCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal EditPaymentMethodCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Outcome only, as a bare Result; the edited method is not returned.
        /// </summary>
        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler signature for completion of changing a payment method's priority.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void EditPaymentMethodPriorityCompletedEventHandler(object sender, EditPaymentMethodPriorityCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class EditPaymentMethodPriorityCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal EditPaymentMethodPriorityCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Same bare Result as the other edit operations; the new order is not returned.
        /// </summary>
        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler signature for completion of deleting a stored payment method.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void DeletePaymentMethodCompletedEventHandler(object sender, DeletePaymentMethodCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DeletePaymentMethodCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal DeletePaymentMethodCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// A bare Result, read through ResultCode and ResultMessage rather than RequestResult.
        /// </summary>
        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler signature for completion of the temporary-token request for a payer edit.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void GetTempTokensForPayerEditCompletedEventHandler(object sender, GetTempTokensForPayerEditCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetTempTokensForPayerEditCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal GetTempTokensForPayerEditCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// TempTokensForPayerEditResult has no members, so any tokens in the response are dropped
        /// during deserialization.
        /// </summary>
        public TempTokensForPayerEditResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((TempTokensForPayerEditResult)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler signature for completion of the single temporary-token request.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void GetTempTokenCompletedEventHandler(object sender, GetTempTokenCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetTempTokenCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal GetTempTokenCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// TempTokenResult is likewise memberless, so this returns an object that holds no token.
        /// </summary>
        public TempTokenResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((TempTokenResult)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler signature for completion of reading one payer's payment method.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void GetPayerPaymentMethodCompletedEventHandler(object sender, GetPayerPaymentMethodCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetPayerPaymentMethodCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal GetPayerPaymentMethodCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Though the operation name is singular, its response is the array-based
        /// PaymentMethodsResult, so a handler checks that PaymentMethods is neither null nor empty
        /// before reading element 0.
        /// </summary>
        public PaymentMethodsResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((PaymentMethodsResult)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler signature for completion of reading all of a payer's payment methods.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void GetAllPayerPaymentMethodsCompletedEventHandler(object sender, GetAllPayerPaymentMethodsCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetAllPayerPaymentMethodsCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal GetAllPayerPaymentMethodsCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Each element is a PaymentMethodInformation and carries only the masked number, the name,
        /// the expiry and the billing address.
        /// </summary>
        public PaymentMethodsResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((PaymentMethodsResult)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler signature for completion of the payer list query.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void GetPayersCompletedEventHandler(object sender, GetPayersCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetPayersCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal GetPayersCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// GetPayersResult declares no members, so the list of payers cannot be read through this
        /// property.
        /// </summary>
        public GetPayersResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((GetPayersResult)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler signature for completion of the plain payment call.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void ProcessPaymentCompletedEventHandler(object sender, ProcessPaymentCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ProcessPaymentCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal ProcessPaymentCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Unlike the payment-method transactions further down, this response type declares no
        /// members, so no transaction identifier can be read from it.
        /// </summary>
        public ProcessPaymentResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ProcessPaymentResult)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler signature for completion of authorizing a transaction on a stored payment method.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void AuthorizePaymentMethodTransactionCompletedEventHandler(object sender, AuthorizePaymentMethodTransactionCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class AuthorizePaymentMethodTransactionCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal AuthorizePaymentMethodTransactionCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// The authorization code and transaction identifier sit under Result.Transaction, which
        /// stays null when the response has no Transaction element. Check RequestResult, then null,
        /// before reading them.
        /// </summary>
        public TransactionResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((TransactionResult)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler signature for completion of capturing an earlier authorization.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void CapturePaymentCompletedEventHandler(object sender, CapturePaymentCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CapturePaymentCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal CapturePaymentCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Returns the same TransactionResult as authorization, so the captured transaction's
        /// identifier is read the same way.
        /// </summary>
        public TransactionResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((TransactionResult)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler signature for completion of charging a stored payment method in one step.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void ProcessPaymentMethodTransactionCompletedEventHandler(object sender, ProcessPaymentMethodTransactionCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ProcessPaymentMethodTransactionCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal ProcessPaymentMethodTransactionCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// A declined charge comes back as a normal TransactionResult with a failing RequestResult,
        /// not as an Error on these arguments.
        /// </summary>
        public TransactionResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((TransactionResult)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler signature for completion of a split-pay transaction.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void ProcessSplitPayTransactionCompletedEventHandler(object sender, ProcessSplitPayTransactionCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ProcessSplitPayTransactionCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal ProcessSplitPayTransactionCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// SplitPayTransactionResult declares no members, so this cannot report which parts of the
        /// split succeeded.
        /// </summary>
        public SplitPayTransactionResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SplitPayTransactionResult)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler signature for completion of reversing a split-pay transaction.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void ReverseSplitPayTransactionCompletedEventHandler(object sender, ReverseSplitPayTransactionCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ReverseSplitPayTransactionCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal ReverseSplitPayTransactionCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// The reversal result type is memberless too, so only a thrown error or a completed call
        /// can be observed.
        /// </summary>
        public SplitPayTransactionReversalResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SplitPayTransactionReversalResult)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler signature for completion of voiding a payment.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void VoidPaymentCompletedEventHandler(object sender, VoidPaymentCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class VoidPaymentCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal VoidPaymentCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// A void reports through TransactionResult; Transaction may hold the identifier of the
        /// void, and it can be null even when the call itself raised no error.
        /// </summary>
        public TransactionResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((TransactionResult)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler signature for completion of crediting a payment.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void CreditPaymentCompletedEventHandler(object sender, CreditPaymentCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CreditPaymentCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal CreditPaymentCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Same TransactionResult shape as a charge, so a handler that reads RequestResult and
        /// Transaction works for credits unchanged.
        /// </summary>
        public TransactionResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((TransactionResult)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler signature for completion of a full refund keyed by transaction history identifier.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void RefundPaymentWithTransactionHistoryIDCompletedEventHandler(object sender, RefundPaymentWithTransactionHistoryIDCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RefundPaymentWithTransactionHistoryIDCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal RefundPaymentWithTransactionHistoryIDCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// The refund outcome arrives as a TransactionResult; a refusal shows only in
        /// RequestResult.ResultCode.
        /// </summary>
        public TransactionResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((TransactionResult)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler signature for completion of a full refund of an earlier payment.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void RefundPaymentCompletedEventHandler(object sender, RefundPaymentCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RefundPaymentCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal RefundPaymentCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Both full-refund operations share this response type, so the key the refund was made by
        /// does not change how the result is read.
        /// </summary>
        public TransactionResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((TransactionResult)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler signature for completion of a partial refund keyed by transaction history
    /// identifier.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void PartialRefundPaymentWithTransactionHistoryIDCompletedEventHandler(object sender, PartialRefundPaymentWithTransactionHistoryIDCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PartialRefundPaymentWithTransactionHistoryIDCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal PartialRefundPaymentWithTransactionHistoryIDCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// A partial refund returns the same TransactionResult as a full one; the refunded amount
        /// is not part of this response type.
        /// </summary>
        public TransactionResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((TransactionResult)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler signature for completion of a partial refund of an earlier payment.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void PartialRefundPaymentCompletedEventHandler(object sender, PartialRefundPaymentCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PartialRefundPaymentCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal PartialRefundPaymentCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// The cast succeeds only if the client put a TransactionResult in element 0; anything else
        /// throws InvalidCastException here rather than when the call completed.
        /// </summary>
        public TransactionResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((TransactionResult)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler signature for completion of the second void operation.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void VoidPaymentV2CompletedEventHandler(object sender, VoidPaymentV2CompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class VoidPaymentV2CompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal VoidPaymentV2CompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Read exactly like VoidPayment's result, since both return TransactionResult.
        /// </summary>
        public TransactionResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((TransactionResult)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler signature for completion of the second refund operation.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void RefundPaymentV2CompletedEventHandler(object sender, RefundPaymentV2CompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RefundPaymentV2CompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal RefundPaymentV2CompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Same TransactionResult as the other refunds, so RequestResult decides success and
        /// Transaction may be null.
        /// </summary>
        public TransactionResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((TransactionResult)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler signature for completion of merchant profile creation.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void CreateMerchantProfileCompletedEventHandler(object sender, CreateMerchantProfileCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CreateMerchantProfileCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal CreateMerchantProfileCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// CreateMerchantProfileResult has no members, so the new profile's identifier cannot be
        /// read from this.
        /// </summary>
        public CreateMerchantProfileResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((CreateMerchantProfileResult)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler signature for completion of the merchant profile list query.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void GetMerchantProfilesCompletedEventHandler(object sender, GetMerchantProfilesCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetMerchantProfilesCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal GetMerchantProfilesCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// The memberless GetMerchantProfilesResult means no profiles come through this property,
        /// even when the call succeeds.
        /// </summary>
        public GetMerchantProfilesResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((GetMerchantProfilesResult)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler signature for completion of a merchant profile edit.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void EditMerchantProfileCompletedEventHandler(object sender, EditMerchantProfileCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class EditMerchantProfileCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal EditMerchantProfileCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Outcome only, as a bare Result read through ResultCode.
        /// </summary>
        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler signature for completion of merchant profile deletion.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void DeleteMerchantProfileCompletedEventHandler(object sender, DeleteMerchantProfileCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DeleteMerchantProfileCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        /// <summary>
        /// Shared with no other object; each completion gets its own arguments and array.
        /// </summary>
        private object[] results;
        
        internal DeleteMerchantProfileCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Like every Result property in the namespace, this throws for a failed or cancelled call
        /// and otherwise returns element 0 cast to the contract type, which may be null.
        /// </summary>
        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }
}

#pragma warning restore 1591
