/*
 * Stand-in for the RavenDB client's ordering types.
 */
namespace Raven.Client.Documents.Session;

public enum OrderingType
{
    AlphaNumeric
}
