/*
 * Wraps a value that may be null in a Maybe.
 */
using Lantenix.Common.Utilities;

namespace Lantenix.Common.ExtensionMethods;

public static class MaybeExtensions
{
    public static Maybe<T> ToMaybe<T>(this T? value) => value;
}
