/// <summary>
/// Carries one notification's id, texts, delay in minutes before it fires, and how many daily
/// repeats follow it.
/// </summary>
public class Notification
{
    public int id;
    public string title;
    public string message;
    public int delayInMinutes;
    public int daysToReply;

    public Notification(int id, string title, string message, int timeLeft, int daysToReply)
    {
        this.id = id;
        this.title = title;
        this.message = message;
        delayInMinutes = timeLeft;
        this.daysToReply = daysToReply;
    }
}
