using System;

namespace NORLAVEX.Battle.Weapon
{
	public interface IRangedWeaponModel : IWeaponModel
	{
        /// <summary>
        /// Spread cone angle applied by GetSpread.
        /// </summary>
        float SpreadAngle { get; set; }

        /// <summary>
        /// Скорость пули
        /// </summary>
        float ProjectileSpeed { get; set; }

        /// <summary>
        /// Время перезарядки между элементами обоймы
        /// </summary>
        float ReloadTime { get; set; }

        /// <summary>
        /// Camera scale used while sniping.
        /// </summary>
        float CameraScaleSniper { get; set; }

        /// <summary>
        /// Вместимость обоймы
        /// </summary>
        int MagazineSize { get; set; }

		/// <summary>
		/// Количество патронов внутри обоймы
		/// </summary>
		int AmmoInMagazine { get; set; }

		/// <summary>
		/// Таймер, для перезарядки обоймы
		/// </summary>
		float LoadAmmoTimer { get; set; }

		/// <summary>
		/// Raised with the new count each time AmmoInMagazine changes.
		/// </summary>
		event Action<int> AmmoInMagazineChanged;
	}
}
