using JetBrains.Annotations;
using NORLAVEX.DesignModel;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Services;
using NORLAVEX.UI;
using UniRx;
using Zenject;

namespace NORLAVEX.Lobby.Screens.Character
{
    /// <summary>
    /// The player's character in the lobby, in the profile's skin and dressed outfits; it is
    /// dressed again whenever the skin or the owned outfits change. The owned outfits are loaded when
    /// it starts.
    /// </summary>
    public sealed class LobbyCharacterPresenter : CharacterPresenter
    {
        [Inject, UsedImplicitly] private readonly ILobbyProfileModel _lobbyProfile;
        [Inject, UsedImplicitly] private readonly IDesignSnapshot _designSnapshot;
        [Inject, UsedImplicitly] private readonly ICharacterService _characterService;

        private readonly CompositeDisposable _disposables = new CompositeDisposable();

        protected override void OnStart()
        {
            base.OnStart();
            _lobbyProfile.SkinId.Subscribe(skinId => Dress()).AddTo(_disposables);
            _lobbyProfile.Outfits.ObserveCountChanged().Subscribe(count => Dress()).AddTo(_disposables);
            _characterService.GetOutfits(null, null);
        }

        protected override void OnDestroy()
        {
            _disposables.Dispose();
            base.OnDestroy();
        }

        /// <summary>
        /// Outfits go on by their category's name; a skin or outfit the design does not know is
        /// skipped.
        /// </summary>
        private void Dress()
        {
            var skin = _designSnapshot.Skins?.Find(s => s.Id == _lobbyProfile.SkinId.Value);
            if (skin != null)
            {
                CharacterConstructorController.SetSkin(skin.AssetName);
            }

            foreach (var outfitModel in _lobbyProfile.Outfits)
            {
                var outfit = _designSnapshot.Outfits?.Find(o => o.Id == outfitModel.Id);
                if (outfitModel.Dressed && outfit != null)
                {
                    Apply(outfit.Category.ToString(), outfit.AssetName, outfitModel.Level);
                }
            }
        }
    }
}
