/*
 * Logs the player in on each AuthenticateSignal. Stored account id and character id lead to an
 * auth request; missing ones lead to registration first. A successful registration stores the new
 * credentials and calls Auth again, so the request goes out. Success saves the token and profile
 * fields, then fires PlayerAuthenticatedSignal.
 */
using System;
using JetBrains.Annotations;
using Loging;
using NORLAVEX.Friends;
using NORLAVEX.Info;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Rest;
using NORLAVEX.Lobby.Rest.Api;
using NORLAVEX.Lobby.Rest.Proxies;
using NORLAVEX.Lobby.Signals;
using Zenject;

namespace NORLAVEX.Lobby.Services
{
	public class AuthenticationService : IAuthenticationService, IDisposable, IInitializable
	{
		[Inject, UsedImplicitly] private IAuthenticationProxy _authenticationProxy;
		[Inject, UsedImplicitly] private ILobbyProfileModel _lobbyProfileModel;
		[Inject, UsedImplicitly] private ILobbyMetaModel _lobbyMetaModel;
		[Inject, UsedImplicitly] private IToken _token;

		[Inject, UsedImplicitly] private readonly SignalBus _signalBus;

		/// <summary>
		/// True while an auth request is in flight. A repeated Auth call returns early, and both
		/// callbacks reset it.
		/// </summary>
		private bool _auth;

		public void Initialize()
		{
			_signalBus.Subscribe<AuthenticateSignal>(Auth);
		}

		public void Dispose()
		{
			_signalBus.TryUnsubscribe<AuthenticateSignal>(Auth);
		}

		public void Auth()
		{
			if (_auth)
			{
				return;
			}

			// The old access token is cleared before each attempt.
			_token.AccessToken.Value = string.Empty;

			if (CharacterExist())
			{
                // The analytics user id is set before the request is sent.
                DevToDev.Analytics.UserId = _lobbyProfileModel.CharacterId.Value;
                
				_authenticationProxy.Auth(_lobbyProfileModel.AccountId.Value, _lobbyProfileModel.Secret.Value,
					DeviceInfo.AdvertisingId, OnAuthSuccess, OnAuthFail);

				_auth = true;
			}
			else
			{
				Register();
			}
		}

		private void OnAuthSuccess(AuthenticationResponse response)
		{
			_auth = false;
			_token.AccessToken.Value = response.AccessToken;
			_lobbyProfileModel.FacebookId.Value = response.FacebookId;
			_lobbyProfileModel.CountryCode = response.CountryCode;
			_lobbyMetaModel.RealIp = response.RealAddress;

			_signalBus.Fire<PlayerAuthenticatedSignal>();
		}

		private void OnAuthFail(IErrorInfo errorInfo)
		{
			_auth = false;

			LogService.Error(this, LogType.Debug, "Authentication fail: {0}", errorInfo.HttpStatusCode);

			// A 401 wipes the stored account id and secret. CharacterExist then fails, so the next
			// Auth registers a fresh account.
			if ((int)errorInfo.HttpStatusCode == 401)
			{
				_lobbyProfileModel.AccountId.Value = string.Empty;
				_lobbyProfileModel.Secret.Value = string.Empty;
			}
		}

		private void Register()
		{
			_authenticationProxy.Register(ReferralLinkReceiver.ReferralTag, OnRegisterSuccess, OnRegisterFail);
		}

		private void OnRegisterSuccess(RegistrationResponse response)
		{
			_lobbyProfileModel.AccountId.Value = response.AccountId;
			_lobbyProfileModel.CharacterId.Value = response.CharacterId;
			_lobbyProfileModel.Secret.Value = response.Secret;

			_signalBus.Fire<PlayerRegisteredSignal>();
			// The credentials are now stored, so this call goes down the auth branch.
			Auth();
		}

		private void OnRegisterFail(IErrorInfo errorInfo)
		{
			LogService.Error(this, LogType.Debug, "Registration fail: {0}", errorInfo.HttpStatusCode);
		}

		private bool CharacterExist()
		{
			return !string.IsNullOrEmpty(_lobbyProfileModel.AccountId.Value) &&
			       !string.IsNullOrEmpty(_lobbyProfileModel.CharacterId.Value);
		}
	}
}
