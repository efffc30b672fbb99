/*
 * Transaction outcomes are numbered from 1, so the default value 0 matches no named status.
 */
namespace NORLAVEX.Lobby.Services.Stores.Domain
{
    public enum TransactionStatus 
    {
        Authorized = 1,
        Refused = 2,
        Canceled = 3,
        Pending = 4,
        Error = 5
    }
}
