namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces
{
    /// <summary>
    /// Stores the machines (print servers and workstations) received from the server.
    /// </summary>
    public interface IRepositorioMachine
    {
        Machine Retrieve(int id);
        int Insert(Machine machine);
        void Update(Machine machine);
        void RemoveAll();
    }
}
