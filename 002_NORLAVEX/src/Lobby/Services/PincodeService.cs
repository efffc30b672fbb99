/*
 * Wraps the pincode proxy's two requests, creating a pincode and redeeming one, and turns each
 * server result into a SignalBus signal. Nothing is returned to callers, so listeners learn the
 * outcome only from the initiate success or failed signals and the use success or failed signals.
 */
using JetBrains.Annotations;
using Loging;
using NORLAVEX.Lobby.Rest.Proxies;
using NORLAVEX.Lobby.Signals;
using Zenject;

namespace NORLAVEX.Lobby.Services
{
    public sealed class PincodeService : IPincodeService
    {
        [Inject, UsedImplicitly] private IPincodeProxy _pincodeProxy;
        [Inject, UsedImplicitly] private SignalBus _signalBus;

        public void Use(string code)
        {
            LogService.Log(this, LogType.Network, "Use pincode.");
            _pincodeProxy.Use(code, OnUsePincodeSuccess, OnUsePincodeFail);
        }

        public void Initiate()
        {
            _pincodeProxy.Initiate(OnInitiateSuccess, OnInitFailed);
        }

        private void OnInitFailed(Rest.IErrorInfo errorInfo)
        {
            LogService.Log(this, LogType.Network, "Initiate pincode failed.");
            // The error info is dropped, so listeners get a signal with no data.
            _signalBus.Fire<PincodeInitiateFailedSignal>();
        }

        private void OnInitiateSuccess(string pincode, System.TimeSpan activeTime)
            {
            LogService.Log(this, LogType.Network, "Initiate pincode succeed.");
            // The pincode and activeTime from the server are passed on unchanged in the signal.
            _signalBus.Fire(new PincodeInitiateSuccessSignal
            {
                Pincode = pincode,
                TimeSpan = activeTime
            });
        }

        private void OnUsePincodeSuccess(string accountId, string secreteKey, string characterId)
        {
            LogService.Log(this, LogType.Network, "Use pincode success.");
            // Hands the redeemed account id, character id and secret key to listeners; this
            // service keeps none of them.
            _signalBus.Fire(new PincodeSuccessSignal
            {
                AccountId = accountId,
                CharacterId = characterId,
                Secrete = secreteKey
            });
        }

        private void OnUsePincodeFail(Rest.IErrorInfo errorInfo)
        {
            // Only the HTTP status code is logged; the failed signal carries none of the error
            // info.
            LogService.Log(this, LogType.Network, "Use pincode fail: {0}", errorInfo.HttpStatusCode);
        
            _signalBus.Fire<PincodeFailedSignal>();
        }
    }
}
