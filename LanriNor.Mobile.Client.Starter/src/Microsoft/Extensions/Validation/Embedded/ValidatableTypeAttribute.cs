/*
 * Declares an attribute with no members that can be applied only to classes.
 */
namespace Microsoft.Extensions.Validation.Embedded;

[System.AttributeUsage(System.AttributeTargets.Class)]
sealed class ValidatableTypeAttribute : Attribute
{
}
