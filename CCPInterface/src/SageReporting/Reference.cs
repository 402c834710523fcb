/*
 * Declares one completion-handler delegate and one event-args class for each of fifteen reporting
 * operations, to carry the outcome of an asynchronous call. Each args class keeps the raw result
 * array given to its internal constructor, and passes the exception, the cancel flag and the user
 * state to its base. Its Result getter first rethrows a stored failure or cancellation, and only
 * then casts the array's first element to a DataSet. All fifteen pairs have the same shape apart
 * from their names.
 */
namespace CCPInterface.SageReporting {
    
    
    #pragma warning disable 1591

    /// <summary>
    /// The handler receives the raising object as sender and the args below. Result can throw, so a
    /// handler should read it inside a try block or check e.Error first.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void VIEW_CURRENT_BATCH_LISTINGCompletedEventHandler(object sender, VIEW_CURRENT_BATCH_LISTINGCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class VIEW_CURRENT_BATCH_LISTINGCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        /// <summary>
        /// The array reference itself is stored, not a copy, so later changes to that array show up
        /// in Result.
        /// </summary>
        private object[] results;
        
        internal VIEW_CURRENT_BATCH_LISTINGCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public global::System.Data.DataSet Result {
            get {
                // Throws a TargetInvocationException that wraps Error when an error was recorded,
                // and an InvalidOperationException when the call was cancelled. Otherwise it
                // returns and the array is read.
                this.RaiseExceptionIfNecessary();
                // Only the first element is taken as the answer; any further elements are ignored.
                return ((global::System.Data.DataSet)(this.results[0]));
            }
        }
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void VIEW_BANKCARD_TRANSACTION_DETAILCompletedEventHandler(object sender, VIEW_BANKCARD_TRANSACTION_DETAILCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class VIEW_BANKCARD_TRANSACTION_DETAILCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        /// <summary>
        /// Only code in this assembly can create these args. The exception, cancel flag and user
        /// state become the base class's Error, Cancelled and UserState.
        /// </summary>
        internal VIEW_BANKCARD_TRANSACTION_DETAILCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public global::System.Data.DataSet Result {
            get {
                this.RaiseExceptionIfNecessary();
                // If the first element is null, Result returns null rather than throwing, because
                // casting null to a reference type succeeds.
                return ((global::System.Data.DataSet)(this.results[0]));
            }
        }
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void VIEW_VIRTUAL_CHECK_TRANSACTION_DETAILCompletedEventHandler(object sender, VIEW_VIRTUAL_CHECK_TRANSACTION_DETAILCompletedEventArgs e);
    
    /// <summary>
    /// The debugger steps over members of this class instead of into them.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class VIEW_VIRTUAL_CHECK_TRANSACTION_DETAILCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal VIEW_VIRTUAL_CHECK_TRANSACTION_DETAILCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            // A null array is accepted here without complaint; it fails only when Result is read
            // on a call that neither failed nor was cancelled.
            this.results = results;
        }
        
        public global::System.Data.DataSet Result {
            get {
                this.RaiseExceptionIfNecessary();
                // An element of another type makes this cast throw InvalidCastException.
                return ((global::System.Data.DataSet)(this.results[0]));
            }
        }
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void VIEW_SETTLED_BATCH_SUMMARYCompletedEventHandler(object sender, VIEW_SETTLED_BATCH_SUMMARYCompletedEventArgs e);
    
