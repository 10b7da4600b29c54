/*
 * A value that may be absent. Made implicitly from a value that may be null; converts back
 * explicitly, with no value giving null.
 */
namespace Lantenix.Common.Utilities;

public readonly struct Maybe<T>
{
    private readonly T? _value;
    private readonly bool _hasValue;

    private Maybe(T? value, bool hasValue)
    {
        _value = value;
        _hasValue = hasValue;
    }

    public static implicit operator Maybe<T>(T? value) => new(value, value is not null);

    public static explicit operator T?(Maybe<T> maybe) => maybe._value;

    public Maybe<TOut> IfHasValueThenReturn<TOut>(Func<T, TOut> func) => _hasValue ? new(func(_value!), true) : default;

    public T ElseReturn(Func<T> func) => _hasValue ? _value! : func();
}
