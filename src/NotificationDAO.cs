using System;

namespace EconomyModel
{
    /// <summary>
    /// Local notification settings of the economy (enable, days, priority per notification id).
    /// </summary>
    [Serializable]
    public class NotificationDAO
    {
        public void Initialice(LocalNotificationElement localNotificationElement)
        {
            throw new NotImplementedException("economy, issue 4");
        }
    }
}
