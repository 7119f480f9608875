// Stand-in for iOS Native's ISN_Result and ISN_Error: whether a request succeeded, and its error when not.
public class ISN_Result
{
    public ISN_Result(bool isSucceeded)
    {
        IsSucceeded = isSucceeded;
        if (!isSucceeded)
        {
            Error = new ISN_Error(-1, "Request failed");
        }
    }

    public bool IsSucceeded { get; private set; }

    public ISN_Error Error { get; private set; }
}

public class ISN_Error
{
    public ISN_Error(int code, string description)
    {
        Code = code;
        Description = description;
    }

    public int Code { get; private set; }

    public string Description { get; private set; }

    public override string ToString()
    {
        return Code + " " + Description;
    }
}
