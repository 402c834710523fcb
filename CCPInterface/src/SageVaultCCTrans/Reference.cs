/*
 * Carries the outcome of eight asynchronous bank-card calls back to their callers: sale,
 * authorize-only, force and credit, plus CVV and recurring forms of sale and authorize-only. Each
 * call gets a handler delegate and an event-args class derived from AsyncCompletedEventArgs. The
 * args keep the raw results array together with the error, the cancelled flag and the caller's
 * state token. Reading Result checks the error and cancel state first and only then casts the
 * first result to a DataSet, so a handler that wants no exception should look at Error or
 * Cancelled before Result. All eight classes share this layout and differ only in name.
 */
namespace CCPInterface.SageVaultCCTrans {
    
    
    #pragma warning disable 1591

    /// <summary>
    /// Signature a subscriber needs for the sale call's completion event; e carries the outcome and
    /// sender is whatever raised the event.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void VAULT_BANKCARD_SALECompletedEventHandler(object sender, VAULT_BANKCARD_SALECompletedEventArgs e);
    
    /// <summary>
    /// Outcome of a sale call. The constructor is internal, so handlers receive instances rather
    /// than build them.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class VAULT_BANKCARD_SALECompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        /// <summary>
        /// Raw return values as handed over; only element 0 is ever read, through Result.
        /// </summary>
        private object[] results;
        
        /// <summary>
        /// Error, cancelled flag and userState go to the base class, which exposes them as Error,
        /// Cancelled and UserState; userState is the caller's token for telling concurrent calls
        /// apart.
        /// </summary>
        internal VAULT_BANKCARD_SALECompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            // Stored as passed, with no copy or check, so a null or empty array only shows up when
            // Result is read.
            this.results = results;
        }
        
        public global::System.Data.DataSet Result {
            get {
                // Throws TargetInvocationException wrapping Error when the call failed, or
                // InvalidOperationException when it was cancelled; this check must stay ahead of
                // the index so a caller sees the call's own outcome, not an indexing or cast
                // error.
                this.RaiseExceptionIfNecessary();
                // A null first element gives null; anything other than a DataSet throws
                // InvalidCastException, and a null or empty array throws on the index.
                return ((global::System.Data.DataSet)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion handler for the authorize-only call, same shape as the sale handler.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void VAULT_BANKCARD_AUTHONLYCompletedEventHandler(object sender, VAULT_BANKCARD_AUTHONLYCompletedEventArgs e);
    
    /// <summary>
    /// Authorize-only outcome, laid out exactly like the sale args; a change to this pattern has to
    /// be made in all eight classes alike.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class VAULT_BANKCARD_AUTHONLYCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal VAULT_BANKCARD_AUTHONLYCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public global::System.Data.DataSet Result {
            get {
                // Same rule as in the sale args: the error and cancel check runs before results[0]
                // is read.
                this.RaiseExceptionIfNecessary();
                return ((global::System.Data.DataSet)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion handler for the force call.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void VAULT_BANKCARD_FORCECompletedEventHandler(object sender, VAULT_BANKCARD_FORCECompletedEventArgs e);
    
    /// <summary>
    /// Force outcome; Result again casts element 0 of the stored array to DataSet.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class VAULT_BANKCARD_FORCECompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal VAULT_BANKCARD_FORCECompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public global::System.Data.DataSet Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((global::System.Data.DataSet)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion handler for the credit call.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void VAULT_BANKCARD_CREDITCompletedEventHandler(object sender, VAULT_BANKCARD_CREDITCompletedEventArgs e);
    
    /// <summary>
    /// Credit outcome, with the same internal constructor and checked Result as the others.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class VAULT_BANKCARD_CREDITCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal VAULT_BANKCARD_CREDITCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public global::System.Data.DataSet Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((global::System.Data.DataSet)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion handler for the CVV form of the sale call.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void VAULT_BANKCARD_SALE_CVVCompletedEventHandler(object sender, VAULT_BANKCARD_SALE_CVVCompletedEventArgs e);
    
    /// <summary>
    /// CVV sale outcome; its Result reports errors and cancellation the same way as the plain sale.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class VAULT_BANKCARD_SALE_CVVCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal VAULT_BANKCARD_SALE_CVVCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public global::System.Data.DataSet Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((global::System.Data.DataSet)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion handler for the CVV form of the authorize-only call.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void VAULT_BANKCARD_AUTHONLY_CVVCompletedEventHandler(object sender, VAULT_BANKCARD_AUTHONLY_CVVCompletedEventArgs e);
    
    /// <summary>
    /// CVV authorize-only outcome, identical in layout to the others.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class VAULT_BANKCARD_AUTHONLY_CVVCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal VAULT_BANKCARD_AUTHONLY_CVVCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public global::System.Data.DataSet Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((global::System.Data.DataSet)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion handler for the recurring sale call.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void VAULT_BANKCARD_SALE_RECURRINGCompletedEventHandler(object sender, VAULT_BANKCARD_SALE_RECURRINGCompletedEventArgs e);
    
    /// <summary>
    /// Recurring sale outcome; Result holds the DataSet from element 0 once the error check passes.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class VAULT_BANKCARD_SALE_RECURRINGCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal VAULT_BANKCARD_SALE_RECURRINGCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public global::System.Data.DataSet Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((global::System.Data.DataSet)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion handler for the recurring authorize-only call.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void VAULT_BANKCARD_AUTHONLY_RECURRINGCompletedEventHandler(object sender, VAULT_BANKCARD_AUTHONLY_RECURRINGCompletedEventArgs e);
    
    /// <summary>
    /// Recurring authorize-only outcome, the last of the eight identical args classes.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class VAULT_BANKCARD_AUTHONLY_RECURRINGCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal VAULT_BANKCARD_AUTHONLY_RECURRINGCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public global::System.Data.DataSet Result {
            get {
                // Reading Result on a cancelled call throws here, so check Cancelled first when
                // cancellation is expected.
                this.RaiseExceptionIfNecessary();
                return ((global::System.Data.DataSet)(this.results[0]));
            }
        }
    }
}

#pragma warning restore 1591
