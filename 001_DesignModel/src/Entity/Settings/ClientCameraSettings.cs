/*
 * Four float values for the client camera's move offset: its distance, its reset time and two
 * smoothing factors.
 */
namespace Design.Model.Entity.Settings
{
    public class ClientCameraSettings : SettingObject
    {
        public float MoveOffsetDistance { get; set; }
        public float MoveOffsetResetTime { get; set; }
        public float MoveOffsetActiveSmooth { get; set; }
        public float MoveOffsetResetSmooth { get; set; }
    }
}
