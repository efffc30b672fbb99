using NORLAVEX.Lobby.Screens.Workshop.Materials;

namespace NORLAVEX.Lobby.Popups.CombineMaterial
{
    /// <summary>
    /// The material a create or combine popup makes, and whether the storage tutorial opened it.
    /// </summary>
    public class CreateMaterialPopupModel
    {
        public MaterialItemModel MaterialItemModel { get; set; }

        public bool IsTutorial { get; set; }
    }
}
