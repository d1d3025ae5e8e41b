/*
 * Picks one of two delegates by the bool and runs only that one, directly or as a task.
 */
namespace LanriNor.Mobile.Service.Infrastructure.Extensions;

public static class BoolExtensions
{
    public static T IfTrue<T>(this bool value, Func<T> then, Func<T> otherwise) => value ? then() : otherwise();

    public static Task<T> IfTrueAsync<T>(this bool value, Func<Task<T>> then, Func<Task<T>> otherwise) =>
        value ? then() : otherwise();
}
