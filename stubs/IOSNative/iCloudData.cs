// Stand-in for iOS Native's iCloudData: one key's value as received from the cloud.
public class iCloudData
{
    public iCloudData(byte[] bytesValue)
    {
        this.bytesValue = bytesValue;
    }

    public byte[] bytesValue { get; private set; }

    public bool IsEmpty
    {
        get { return bytesValue == null || bytesValue.Length == 0; }
    }
}
