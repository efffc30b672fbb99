namespace NORLAVEX.Tutorial.UI
{
    /// <summary>
    /// Localization keys of the basic battle tutorial's dialogs; the tutorial events handler maps
    /// them to analytics steps when they are shown and hidden.
    /// </summary>
    public static class TutorialMessageStatics
    {
        public const string BasicBushes = "Tutorial_Basic_Bushes_Key";
        public const string BasicTapAttack = "Tutorial_Basic_TapAttack_Key";
        public const string BasicSwipeAttack = "Tutorial_Basic_SwipeAttack_Key";
        public const string BasicKits = "Tutorial_Basic_Kits_Key";
        public const string BasicWeapons = "Tutorial_Basic_Weapons_Key";
        public const string BasicSniperMessage = "Tutorial_Basic_Sniper_Key";
        public const string BasicExplosives = "Tutorial_Basic_Explosives_Key";
    }
}
