/*
 * Soft and hard currency amounts granted for connecting a Facebook account.
 */
namespace Design.Model.Entity.Settings
{
    public class FacebookSettings : SettingObject
    {
        public int ConnectRewardSoft { get; set; }
        public int ConnectRewardHard { get; set; }
    }
}
