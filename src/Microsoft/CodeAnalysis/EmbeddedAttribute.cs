/*
 * Declares an empty internal attribute that carries no data and serves only as a marker.
 */
namespace Microsoft.CodeAnalysis
{
    internal sealed class EmbeddedAttribute : global::System.Attribute
    {
    }
}
