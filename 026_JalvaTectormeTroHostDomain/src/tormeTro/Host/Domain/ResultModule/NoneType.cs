namespace tormeTro.Host.Domain.ResultModule
{
    /// <summary>
    /// Type of Helpers.None; it carries nothing and converts to the None of any Option&lt;T&gt;.
    /// </summary>
    public struct NoneType
    {
    }
}
