/*
 * Defines an optional-value struct with Some/None conversions and Match, plus helpers that turn
 * actions into Unit-returning functions so they fit code that expects a result value.
 */
using System;

namespace tormeTro.Host.Domain.ResultModule
{
    public static class Helpers
    {
        /// <summary>
        /// Default-valued marker; Option's implicit conversion lets it be assigned to any
        /// Option&lt;T&gt; as None.
        /// </summary>
        public static readonly NoneType None;

        private static readonly Unit unit;

        public static Option<T> Some<T>(T value)
        {
            return Option.Of(value);
        }

        public static Unit Unit()
        {
            return unit;
        }

        public static Func<T, Unit> ToFunc<T>(Action<T> action)
        {
            return o =>
            {
                action(o);
                return Unit();
            };
        }

        public static Func<Unit> ToFunc(Action action)
        {
            return () =>
            {
                action();
                return Unit();
            };
        }
    }



    public struct Option<T>
    {
        /// <summary>
        /// The default struct: IsSome is false and Value is default(T).
        /// </summary>
        public static readonly Option<T> None;

        public T Value { get; internal set; }


        public bool IsSome { get; }

        public bool IsNone => !IsSome;

        internal Option(T value, bool isSome)
        {
            Value = value;
            IsSome = isSome;
        }

        public TR Match<TR>(Func<T, TR> some, Func<TR> none)
        {
            return IsSome ? some(Value) : none();
        }

        /// <summary>
        /// Wraps through Option.Of, so converting a null reference gives an Option with IsSome
        /// false rather than Some.
        /// </summary>
        public static implicit operator Option<T>(T value)
        {
            return Helpers.Some(value);
        }

        public static implicit operator Option<T>(NoneType e)
        {
            return Option<T>.None;
        }
    }
}
