namespace Soft.Core
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The exception that is thrown when an API or internal program error occurs. Extends the Tag property that holds the type of data that caused the exception to be thrown.
    /// </summary>
    /// <typeparam name="T">The generic data type to hold for the tag.</typeparam>
    /// <threadsafety static="true" instance="true" />
    public class TaggedException<T> : Exception
    {
        #region #Privates

        private const string DefaultMessageFormat = "A System.Exception occured related to the following System.Type: `{0}`. If there is related data it is located in the Tag property.";
        private T tagValue = default(T);

        /// <summary>
        /// Gets the default exception message for this exception type.
        /// </summary>
        /// <typeparam name="t"></typeparam>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string DefaultExceptionTypeMessage<t>()
        {
            // The message uses the class's type parameter T, not the method's own type argument t.
            // For example, DefaultExceptionTypeMessage<int>() on TaggedException<string> still
            // names System.String.
            return String.Format(StringTable.Strings.Get(23812), typeof(T).FullName);
        }
        #endregion //#Privates
        #region #Properties

        /// <summary>
        /// Gets a value indicating whether an unmanaged/native code exception is in effect.
        /// </summary>
        public static bool InException
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Static and tied to the calling thread, not to this instance. A non-zero
                // exception-pointer block or a non-zero exception code each counts as being in an
                // exception.
                if (Marshal.GetExceptionPointers() != IntPtr.Zero || Marshal.GetExceptionCode() != 0)
                    return true;
                
                return false;
            }
        }

        /// <summary>
        /// Gets the tag object that helped instigate the exception - can work on a reference type, as well as any value type.
        /// </summary>
        public virtual T Tag
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return tagValue;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected set
            {
                // The setter is protected, so after construction only subclasses can change the
                // tag.
                tagValue = value;
            }
        }
        #endregion //#Properties
        #region #CTOR

        /// <summary>
        /// Initializes a new instance of the <code>TaggedException</code> class with a default tag.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TaggedException()
            : base()
        {
            // default(T) is null for reference types and the zero value for value types, so a zero
            // or null Tag does not prove that no tag was supplied.
            Tag = default(T);
        }
        
        /// <summary>
        /// Initializes a new instance of the <code>TaggedException</code> class with a specified tag that references the specified error message.
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="message"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TaggedException(T tag, string message)
            : base(message)
        {
            Tag = tag;
        }

        /// <summary>
        /// Initializes a new instance of the <code>TaggedException</code> class with a specified tag and error message.
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="message"></param>
        /// <param name="innerException"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TaggedException(T tag, string message, Exception innerException)
            : base(message, innerException)
        {
            Tag = tag;
        }
     
        /// <summary>
        /// Initializes a new instance of the <code>TaggedException</code> class with a specified tag and error message.
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="message"></param>
        /// <param name="innerException"></param>
        /// <param name="data"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TaggedException(T tag, string message, Exception innerException, params object[] data)
            : this(tag, message, innerException)
        {
            // Each item is keyed by its hash code. Two items with equal hash codes, such as the
            // same string passed twice, make Data.Add throw ArgumentException, and a null item
            // throws NullReferenceException. A null array adds nothing.
            if (data != null)
                foreach (object _tagData in data)
                    Data.Add(_tagData.GetHashCode(), _tagData);
        }
        #endregion //#CTOR
    }
}
