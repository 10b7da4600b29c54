/*
 * Awaiting without returning to the captured context, and fire-and-forget that still observes a
 * failure.
 */
using System.Runtime.CompilerServices;

namespace Lantenix.Common.ExtensionMethods;

public static class TaskExtensions
{
    public static ConfiguredTaskAwaitable ReturnOnAnyThread(this Task task) => task.ConfigureAwait(false);

    public static ConfiguredTaskAwaitable<T> ReturnOnAnyThread<T>(this Task<T> task) => task.ConfigureAwait(false);

    public static void Ignore(this Task task) =>
        task.ContinueWith(faulted => _ = faulted.Exception, TaskContinuationOptions.OnlyOnFaulted);
}
