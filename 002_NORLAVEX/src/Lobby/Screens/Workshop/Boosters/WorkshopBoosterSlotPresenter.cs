/*
 * Shows one workshop booster slot for the serialized booster type. It displays an empty state or
 * the equipped booster's icon, kept current by subscribing to the matching equipment slot's
 * booster. Clicking a filled slot opens the slot info popup. BoostersPresenter highlights slots
 * through the Animator's Highlighted flag.
 */
using System.Linq;
using JetBrains.Annotations;
using NORLAVEX.DesignModel;
using NORLAVEX.Factory;
using NORLAVEX.Lobby.Boosters;
using UniRx;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Lobby.Screens.Workshop.Boosters
{
    public class WorkshopBoosterSlotPresenter : MonoBehaviour, IPointerClickHandler
    {
        private const string HighlightedParamName = "Highlighted";

        /// <summary>
        /// The parameter hash is computed once and shared by all slots.
        /// </summary>
        private static readonly int HighlightedParamId = Animator.StringToHash(HighlightedParamName);

        [SerializeField, UsedImplicitly] private BoosterType _boosterType;
        [SerializeField, UsedImplicitly] private GameObject _emptyState;
        [SerializeField, UsedImplicitly] private GameObject _nonEmptyState;
        [SerializeField, UsedImplicitly] private BoosterItemBackground _background;
        [SerializeField, UsedImplicitly] private Image _boosterIcon;
        [SerializeField, UsedImplicitly] protected SlotBoosterInfo _boosterInfo;

        [Inject, UsedImplicitly] private IBoosterEquipment _boosterEquipment;
        [Inject, UsedImplicitly] private IDesignSnapshot _designSnapshot;
        [Inject, UsedImplicitly] private IIconFactory _iconFactory;

        private CompositeDisposable _disposable;

        protected Booster _booster;
        protected Slot _slot;

        private Animator _animator;
        public BoosterType Type => _boosterType;

        private void Start()
        {
            _disposable = new CompositeDisposable();

            _background.SetBackground(_boosterType);
            // The serialized type is turned into a design type id, and the slot is the first one
            // whose slot types include it; with none, the view never gets a booster and clicks do
            // nothing.
            var boosterTypeId = _boosterType.GetBoosterTypeId(_designSnapshot);

            _slot = _boosterEquipment.Slots.FirstOrDefault(s =>
                s.Model.BoosterSlotTypes.Exists(type => type.BoosterTypeId == boosterTypeId));
            _slot?.Booster.Subscribe(SetBooster).AddTo(_disposable);

            // SetHighlighted uses this Animator, so it needs Start to have run first.
            _animator = GetComponent<Animator>();
        }

        private void OnDestroy()
        {
            _disposable?.Dispose();
        }

        private void SetBooster(Booster booster)
        {
            _booster = booster;

            // A null booster means an empty slot: the empty state shows, the filled state hides,
            // and the icon is left unchanged.
            _emptyState.gameObject.SetActive(booster == null);
            _nonEmptyState.gameObject.SetActive(booster != null);

            if (booster != null)
            {
                _boosterIcon.sprite = _iconFactory.CreateIcon(IconType.Booster, booster.QualityModel.Booster.AssetName);
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (_slot != null && _booster != null)
            {
                _boosterInfo.Show(_booster, _slot);
            }
        }

        public void SetHighlighted(bool highlighted)
        {
            _animator.SetBool(HighlightedParamId, highlighted);
        }
    }
}
