namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business
{
    /// <summary>
    /// Moves through a text along a pattern of points, so a value can be read after the last
    /// point of the walk.
    /// </summary>
    public interface IStringWalker
    {
        /// <summary>
        /// True when every point of the walk is found in the content, in order.
        /// </summary>
        bool Compatible(string content);

        /// <summary>
        /// Index in the content where the walk ends.
        /// </summary>
        int GetPosition(string content);
    }

    /// <summary>
    /// Check run over the arguments of a walk before it is used.
    /// </summary>
    public delegate R WalkActionVerifier<T, R>(T arguments);
}
