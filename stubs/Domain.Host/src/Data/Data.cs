// Stand-in for the host's data contracts and database connection types that CYLATRO.WMS.Domain names.
namespace CYLATRO.Data.Contracts
{
    public interface IDeepCloneable<out T>
    {
        T DeepClone();
    }
}

namespace CYLATRO.Keys
{
    using CYLATRO.Data.Contracts.Keys;

    public static class KeyExtensions
    {
        public static void ThrowArgumentExceptionIfNullOrNew(this KeyBase key, string argumentName)
        {
            if (key == null || key.IsNew())
            {
                throw new ArgumentException("The key must be set.", argumentName);
            }
        }
    }
}

namespace CYLATRO.Data.Contracts.TransferObjects.Verkauf
{
    /// <summary>How far an order is delivered.</summary>
    public enum KomplettAusgeliefertStatus
    {
        NichtAusgeliefert = 0,
        TeilweiseAusgeliefert = 1,
        KomplettAusgeliefert = 2
    }
}

namespace CYLATRO.Data.Contracts.TransferObjects.WMS
{
    /// <summary>Bin location types the module sets or filters by.</summary>
    public enum WarenlagerPlatzTyp
    {
        Standard = 0,
        Auto = 1,
        Port = 2,
        FlaggedForTransfer = 3
    }
}

namespace CYLATRO.Database
{
    /// <summary>An open database session.</summary>
    public interface IDatabaseConnection : IDisposable
    {
    }

    /// <summary>A session with no database behind it; the host's data layer decides what it means.</summary>
    public class DatabaseConnection : IDatabaseConnection
    {
        public bool IsDisposed { get; private set; }

        public void Dispose()
        {
            IsDisposed = true;
        }
    }

    public interface IConnectionFactory
    {
        IDatabaseConnection GetDatabaseConnection();
    }

    public static class DatabaseConnectionExtensions
    {
        /// <summary>Returns the given session, or the fallback when none is given.</summary>
        public static IDatabaseConnection GetOrCreate(this IDatabaseConnection connection, IDatabaseConnection fallback) => connection ?? fallback;
    }
}

namespace CYLATRO.Core.Contracts.Context
{
    using CYLATRO.Data.Contracts.Keys;
    using CYLATRO.Database;

    public interface IApplicationContext
    {
        IConnectionFactory ConnectionFactory { get; }

        FirmaKey CurrentCompany { get; }
    }

    /// <summary>A fixed context: one company and connections without a database.</summary>
    public class ApplicationContext : IApplicationContext, IConnectionFactory
    {
        public ApplicationContext(int companyId = 1)
        {
            CurrentCompany = new FirmaKey(companyId);
        }

        public IConnectionFactory ConnectionFactory => this;

        public FirmaKey CurrentCompany { get; }

        public IDatabaseConnection GetDatabaseConnection() => new DatabaseConnection();
    }
}

namespace CYLATRO.Mvvm.DataSource
{
    /// <summary>A view model wrapping a model.</summary>
    public interface IModelWrapper<out TModel>
    {
        TModel Model { get; }
    }
}
