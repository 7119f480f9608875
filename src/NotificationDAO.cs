using System;
using System.Collections.Generic;

namespace EconomyModel
{
    /// <summary>
    /// Local notification settings of the economy (enable, days, priority per notification id).
    /// </summary>
    [Serializable]
    public class NotificationDAO
    {
        [Serializable]
        public class NotificationParams
        {
            public int id;
            public bool enable;
            public int days;
            public int priority;
        }

        public List<NotificationParams> notifications = new List<NotificationParams>();

        /// <summary>
        /// Gives the element the settings of its id; an id with none keeps its own.
        /// </summary>
        public void Initialice(LocalNotificationElement localNotificationElement)
        {
            NotificationParams found = notifications.Find(x => x.id == localNotificationElement.id);
            if (found != null)
            {
                localNotificationElement.enable = found.enable;
                localNotificationElement.days = found.days;
                localNotificationElement.priority = found.priority;
            }
        }
    }
}
