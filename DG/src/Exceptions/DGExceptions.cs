using System;
using System.Reflection;
using System.Text.RegularExpressions;

namespace DG.Exceptions
{
    public static class Utils
    {
        /// <summary>
        /// Re-Issues the exception to the calling code
        /// </summary>
        /// <param name="ex">The exception to throw</param>
        [Obsolete("Use: throw DG.Exceptions.Utils.ReissuedException(e); instead", false)]
        public static void ReissueException(Exception ex)
        {
            ReissueException(ex, "", false);
        }

        /// <summary>
        /// Re-Issues the exception to the calling code
        /// </summary>
        /// <param name="ex">The exception to throw</param>
        /// <param name="sExtraMessage">Optional extra message to add at beginning of exception message</param>
        [Obsolete("Use: throw DG.Exceptions.Utils.ReissuedException(e); instead", false)]
        public static void ReissueException(Exception ex, string sExtraMessage)
        {
            ReissueException(ex, sExtraMessage, false);
        }

        /// <summary>
        /// Re-Issues the exception to the calling code
        /// </summary>
        /// <param name="ex">The exception to throw</param>
        /// <param name="sExtraMessage">Optional extra message to add at beginning of exception message</param>
        /// <param name="bWrapInformationalExceptions">When exception is informational (inherits from InformationalException), wrap the exception (as opposed to re-using the original exception)</param>
        [Obsolete("Use: throw DG.Exceptions.Utils.ReissuedException(e); instead", false)]
        public static void ReissueException(Exception ex, string sExtraMessage, bool bWrapInformationalExceptions)
        {
            if (ex != null)
            {
                throw ReissuedException(ex, sExtraMessage, bWrapInformationalExceptions);
            }
        }

        public static Exception ReissuedException(Exception ex)
        {
            return ReissuedException(ex, "", false);
        }

        public static Exception ReissuedException(Exception ex, string sExtraMessage)
        {
            return ReissuedException(ex, sExtraMessage, false);
        }

        public static Exception ReissuedException(Exception ex, string sExtraMessage, bool bWrapInformationalExceptions)
        {
            // A null exception is itself treated as a programming error, so callers writing "throw
            // ReissuedException(e)" still get an exception rather than throwing null.
            if (ex == null)
            {
                throw new AssertionFailedException("Raising a non-exception is not expected.  " + sExtraMessage);
            }

            // The stack trace must be preserved before the exception is returned, because
            // rethrowing it with "throw" would otherwise reset the trace to the new throw site.
            PreserveStackTrace(ex);
            
            // Informational exceptions are returned as they are by default, so their exact type
            // and message reach the caller unchanged.
            if (bWrapInformationalExceptions == false && ex is InformationalException)
            {
                return ex;
            }
            else
            {
                // Wrapping needs a public (string, Exception) constructor on the runtime type.
                // MaxClientConnectionsException has none, so it is always returned unwrapped.
                ConstructorInfo ci = ex.GetType().GetConstructor(new Type[] { typeof(string), typeof(Exception) });
                // With no constructor or a blank extra message there is nothing to add, and the
                // original instance is returned.
                if (ci == null || string.IsNullOrWhiteSpace(sExtraMessage))
                {
                    return ex;
                }
                else
                {
                    // The wrapper has the same type, its message is the extra text followed by the
                    // original message, and the original becomes InnerException. No separator is
                    // inserted, so callers pass their own spacing, as in " (x) ".
                    return (Exception)ci.Invoke(new object[] { sExtraMessage + ex.Message, ex });
                }
            }
        }

        private static void PreserveStackTrace(Exception ex)
        {
            //Uses a private framework function to copy over the stack trace.  Not ideal, 
            //but much preferrable to an unhandled exception replacing the stack trace with 
            //a new location.
            MethodInfo mi = typeof(Exception).GetMethod("InternalPreserveStackTrace",
                    BindingFlags.Instance | BindingFlags.NonPublic);
            // The method is looked up by its name through reflection. If the runtime does not have
            // it, GetMethod returns null and this call throws, so every reissue depends on it.
            mi.Invoke(ex, null);
        }

