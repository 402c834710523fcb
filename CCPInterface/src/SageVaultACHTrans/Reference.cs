/*
 * Carries the outcomes of asynchronous service calls back to their callers as completion-event
 * arguments, with one class per operation. Each of the nine classes keeps the response array
 * handed to its internal constructor and exposes that array's first element as a DataSet through
 * Result. Reading Result first lets the AsyncCompletedEventArgs base check for a recorded error or
 * cancellation, so a handler must treat that read as a call that can throw. The classes share no
 * state with each other, and each instance holds its own results array.
 */
namespace CCPInterface.SageVaultACHTrans {
    
    
    #pragma warning disable 1591

    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these members, and the "code" designer
    /// category stops the designer from treating the class as a visual component.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class VIRTUAL_CHECK_PPD_SALECompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        /// <summary>
        /// Holds the array exactly as passed in, not a copy; only element 0 is ever read.
        /// </summary>
        private object[] results;
        
        /// <summary>
        /// Being internal, this constructor can only be called from the same assembly, so outside
        /// code receives these objects but cannot build them; error, cancellation and state go to
        /// the base class untouched.
        /// </summary>
        internal VIRTUAL_CHECK_PPD_SALECompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Read this only after checking Error and Cancelled, or inside a try block, because the
        /// getter throws for failed or cancelled calls.
        /// </summary>
        public global::System.Data.DataSet Result {
            get {
                // If the base recorded an exception, this throws a TargetInvocationException
                // wrapping it; if the call was cancelled, it throws an InvalidOperationException,
                // so results is never read for a failed call.
                this.RaiseExceptionIfNecessary();
                // A null results array gives a NullReferenceException, an empty one an
                // IndexOutOfRangeException, and a non-DataSet first element an
                // InvalidCastException; a null element is returned as null.
                return ((global::System.Data.DataSet)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Same shape as the sale arguments above: it stores the response array and returns element 0
    /// as a DataSet after the error and cancellation check.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class VIRTUAL_CHECK_PPD_CREDITCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal VIRTUAL_CHECK_PPD_CREDITCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Repeats the same guard-then-cast order; moving the cast before the check would let a
        /// failed call surface as a cast or index error instead of its real exception.
        /// </summary>
        public global::System.Data.DataSet Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((global::System.Data.DataSet)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Stores the response for its operation the same way, so a handler reads it through Result
    /// exactly like the other classes.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class VIRTUAL_CHECK_CCD_SALECompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal VIRTUAL_CHECK_CCD_SALECompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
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
    /// Follows the same pattern, with Result throwing for an error or cancellation before touching
    /// results.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class VIRTUAL_CHECK_CCD_CREDITCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal VIRTUAL_CHECK_CCD_CREDITCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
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
    /// Same layout again; only the class name ties it to its operation, since the stored data and
    /// the checks are identical.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class VIRTUAL_CHECK_WEB_SALECompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal VIRTUAL_CHECK_WEB_SALECompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) :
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
    /// Identical to the classes above: the internal constructor, the private array and a Result
    /// that reads element 0.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class VIRTUAL_CHECK_RCK_SALECompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal VIRTUAL_CHECK_RCK_SALECompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) :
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
    /// Same pattern, so any change to how results are read should be made in all nine classes
    /// together to keep them consistent.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class VIRTUAL_CHECK_ARC_SALECompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal VIRTUAL_CHECK_ARC_SALECompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) :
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
    /// Also wraps a single DataSet at index 0, with the base class deciding whether Result may be
    /// read.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class VIRTUAL_CHECK_TEL_SALECompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal VIRTUAL_CHECK_TEL_SALECompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) :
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
    /// Same contract as the others even though its operation name is longer: Result yields the
    /// first response element as a DataSet.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class VIRTUAL_CHECK_PPD_SALE_WITH_AUTHENTICATIONCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal VIRTUAL_CHECK_PPD_SALE_WITH_AUTHENTICATIONCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) :
            base(exception, cancelled, userState) {
            this.results = results;
        }

        public global::System.Data.DataSet Result {
            get {
                this.RaiseExceptionIfNecessary();
                // As in every class here, the cast succeeds only when the first element is a
                // DataSet or null.
                return ((global::System.Data.DataSet)(this.results[0]));
            }
        }
    }
}

#pragma warning restore 1591
