using System;

namespace BraviVel.Ui.Controls.Annotations {
  /// <summary>
  /// Indicates that the value of the marked element could be null sometimes,
  /// so the check for null is necessary before its usage
  /// </summary>
  [AttributeUsage(
    AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Delegate,
    AllowMultiple = false, Inherited = true)]
  public sealed class CanBeNullAttribute : Attribute { }

  /// <summary>
  /// Indicates that the value of the marked element could never be null
  /// </summary>
  [AttributeUsage(
    AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Delegate,
    AllowMultiple = false, Inherited = true)]
  public sealed class NotNullAttribute : Attribute { }

  /// <summary>
  /// Indicates the format string constructor or method. The format argument could be checked
  /// for compliance when using with the <see cref="System.String.Format(string,object[])"/>
  /// method
  /// </summary>
  [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
  public sealed class StringFormatMethodAttribute : Attribute {
    /// <param name="formatParameterName">
    /// Specifies which parameter of an annotated method should be treated as format-string
    /// </param>
    public StringFormatMethodAttribute(string formatParameterName) {
      // These attributes carry no runtime behavior. They only mark members for static analysis
      // tools that read them.
      FormatParameterName = formatParameterName;
    }

    /// <summary>
    /// Fixed at construction; it names the parameter of the annotated method that holds the format
    /// string.
    /// </summary>
    public string FormatParameterName { get; private set; }
  }
}
