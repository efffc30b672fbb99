/*
 * Kinds of weapon attribute, numbered explicitly from 2000 to 2029 in steps of one, so none
 * overlaps the 1000 to 1017 character kinds.
 */
namespace Design.Model.Enums
{
    public enum WeaponAttributeType
    {
        /// <summary>
        /// Starting at 2000, a thousand above CharacterAttributeType.Health, keeps a bare number
        /// enough to tell which family it belongs to.
        /// </summary>
        DamagePerShot           = 2000,

        Range                   = 2001,

        SpreadAngle             = 2002,

        MagazineSize            = 2003,

        AmmoPerShot             = 2004,

        SwitchTime              = 2005,

        ReloadTime              = 2006,

        CameraScale             = 2007,

        SnipeDistance           = 2008,

        SnipeResetTime          = 2009,

        SnipeSmoothTime         = 2010,

        SlowAfterShot           = 2011,

        SlowAfterShotTime       = 2012,

        SlowAimShot             = 2013,

        SlowReload              = 2014,

        AimAccuracy             = 2015,

        AutoTargetAccuracy      = 2016,
        
        AutoTargetRangeOn       = 2017,
        
        AutoTargetRangeOff      = 2018,
        
        EnhancedShotBonus       = 2019,
        
        EnhancedShotTime        = 2020,
        
        AimCriticalHitChance    = 2021,

        CriticalHitChance       = 2022,

        CriticalHitFactor       = 2023,

        /// <summary>
        /// ScratchHitChance, ScratchHitFactor and ScratchHitDistance sit at 2024 to 2026, each the
        /// fixed Type of its own WeaponAttribute subclass.
        /// </summary>
        ScratchHitChance        = 2024,

        ScratchHitFactor        = 2025,

        ScratchHitDistance      = 2026,

        ProjectileSpeed         = 2027,

        TimeBetweenShots        = 2028,

        /// <summary>
        /// DismissAngle is last at 2029; an unnumbered member added after it would take 2030.
        /// </summary>
        DismissAngle            = 2029
    }
}
