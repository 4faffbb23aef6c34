namespace JalvaTec.tormeTro.Host.Tools.DBManager.ScriptClasses
{
    /// <summary>
    /// Comportamento do script
    /// </summary>
    public interface IScriptBehavior
    {
        /// <summary>
        /// Execute
        /// </summary>
        void Execute();
    }
}
