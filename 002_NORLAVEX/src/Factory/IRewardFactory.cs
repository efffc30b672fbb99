/*
 * Declares one builder of reward item views, chosen by view-model Type, under a target.
 */
using System;
using NORLAVEX.UI.Screens.Rewards;
using UnityEngine;

namespace NORLAVEX.Factory
{
    public interface IRewardFactory
    {
        IRewardItemView CreateRewardItemView(Type viewModelType, Transform target);
    }
}
