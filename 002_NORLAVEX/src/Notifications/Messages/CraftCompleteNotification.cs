/*
 * Craft-complete message whose text is a localized template formatted with the caller's arguments.
 * Message stays empty until UpdateMessageArgs runs, and Clear empties it again.
 */
using SmartLocalization;

namespace NORLAVEX.Notifications.Messages
{
    public sealed class CraftCompleteNotification : NotificationMessage
    {
        private const string CraftCompleteKey = "Notification.CraftComplete";

        private string _message;

        private string MessageBase
        {
            // Falls back to the key itself when no translation is found, so the key text is what
            // gets formatted.
            get { return LanguageManager.Instance.GetTextValue(CraftCompleteKey) ?? CraftCompleteKey; }
        }

        public CraftCompleteNotification(int id) : base(id)
        {
        }

        public override void Clear()
        {
            base.Clear();
            _message = null;
        }

        public override void UpdateMessageArgs(params object[] args)
        {
            base.UpdateMessageArgs(args);
            // With a template "{0} is ready" and args ["Jacket"], this yields "Jacket is ready".
            _message = string.Format(MessageBase, args);
        }

        public override string Message
        {
            get { return _message ?? string.Empty; }
        }
    }
}