        /// <summary>
        /// Removes extra exception information (SOAP protocol problems) from an exception message.
        /// </summary>
        /// <param name="ex">The exception being parsed.</param>
        /// <returns>The SOAP exception message, cleaned up by this function.</returns>
        public static string CleanupSoapProtocolMessage(Exception ex)
        {
            // Throws when ex is null, because Message is read without a check.
            string sMessage = ex.Message;

            int iFirstColon = sMessage.IndexOf(": ");
            int iSoapStart = sMessage.IndexOf("---> ");

            // Chop off the extra soap stuff.
            if (iSoapStart > -1 && iFirstColon > -1 && iFirstColon < iSoapStart)
            {
                // This keeps the text between the first ": " and the first "---> ". The result
                // still starts with the space that followed the colon. For example, "X: bad input
                // ---> inner" gives " bad input ".
                sMessage = sMessage.Substring(iFirstColon + 1, (iSoapStart - (iFirstColon + 1)));
            }

            return sMessage;
        }

        /// <summary>
        /// Formats the message and type name
        /// </summary>
        /// <param name="ex">Exception to do this with</param>
        /// <returns>String of the message and exception type: "{MESSAGE} {EXCEPTION_NAME}".  This format is not intended to be used in all settings (example, some framework functions have specific formatting)</returns>
        public static string FormatMessageWithTypeName(Exception ex)
        {
            return FormatMessageWithTypeName(ex.Message, ex.GetType().Name);
        }

        /// <summary>
        /// Formats the message and type name
        /// </summary>
        /// <param name="msg">Message to be applied with typename</param>
        /// <param name="typename">Type name to be applied with the message</param>
        /// <returns>String of the message and exception type: "{MESSAGE} {EXCEPTION_NAME}". This format is not intended to be used in all settings (example, some framework functions have specific formatting)</returns>
        public static string FormatMessageWithTypeName(string msg, string typename)
        {
            // ParseByTypeName reads this "{Type}" suffix back, so the braces must stay in this
            // form.
            return msg + " {" + typename + "}";
        }

        /// <summary>
        /// Handles strings in the format of MESSAGE {EXCEPTION_NAME}, parsing out the typename and creating the intended exception.
        /// </summary>
        /// <param name="sStringWithError">String formatted with the exception type in curly brackets</param>
        /// <returns></returns>
        public static Exception ParseByTypeName(string sStringWithError)
        {
            // The pattern is greedy, so it spans from the first "{" to the last "}". Any braces
            // inside the message itself will end up in the type name.
            Match mMatch = Regex.Match(sStringWithError, @"{.*}");
            if (mMatch.Success)
            {
                string sMatch = mMatch.Captures[0].Value;
                // Only types in the DG.Exceptions namespace can be resolved. Because Type.GetType
                // is given no assembly name, the type must also be in the calling assembly or
                // mscorlib.
                Type etType = Type.GetType("DG.Exceptions." + sMatch.Trim('{', '}'));
                if (etType != null)
                {
                    // Every occurrence of "{Type}" is removed and the leading space is kept, so
                    // the message comes back with a trailing space. The type needs a single-string
                    // constructor, otherwise Activator throws.
                    return (Exception)Activator.CreateInstance(etType, new object[] { sStringWithError.Replace(sMatch, "") });
                }
            }
            // An unknown type, or text with no braces, falls back to GeneralException with the
            // full text.
            return new GeneralException(sStringWithError);
        }

        /// <summary>
        /// Handles strings in the format of MESSAGE {EXCEPTION_NAME}, parsing out the typename and directly re-throwing such that information outside of the exception is preserved (example, stack trace is preserved).
        /// </summary>
        /// <param name="sStringWithError">String formatted with the exception type in curly brackets</param>
        /// <returns></returns>
        public static void ParseThrowByTypeName(string sStringWithError)
        {
            throw ParseByTypeName(sStringWithError);
        }
    }

    // All exceptions created in this library should inherit from this class.
    public class GeneralException : ApplicationException
    {
        /// <summary>
        /// Each subtype offers (string) and (string, Exception) constructors. ReissuedException and
        /// ParseByTypeName rely on these signatures.
        /// </summary>
        public GeneralException(string sMessage) : base(sMessage) { }
        public GeneralException(string sMessage, Exception inner) : base(sMessage, inner) { }
    }

