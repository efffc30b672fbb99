/*
 * Carries a material's owned amount and design model to the workshop list items, plus values set
 * by callers: the required amount, a buy flag with its conversion price, and a reward flag.
 */
using Design.Model.Complex;
using Design.Model.Entity;

namespace NORLAVEX.Lobby.Screens.Workshop.Materials
{
    public class MaterialItemModel
    {
        public MaterialItemModel(int amount, Material materialModel)
        {
            Amount = amount;
            MaterialModel = materialModel;
        }

        public int Amount { get; private set; }

        public Material MaterialModel { get; private set; }

        public int RequiredMaterialAmount { get; set; }

        // Buy
        public bool IsBuy { get; set; }

        public Price ConvertPrice { get; set; }

        //Reward 
        public bool IsReward { get; set; }
    }
}
