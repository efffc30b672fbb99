/*
 * Builds the lobby when Zenject starts the scene. It creates the background presenter, chooses the
 * opening screens from the pending rewards, starts the Facebook service, and begins the background
 * music. The injected previous scene name selects the music. Coming from "Loading" plays an intro
 * track whose finish callback switches to the loop; any other scene starts the loop at once.
 */
using System;
using JetBrains.Annotations;
using SolmeVex.Audio;
using NORLAVEX.Lobby.Screens;
using NORLAVEX.Lobby.Screens.HUD;
using NORLAVEX.Lobby.Screens.Rewards;
using NORLAVEX.Lobby.Services;
using NORLAVEX.UI.Domain.Rewards;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Lobby
{
	public class LobbyInitializer : IInitializable, IDisposable
	{
		[Inject, UsedImplicitly]
		private readonly Core.ZenjectUi.Signals.ViewFacade _viewFacade;

		[Inject, UsedImplicitly]
		private readonly IRewardService _rewardService;

		[Inject, UsedImplicitly]
		private readonly IFacebookService _facebookService;

		[Inject, UsedImplicitly]
		private readonly Factory.IUiFactory _uiFactory;

		[Inject, UsedImplicitly]
		private readonly string _prevSceneName;

		/// <summary>
		/// Holds whichever source is playing now, intro or loop, so Dispose stops the current one.
		/// </summary>
		private AudioSource _backgroundMusic;

		public void Initialize()
		{
			_uiFactory.CreateLobbyBackgroundPresenter();

			// With no pending rewards the HUD and main lobby screen open directly. Otherwise only
			// the first reward returned by GetRewardInfo is handled here.
			if (_rewardService.RewardCount == 0)
			{
				_viewFacade.OpenView<LobbyHudPresenter>(Core.ZenjectUi.Layers.ViewLayers.HudLayer);
				_viewFacade.OpenScreen<LobbyPresenter>();
			}
			else
			{
				IRewardInfo reward = _rewardService.GetRewardInfo();
				// Clears the popup layer before a reward screen opens.
				_viewFacade.CloseView(Core.ZenjectUi.Layers.ViewLayers.PopupLayer);

				if (reward is LevelupRewardInfo)
				{
					// The id is recorded as watched before its screen opens.
					_rewardService.WatchedRewardsList.Add(reward.Id);
					_viewFacade.OpenScreen<LevelupRewardPresenter>(reward);
				}
				else if (reward is SecondBattleTutorialRewardInfo)
				{
					// The lobby opens for this reward only when it is the single pending one. With
					// a count of 2, no screen is opened here.
					if (_rewardService.RewardCount == 1)
					{
						_viewFacade.OpenScreen<LobbyPresenter>();
						_viewFacade.OpenView<LobbyHudPresenter>(Core.ZenjectUi.Layers.ViewLayers.HudLayer);
					}
				}
				else
				{
					_rewardService.WatchedRewardsList.Add(reward.Id);
					_viewFacade.OpenScreen<BattleRewardPresenter>(reward);
				}
			}

			_facebookService.Initialize();

			if (_prevSceneName.Equals("Loading"))
			{
				_backgroundMusic = AudioManager.Play("lobby_background", OnLobbyBackgroundMusicFinish);
			}
			else
			{
				_backgroundMusic = AudioManager.Play("lobby_background_loop", null);
			}
		}

		public void Dispose()
		{
			AudioManager.Stop(_backgroundMusic, 0f);
		}

		/// <summary>
		/// Runs when the intro track ends and replaces it with the looping track.
		/// </summary>
		private void OnLobbyBackgroundMusicFinish()
		{
			_backgroundMusic = AudioManager.Play("lobby_background_loop", null);
		}
	}
}