    // A marker for sending back an expected fatal condition. (fatal, but expected if thrown)
    // Truely informational - these exceptions are expected, and may be thrown many times per session
    public class InformationalException : GeneralException
    {
        /// <summary>
        /// ReissuedException passes subclasses of this type through unchanged unless wrapping is
        /// requested.
        /// </summary>
        public InformationalException(string sMessage) : base(sMessage) { }
        public InformationalException(string sMessage, Exception inner) : base(sMessage, inner) { }
    }
    public class ValidationFieldEmptyException : InformationalException
    {
        public ValidationFieldEmptyException(string sMessage) : base(sMessage) { }
        public ValidationFieldEmptyException(string sMessage, Exception inner) : base(sMessage, inner) { }
    }
    public class ValidationFieldValueException : InformationalException
    {
        public ValidationFieldValueException(string sMessage) : base(sMessage) { }
        public ValidationFieldValueException(string sMessage, Exception inner) : base(sMessage, inner) { }
    }
    public class UserRequestedInputException : GeneralException
    {
        public UserRequestedInputException() : base("") { }
        public UserRequestedInputException(string sMessage) : base(sMessage) { }
        public UserRequestedInputException(string sMessage, Exception inner) : base(sMessage, inner) { }
    }
    public class OperationCanceledException : GeneralException
    {
        public OperationCanceledException() : base("") { }
        public OperationCanceledException(string sMessage) : base(sMessage) { }
        public OperationCanceledException(string sMessage, Exception inner) : base(sMessage, inner) { }
    }
    public class InvalidCompanyException : InformationalException
    {
        public InvalidCompanyException(string sMessage) : base(sMessage) { }
        public InvalidCompanyException(string sMessage, Exception inner) : base(sMessage, inner) { }
    }
    public class InvalidUserException : InformationalException
    {
        public InvalidUserException(string sMessage) : base(sMessage) { }
        public InvalidUserException(string sMessage, Exception inner) : base(sMessage, inner) { }
    }
    public class UserPasswordChangeRequiredException : InvalidUserException
    {
        public UserPasswordChangeRequiredException(string sMessage) : base(sMessage) { }
        public UserPasswordChangeRequiredException(string sMessage, Exception inner) : base(sMessage, inner) { }
    }
    public class InvalidVersionException : InformationalException
    {
        public InvalidVersionException(string sMessage) : base(sMessage) { }
        public InvalidVersionException(string sMessage, Exception inner) : base(sMessage, inner) { }
    }
    public class InvalidBranchException : InformationalException
    {
        public InvalidBranchException(string sMessage) : base(sMessage) { }
        public InvalidBranchException(string sMessage, Exception inner) : base(sMessage, inner) { }
    }
    public class LicenseException : InformationalException
    {
        public LicenseException(string sMessage) : base(sMessage) { }
        public LicenseException(string sMessage, Exception inner) : base(sMessage, inner) { }
    }
    public class MaxConnectionsException : LicenseException
    {
        public MaxConnectionsException(string sMessage) : base(sMessage) { }
        public MaxConnectionsException(string sMessage, Exception inner) : base(sMessage, inner) { }
    }
    public class MaxClientConnectionsException : LicenseException
    {
        private string _sSessionList = "";

        /// <summary>
        /// This type has no (string, Exception) constructor, so ReissuedException cannot wrap it.
        /// </summary>
        public MaxClientConnectionsException(string sMessage) : base(sMessage) { }
        public MaxClientConnectionsException(string sMessage, string sSessionList) : base(sMessage) { _sSessionList = sSessionList; }

        public string SessionList { get { return _sSessionList; } }
    }
    public class InsufficientRightsException : InformationalException
    {
        public InsufficientRightsException(string sMessage) : base(sMessage) { }
        public InsufficientRightsException(string sMessage, Exception inner) : base(sMessage, inner) { }
    }
    public class AssertionFailedException : GeneralException
    {
        public AssertionFailedException(string sMessage) : base(sMessage) { }
        public AssertionFailedException(string sMessage, Exception inner) : base(sMessage, inner) { }
    }
    public class FatalInformationalException : InformationalException
    {
        public FatalInformationalException(string sMessage) : base(sMessage) { }
        public FatalInformationalException(string sMessage, Exception inner) : base(sMessage, inner) { }
    }

    public class FatalException : GeneralException
    {
        public FatalException(string sMessage) : base(sMessage) { }
        public FatalException(string sMessage, Exception inner) : base(sMessage, inner) { }
    }
}
