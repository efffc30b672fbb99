/*
 * An internal payment check result, success or error, with lowercase member names.
 */
namespace NORLAVEX.Store
{
    enum PaymentCheckStatus
    {
        success,
        error
    }
}
