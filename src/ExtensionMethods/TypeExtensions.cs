/*
 * Readable type names: generic arguments written out, as in QueryModel<Log>.
 */
namespace Lantenix.Common.ExtensionMethods;

public static class TypeExtensions
{
    public static string GetFriendlyName(this Type type) => type.IsGenericType
        ? $"{type.Name.Split('`')[0]}<{string.Join(", ", type.GetGenericArguments().Select(GetFriendlyName))}>"
        : type.Name;
}
