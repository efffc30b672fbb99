/*
 * Displays one pooled damage number. Show writes the value with a minus sign, colors it by damage
 * type and fires the matching animator trigger. Awake builds the type-to-color and type-to-trigger
 * tables, and Update copies the serialized alpha onto the text at most every 0.1 s of real time.
 * Hide ends the view by switching the text off and handing the view back to the owning component,
 * which returns it to the pool.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using System.Text;
using TMPro;
using UnityEngine;

namespace NORLAVEX.UI.Game
{
    public class DamagePointsView : MonoBehaviour
    {
        private const float UpdateTime = 0.1f;

        [SerializeField, UsedImplicitly]
        private Animator _animator;
        
        [SerializeField, UsedImplicitly]
        private TMP_Text _text;
        
        [SerializeField, UsedImplicitly]
        private float _alpha;

        private Dictionary<DamageType, Color> _colors;
        private Dictionary<DamageType, int> _showIds;
        private DamagePointsComponent _damagePointsComponent;
        private float _nextUpdate;
        private readonly StringBuilder _stringBuilder = new StringBuilder();

        /// <summary>
        /// Both dictionary lookups throw for a DamageType missing from the Awake tables, so a new
        /// type needs an entry in each. A 37-point CriticalEnhanced hit reads "-37!", and other
        /// types get no suffix.
        /// </summary>
        public void Show(DamagePointsComponent damagePointsComponent, int damage, DamageType damageType)
        {
            _damagePointsComponent = damagePointsComponent;
            _stringBuilder.Clear();
            _stringBuilder.Append('-');
            _stringBuilder.Append(damage);
            if (damageType == DamageType.CriticalEnhanced)
            {
                _stringBuilder.Append('!');
            }
            _text.text = _stringBuilder.ToString();
            _text.color = _colors[damageType];
            _animator.SetTrigger(_showIds[damageType]);
        }

        public void Hide()
        {
            OnComplete();
        }

        [UsedImplicitly]
        private void Awake()
        {
            _text.gameObject.SetActive(false);
            _showIds = new Dictionary<DamageType, int>{
                {DamageType.Standard, Animator.StringToHash("Standard")},
                {DamageType.StandardEnhanced, Animator.StringToHash("StandardEnhanced")},
                {DamageType.Critical, Animator.StringToHash("Critical")},
                {DamageType.CriticalEnhanced, Animator.StringToHash("CriticalEnhanced")},
                {DamageType.Scratch, Animator.StringToHash("Scratch")},
                {DamageType.ScratchEnhanced, Animator.StringToHash("ScratchEnhanced")},
            };

            _colors = new Dictionary<DamageType, Color>{
                {DamageType.Standard, Color.white},
                {DamageType.StandardEnhanced, Color.white},
                {DamageType.Critical, new Color(0.7830189f, 0f, 0.01549459f)},
                {DamageType.CriticalEnhanced, new Color(0.7830189f, 0f, 0.01549459f)},
                {DamageType.Scratch, new Color(0.8f, 0.804f, 1f)},
                {DamageType.ScratchEnhanced, new Color(0.8f, 0.804f, 1f)},
            };
        }

        [UsedImplicitly]
        private void Update()
        {
            // This uses unscaled real time, so the alpha refresh keeps running while game time is
            // paused or slowed.
            if (Time.realtimeSinceStartup < _nextUpdate) return;
              
            _text.alpha = _alpha;
            _nextUpdate = Time.realtimeSinceStartup + UpdateTime;
        }

        /// <summary>
        /// This needs the component set by Show, whose Despawn also removes this view from the
        /// component's visible list.
        /// </summary>
        private void OnComplete()
        {
            _text.gameObject.SetActive(false);
            _damagePointsComponent.Despawn(this);
        }
    }
}