    /// <summary>
    /// Makes Visual Studio open this class in the code view rather than a designer.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class VIEW_SETTLED_BATCH_SUMMARYCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal VIEW_SETTLED_BATCH_SUMMARYCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Nothing is cached, so every read repeats the check and the cast. A failed call throws on
        /// each read of Result, not just the first.
        /// </summary>
        public global::System.Data.DataSet Result {
            get {
                this.RaiseExceptionIfNecessary();
                // An empty result array makes this index throw IndexOutOfRangeException.
                return ((global::System.Data.DataSet)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// A method whose second parameter is AsyncCompletedEventArgs can be bound to this delegate and
    /// to the other summary handler alike, since both args types derive from it.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void VIEW_SETTLED_BATCH_SUMMARY_90CompletedEventHandler(object sender, VIEW_SETTLED_BATCH_SUMMARY_90CompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class VIEW_SETTLED_BATCH_SUMMARY_90CompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal VIEW_SETTLED_BATCH_SUMMARY_90CompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// A handler that needs only the outcome can test e.Error and e.Cancelled, which never
        /// throw, before reading Result.
        /// </summary>
        public global::System.Data.DataSet Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((global::System.Data.DataSet)(this.results[0]));
            }
        }
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void VIEW_BANKCARD_SETTLED_BATCH_LISTINGCompletedEventHandler(object sender, VIEW_BANKCARD_SETTLED_BATCH_LISTINGCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class VIEW_BANKCARD_SETTLED_BATCH_LISTINGCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        /// <summary>
        /// The user state passes through unchanged, so a handler can tell which of several pending
        /// calls has finished.
        /// </summary>
        internal VIEW_BANKCARD_SETTLED_BATCH_LISTINGCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public global::System.Data.DataSet Result {
            get {
                // The check must come before the index. For a cancelled call with a null array,
                // Result then throws InvalidOperationException and not NullReferenceException.
                this.RaiseExceptionIfNecessary();
                return ((global::System.Data.DataSet)(this.results[0]));
            }
        }
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void VIEW_VIRTUAL_CHECK_SETTLED_BATCH_LISTINGCompletedEventHandler(object sender, VIEW_VIRTUAL_CHECK_SETTLED_BATCH_LISTINGCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class VIEW_VIRTUAL_CHECK_SETTLED_BATCH_LISTINGCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        /// <summary>
        /// Private, so the stored answer can be reached only through Result and its check.
        /// </summary>
        private object[] results;
        
        internal VIEW_VIRTUAL_CHECK_SETTLED_BATCH_LISTINGCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public global::System.Data.DataSet Result {
            get {
                // Reading Result from inside the handler runs the check on the handler's thread,
                // so the exception surfaces there.
                this.RaiseExceptionIfNecessary();
                return ((global::System.Data.DataSet)(this.results[0]));
            }
        }
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void VIEW_VIRTUAL_CHECK_REJECTSCompletedEventHandler(object sender, VIEW_VIRTUAL_CHECK_REJECTSCompletedEventArgs e);
    
    /// <summary>
    /// Same shape as the other listing args; only the name differs.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class VIEW_VIRTUAL_CHECK_REJECTSCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal VIEW_VIRTUAL_CHECK_REJECTSCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            // The constructor does no checks, so an args object can hold a failure and a result
            // array at once; the getter decides which one wins.
            this.results = results;
        }
        
        public global::System.Data.DataSet Result {
            get {
                this.RaiseExceptionIfNecessary();
                // When both an error and an array are present, the error wins, because the check
                // throws first.
                return ((global::System.Data.DataSet)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// The number in the operation name is part of the name only; nothing in this handler depends
    /// on it.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void VIEW_VIRTUAL_CHECK_REPAYMENTS_30CompletedEventHandler(object sender, VIEW_VIRTUAL_CHECK_REPAYMENTS_30CompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class VIEW_VIRTUAL_CHECK_REPAYMENTS_30CompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal VIEW_VIRTUAL_CHECK_REPAYMENTS_30CompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            // Stored by reference with no copying or validation.
            this.results = results;
        }
        
        public global::System.Data.DataSet Result {
            get {
                this.RaiseExceptionIfNecessary();
                // The cast is a plain reference conversion: a DataSet comes back as the same
                // object, not a copy.
                return ((global::System.Data.DataSet)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// The handler signature matches the pattern used for every other operation, so one method that
    /// takes the base args type can serve several of them.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void VIEW_VIRTUAL_CHECK_ORIGINATOR_LISTINGCompletedEventHandler(object sender, VIEW_VIRTUAL_CHECK_ORIGINATOR_LISTINGCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class VIEW_VIRTUAL_CHECK_ORIGINATOR_LISTINGCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal VIEW_VIRTUAL_CHECK_ORIGINATOR_LISTINGCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public global::System.Data.DataSet Result {
            get {
                this.RaiseExceptionIfNecessary();
                // A missing answer (a null first element) appears as a null DataSet, so callers
                // should test for null as well as catching the rethrown error.
                return ((global::System.Data.DataSet)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// The handler for the basic search; its Result can throw like every other.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void BASIC_TRANSACTION_SEARCH_100CompletedEventHandler(object sender, BASIC_TRANSACTION_SEARCH_100CompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class BASIC_TRANSACTION_SEARCH_100CompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal BASIC_TRANSACTION_SEARCH_100CompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            // The array is kept as it arrives; the getter below casts its first element.
            this.results = results;
        }
        
        public global::System.Data.DataSet Result {
            get {
                this.RaiseExceptionIfNecessary();
                // Nothing is filtered or converted here; the DataSet goes to the caller exactly as
                // cast.
                return ((global::System.Data.DataSet)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// The handler for the advanced search, separate from the basic one.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void ADVANCED_TRANSACTION_SEARCH_100CompletedEventHandler(object sender, ADVANCED_TRANSACTION_SEARCH_100CompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ADVANCED_TRANSACTION_SEARCH_100CompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal ADVANCED_TRANSACTION_SEARCH_100CompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public global::System.Data.DataSet Result {
            get {
                // As with the other args, a failure or cancellation is raised here before the
                // cast.
                this.RaiseExceptionIfNecessary();
                return ((global::System.Data.DataSet)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// The handler for status-change searches.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void TRANSACTION_STATUS_CHANGED_SEARCHCompletedEventHandler(object sender, TRANSACTION_STATUS_CHANGED_SEARCHCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TRANSACTION_STATUS_CHANGED_SEARCHCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal TRANSACTION_STATUS_CHANGED_SEARCHCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public global::System.Data.DataSet Result {
            get {
                // A cancelled call throws here even when results are present.
                this.RaiseExceptionIfNecessary();
                return ((global::System.Data.DataSet)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Separate from the rejects handler above it, so each operation keeps its own args type.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void VIEW_VIRTUAL_CHECK_REJECTS_BY_DATECompletedEventHandler(object sender, VIEW_VIRTUAL_CHECK_REJECTS_BY_DATECompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class VIEW_VIRTUAL_CHECK_REJECTS_BY_DATECompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal VIEW_VIRTUAL_CHECK_REJECTS_BY_DATECompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public global::System.Data.DataSet Result {
            get {
                // Errors are rethrown wrapped, so the original exception is the InnerException of
                // the TargetInvocationException.
                this.RaiseExceptionIfNecessary();
                return ((global::System.Data.DataSet)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// The handler for the merchant info operation; its args follow the same pattern.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void VIEW_MERCHANT_INFOCompletedEventHandler(object sender, VIEW_MERCHANT_INFOCompletedEventArgs e);
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class VIEW_MERCHANT_INFOCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal VIEW_MERCHANT_INFOCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            // As everywhere else, the array is stored without validation, and problems surface
            // only in Result.
            this.results = results;
        }
        
        public global::System.Data.DataSet Result {
            get {
                this.RaiseExceptionIfNecessary();
                // Like every other Result, this returns the first array element cast to a DataSet.
                return ((global::System.Data.DataSet)(this.results[0]));
            }
        }
    }
}

#pragma warning restore 1591
