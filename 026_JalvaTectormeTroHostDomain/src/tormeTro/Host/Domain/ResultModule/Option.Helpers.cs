/*
 * Creates an Option that is Some exactly when the value is not null.
 */
namespace tormeTro.Host.Domain.ResultModule
{
    public static class Option
    {
        public static Option<T> Of<T>(T value)
        {
            return new Option<T>(value, value != null);
        }
    }
}
