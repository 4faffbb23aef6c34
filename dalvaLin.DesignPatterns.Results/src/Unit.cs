namespace dalvaLin.DesignPatterns.Results
{
    /// <summary>
    /// Stands for "no value", so an action can report success through a Result.
    /// </summary>
    public struct Unit
    {
        public static Unit Successful => new Unit();
    }
}
