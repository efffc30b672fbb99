/*
 * Shows an ItemModel's name and turns button clicks into selection signals; Init sets the model
 * that later clicks send.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Templates.ItemList
{
    /// <summary>
    /// Shows one item's name; a click fires ItemSelectSignal with the item.
    /// </summary>
    public class ItemPresenter : MonoBehaviour
    {
        [SerializeField] [UsedImplicitly] private Text _nameText;
        [SerializeField] [UsedImplicitly] private Button _button;

        [Inject, UsedImplicitly] private readonly SignalBus _signalBus;

        private ItemModel _model;

        public void Init(ItemModel model)
        {
            _model = model;
            _nameText.text = model.Name;
        }

        private void Awake()
        {
            // The lambda reads _model at click time, so after a pool respawn calls Init the click
            // reports the new item.
            _button.onClick.AddListener(() => _signalBus.Fire(new ItemSelectSignal {Item = _model}));
        }
    }
}
