/*
 * A localized promo code with a validity window, a YoungerThan span, a usage cap, a reward and an
 * optional recipient list, which IsValidRecipient parses once into a cached case-insensitive set.
 */
using System;
using System.Collections.Generic;
using Design.Model.Base;

namespace Design.Model.Entity
{
    public class PromoCode : LocalizedEntity
    {
        #region Properties

        public String Code { get; set; }

        public DateTimeOffset BeginTime { get; set; }
        public DateTimeOffset EndTime { get; set; }
        public TimeSpan YoungerThan { get; set; }
        public Int32 MaxUsages { get; set; }
        public String Recipients { get; set; }

        public Reward Reward { get; set; }
        public Int32? RewardId { get; set; }

        #endregion

        #region Public

        public Boolean IsValidRecipient(String characterId)
        {
            // Double-checked locking parses the list only once, so later changes to Recipients are
            // not picked up.
            if (_recipients == null)
            {
                lock (_recipientsSync)
                {
                    if (_recipients == null)
                    {
                        // Splits on the platform newline and drops empty lines; null Recipients
                        // gives an empty set.
                        var aRecipients = Recipients?.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries) ?? new String[] { };
                        _recipients = new HashSet<String>(aRecipients, StringComparer.OrdinalIgnoreCase);
                    }
                }
            }

            // An empty set admits everyone; otherwise "abc" matches the recipient "Abc".
            return _recipients.Count == 0 || _recipients.Contains(characterId);
        }

        #endregion

        #region ctor

        public PromoCode()
        {
            _recipientsSync = new object();
        }

        #endregion

        #region Private

        private readonly object _recipientsSync;

        private HashSet<String> _recipients;
        
        #endregion
    }
}
