/*
 * Fills the prize layout with one entry for each non-zero currency and one for each merged
 * material. Hard and soft currency become reward item views. Tokens go to the dedicated tokens
 * object when it is assigned and otherwise also become a reward item.
 */
using NORLAVEX.Factory;
using NORLAVEX.UI.Domain.Rewards;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using Zenject;

using JetBrains.Annotations;

namespace NORLAVEX.Battle.Betting {
	public class WinPanel : MonoBehaviour {
		[UsedImplicitly]
		[Inject]
		private readonly BetPrizeFactory _prizeFactory;

		[UsedImplicitly]
		[Inject]
		private readonly IRewardFactory _rewardFactory;

		[SerializeField]
		[UsedImplicitly]
		private LayoutGroup _prizeLayout;
		
		[UsedImplicitly]
		[SerializeField]
		private GameObject _tokensPrize;
		public void Init(BetPrizeModel prize) {

			if (prize.Hard != 0) {
				AddRewardItem(new HardCurrencyRewardItem(prize.Hard));
			}
			
			if (prize.Soft != 0) {
				AddRewardItem(new SoftCurrencyRewardItem(prize.Soft));
			}
			
			if(prize.Tokens != 0) {
				if(_tokensPrize != null){
					_tokensPrizeText.text = prize.Tokens.ToString();
					_tokensPrize.SetActive(true);
				} else {
					AddRewardItem(new TokensRewardItem(prize.Tokens));
				}
			}

			foreach (var material in prize.Materials) {
				_prizeFactory.CreateMaterialPrizeItem(material, _prizeLayout.transform);
			}
		}

		private void AddRewardItem(RewardItem rewardItem) {
			// The view is chosen by the reward item's runtime type, and it is bound before the
			// model is applied.
			var rewardItemView = _rewardFactory.CreateRewardItemView(rewardItem.GetType(), _prizeLayout.transform);
			(rewardItemView as Core.ZenjectUi.Presenters.ViewPresenter).BindComponents();
			rewardItemView.ApplyModel(rewardItem);
		}

		[SerializeField, UsedImplicitly]
		private TextMeshProUGUI _tokensPrizeText;
	}
}
